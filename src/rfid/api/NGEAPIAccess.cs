/*
 * Adapts the abstract reader API onto an NGEAdapter. Each override does one of three things:
 * forwards to the adapter, copies values between the API's configuration objects and the adapter's
 * structs, or answers with RFID_READER_FUNCTION_UNSUPPORTED or a fixed value. Instances built for
 * a serial port share a static dictionary keyed by the trimmed, lower-cased port name, so Connect
 * and Login can adopt an already-connected adapter instead of opening the port a second time.
 * Disconnect, and a DISCONNECTION_EVENT seen by GetNGEEvents, remove that port's entry so a later
 * Connect opens afresh. No reader-handle IntPtr parameter is used; all state lives in the
 * nGEAdapter property, and tag access first requires the adapter to report CONNECTED.
 */
using log4net;
using rfid.api.NGEAPIAdapter;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Zebra.NGE.API;

namespace rfid.api
{
    /// <summary>
    /// Connect and Login can replace nGEAdapter with the adapter held in the shared dictionary, so
    /// every forwarding method below acts on whichever adapter was chosen last, not necessarily the
    /// one the constructor built.
    /// </summary>
    internal class NGEAPIAccess : RfidApi4Abstract
    {
        /// <summary>
        /// One dictionary for the whole process, shared by all instances of this class. Keys are
        /// port names after Trim and ToLower, so " COM3" and "com3" reach the same entry. An entry
        /// is added only after an open call succeeds, and removed by Disconnect or by a
        /// disconnection event.
        /// </summary>
        private static ConcurrentDictionary<string, NGEAdapter> m_RFIDHandler = null;
        /// <summary>
        /// Public so other code can read or swap the registry; each constructor installs an empty
        /// dictionary when it is still null, so the first instance of either kind creates it and
        /// later ones reuse it.
        /// </summary>
        public static ConcurrentDictionary<string, NGEAdapter> RFIDHandler
        {
            get
            {
                return m_RFIDHandler;
            }
            set
            {
                if (m_RFIDHandler == null)
                {
                    m_RFIDHandler = new ConcurrentDictionary<string, NGEAdapter>();
                }
                m_RFIDHandler = value;
            }
        }
        /// <summary>
        /// The adapter every call is forwarded to; set in the constructor and possibly swapped for
        /// the registry's adapter in Connect or Login.
        /// </summary>
        internal override NGEAdapter nGEAdapter { get; set; }
        /// <summary>
        /// C1G2AccessOperation checks the adapter's own RfidConnectionState, not this property,
        /// before touching tags.
        /// </summary>
        internal override RfidConnectionState RfidConnectionState { get; set; }
        /// <summary>
        /// Connect sets this to false whenever it reaches the open call; its early returns for an
        /// already-connected shared adapter leave it unchanged, and Login never sets it.
        /// </summary>
        internal override bool IsConnectFromRM { get; set; }
        /// <summary>
        /// Kept exactly as passed to the serial constructor; each registry use normalizes it with
        /// Trim().ToLower() rather than storing a normalized copy.
        /// </summary>
        private string comPort;
        /// <summary>
        /// The network constructor leaves comPort null. Connect and Login skip the port registry
        /// for an instance built this way, so it neither reuses nor registers an adapter.
        /// </summary>
        public NGEAPIAccess(string host, int port, int timeOut = 500)
        {
            nGEAdapter = new NGEAdapter(host, port, timeOut);
            // Creates the registry only when no earlier instance has, so network and serial
            // instances end up sharing one dictionary.
            if (RFIDHandler == null)
            {
                RFIDHandler = new ConcurrentDictionary<string, NGEAdapter>();
            }
        }

        /// <summary>
        /// Builds the adapter but does not open the port; that waits for Connect or Login, which
        /// may discard this adapter in favour of a connected one already registered under the same
        /// port name.
        /// </summary>
        public NGEAPIAccess(string comport, int baudrate)
        {
            nGEAdapter = new NGEAdapter(comport, baudrate);
            comPort = comport;
            if (RFIDHandler == null)
            {
                RFIDHandler = new ConcurrentDictionary<string, NGEAdapter>();
            }
        }

        internal override RFIDResults AddOperationToAccessSequence(IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
        {
            // operation.m_nOperationIndex is passed by ref, so the adapter can write the index it
            // assigns back into the caller's operation; that index is what
            // DeleteOperationFromAccessSequence later receives as opCodeIndex.
            return nGEAdapter.RFID_AddOperationToAccessSequence(ref operation, ref operation.m_nOperationIndex);
        }

        internal override RFIDResults AddPreFilter(IntPtr readerHandle, ref PreFilters.PreFilter preFilter)
        {
            // The antenna comes from the prefilter's own AntennaID rather than from a separate
            // argument.
            return nGEAdapter.RFID_AddPreFilter(preFilter.AntennaID, ref preFilter);
        }

        internal override IntPtr AllocateTag(IntPtr readerHandle)
        {
            // No native tag buffer is allocated; tag data is returned as managed TagData objects
            // from GetReadTags instead.
            return IntPtr.Zero;
        }

        internal override IntPtr AllocateRFSurvey(IntPtr readerHandle)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Runs one C1G2 access operation, or the queued access sequence, on the adapter. The tagID
        /// argument decides the style: null or empty selects the filter-based variant, which takes
        /// accessFilter; any other value selects the matching Wait variant, which targets that tag
        /// and ignores accessFilter.
        /// </summary>
        internal override RFIDResults C1G2AccessOperation(
          IntPtr readerHandle,
          string tagID,
          ref CAPIAccess.AccessOperationParams accessOperationParams,
          AccessFilter accessFilter,
          AntennaInfo antennaInfo,
          TriggerInfo triggerInfo,
          ref TagData tagData,
          IntPtr lpTagData,
          bool isUTCClockSupported,
          IntPtr rsvd)
        {
            // A lost connection surfaces as an exception rather than an RFIDResults code, so
            // callers must catch it; nothing is sent to the adapter in that case.
            if (nGEAdapter.RfidConnectionState != RfidConnectionState.CONNECTED)
            {
                throw new Exception("Connection lost due to device disconnection!");
            }
            // Starting from success means any operation code not listed in the switch returns
            // RFID_API_SUCCESS without reaching the reader.
            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;
            // Example: READ with tagID "" calls Read with accessFilter and triggerInfo; READ with
            // a non-empty tagID calls ReadWait with that ID and no accessFilter. Every case below
            // follows the same pattern.
            if (!accessOperationParams.isPerformingAccessSequence)
            {
                switch (accessOperationParams.m_AccessOperationCode)
                {
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.Read(accessOperationParams.m_ReadAccessParams, accessFilter, antennaInfo, triggerInfo, ref tagData) : nGEAdapter.ReadWait(tagID, accessOperationParams.m_ReadAccessParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.Write(accessOperationParams.m_WriteAccessParams, accessFilter, antennaInfo, triggerInfo, ref tagData) : nGEAdapter.WriteWait(tagID, accessOperationParams.m_WriteAccessParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    // Lock and Kill take no tagData in either variant, so tagData keeps whatever
                    // the caller passed in.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.Lock(accessOperationParams.m_LockAccessParams, accessFilter, antennaInfo, triggerInfo) : nGEAdapter.LockWait(tagID, accessOperationParams.m_LockAccessParams, antennaInfo, triggerInfo);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.Kill(accessOperationParams.m_KillAccessParams, accessFilter, antennaInfo, triggerInfo) : nGEAdapter.KillWait(tagID, accessOperationParams.m_KillAccessParams, antennaInfo, triggerInfo);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.BlockWrite(accessOperationParams.m_WriteAccessParams, accessFilter, antennaInfo, triggerInfo) : nGEAdapter.BlockWriteWait(tagID, accessOperationParams.m_WriteAccessParams, antennaInfo, triggerInfo);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.BlockErase(accessOperationParams.m_BlockEraseAccessParams, accessFilter, antennaInfo, triggerInfo) : nGEAdapter.BlockEraseWait(tagID, accessOperationParams.m_BlockEraseAccessParams, antennaInfo, triggerInfo);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.BlockPermaLock(accessOperationParams.m_BlockPermalockAccessParams, accessFilter, antennaInfo, triggerInfo, ref tagData) : nGEAdapter.BlockPermaLockWait(tagID, accessOperationParams.m_BlockPermalockAccessParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    // The NXP and Impinj filter-based variants (the ...Event methods) take neither
                    // triggerInfo nor tagData; the Impinj Wait variants also omit triggerInfo.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.ChangeConfigEvent(accessOperationParams.m_NXPChangeConfigParams, accessFilter, antennaInfo) : nGEAdapter.ChangeConfigWait(tagID, accessOperationParams.m_NXPChangeConfigParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.ReadProtectEvent(accessOperationParams.m_ReadProtectParams, accessFilter, antennaInfo) : nGEAdapter.ReadProtectWait(tagID, accessOperationParams.m_ReadProtectParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.ResetReadProtectEvent(accessOperationParams.m_ResetReadProtectParams, accessFilter, antennaInfo) : nGEAdapter.ResetReadProtectWait(tagID, accessOperationParams.m_ResetReadProtectParams, antennaInfo, triggerInfo, ref tagData);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.QTReadEvent(accessOperationParams.m_ImpinjQTReadParams, accessFilter, antennaInfo) : nGEAdapter.QTReadWait(tagID, accessOperationParams.m_ImpinjQTReadParams, antennaInfo, ref tagData);
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                        rfidResults = string.IsNullOrEmpty(tagID) ? nGEAdapter.QTWriteEvent(accessOperationParams.m_ImpinjQTWriteParams, accessFilter, antennaInfo) : nGEAdapter.QTWriteWait(tagID, accessOperationParams.m_ImpinjQTWriteParams, antennaInfo, ref tagData);
                        break;
                }
            }
            else
            {
                // Runs the operations queued earlier through AddOperationToAccessSequence; tagID,
                // tagData and the single-operation parameters are ignored on this path.
                rfidResults = nGEAdapter.RFID_PerformSequence(accessFilter, triggerInfo, antennaInfo);
            }
            return rfidResults;
        }

        /// <summary>
        /// Only the tag ID, kill password and access password fields are accepted, and all three go
        /// to the same adapter method with the field code passed through. Any other code returns
        /// RFID_API_PARAM_ERROR without contacting the adapter.
        /// </summary>
        internal override RFIDResults C1G2SpecificFieldWriteAccessOperation(
          IntPtr readerHandle,
          string tagID,
          ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams,
          WRITE_FIELD_CODE writeFieldCode,
          AntennaInfo antennaInfo,
          IntPtr rsvd)
        {
            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;
            switch (writeFieldCode)
            {
                case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
                    rfidResults = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);
                    break;
                case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
                    rfidResults = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);
                    break;
                case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
                    rfidResults = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);
                    break;
                default:
                    return RFIDResults.RFID_API_PARAM_ERROR;
            }
            return rfidResults;
        }

        /// <summary>
        /// Static, so ports can be listed before any instance exists; the adapter fills comPorts
        /// through the ref parameter, probing at the given baud rate.
        /// </summary>
        internal static RFIDResults RFID_GetAvailableCOMPorts(ref List<string> comPorts, int baudrate)
        {
            return NGEAdapter.RFID_GetAvailableCOMPorts(ref comPorts, baudrate);
        }

        internal override RFIDResults ClearReaderStats(IntPtr readerHandle)
        {
            return nGEAdapter.ClearReaderStats();
        }
        /// <summary>
        /// Connect works in three steps. First, for a serial instance whose port is already in the
        /// registry, it adopts the registered adapter. Second, if that adapter is CONNECTED, it
        /// returns at once: success when that connection came from reader management, otherwise
        /// RFID_COMM_CONNECTION_ALREADY_EXISTS. Third, it opens the current adapter. pHostName,
        /// port and timeOut are not used; the adapter uses the values given to the constructor.
        /// </summary>
        internal override RFIDResults Connect(ref IntPtr pReaderHandle, string pHostName, uint port, uint timeOut, IntPtr rsvd, ref SecureConnectionInfo SecConnInfoObj)
        {
            if (comPort != null && RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(comPort.Trim().ToLower()))
            {
                NGEAdapter foundReader = null;
                RFIDHandler.TryGetValue(comPort.Trim().ToLower(), out foundReader);
                // From here on, this instance drives the shared adapter, so a registered but
                // disconnected adapter is reopened rather than this instance's own.
                nGEAdapter = foundReader;
                if (nGEAdapter != null && nGEAdapter.RfidConnectionState == RfidConnectionState.CONNECTED)
                {
                    if (nGEAdapter.IsConnectionFromRM == true)
                        return RFIDResults.RFID_API_SUCCESS;

                    return RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS;
                }
            }
            RFIDResults conncRes = nGEAdapter.RFID_OpenConnection();
            if (conncRes == RFIDResults.RFID_API_SUCCESS)
            {
                // TryAdd leaves an existing entry in place, so a reopened registry adapter keeps
                // its key, and a network instance (comPort null) never registers.
                if (comPort != null)
                    RFIDHandler.TryAdd(comPort.Trim().ToLower(), nGEAdapter);
            }
            IsConnectFromRM = false;
            return conncRes;
        }

        /// <summary>
        /// Login mirrors Connect with three differences. Any registered adapter that is CONNECTED
        /// returns success, with no check of the reader-management flag. The open call takes baud
        /// rate and port from loginInfo instead of the constructor. Every failure is reported as
        /// RFID_COMM_NO_CONNECTION, so the adapter's own error code is lost.
        /// </summary>
        internal override RFIDResults Login(ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, IntPtr rsvd)
        {
            if (comPort != null && RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(comPort.Trim().ToLower()))
            {
                NGEAdapter foundReader = null;
                RFIDHandler.TryGetValue(comPort.Trim().ToLower(), out foundReader);
                nGEAdapter = foundReader;
                if (nGEAdapter != null && nGEAdapter.RfidConnectionState == RfidConnectionState.CONNECTED)
                {
                    return RFIDResults.RFID_API_SUCCESS;
                }
            }
            RFIDResults conncRes = nGEAdapter.RFID_OpenConnectionToReaderManagement((int)loginInfo.Baudrate, loginInfo.Comport);
            if (conncRes == RFIDResults.RFID_API_SUCCESS)
            {
                if (comPort != null)
                    RFIDHandler.TryAdd(comPort.Trim().ToLower(), nGEAdapter);
            }
            else
            {
                conncRes = RFIDResults.RFID_COMM_NO_CONNECTION;
            }
            return conncRes;
        }

        /// <summary>
        /// Drops the registry entry before closing, so no later Connect on the same port adopts an
        /// adapter that is being shut down. The empty catch means a failed registry lookup never
        /// stops RFID_Disconnect from running.
        /// </summary>
        internal override RFIDResults Disconnect(IntPtr readerHandle)
        {
            try
            {
                if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(comPort.Trim().ToLower()))
                {
                    NGEAdapter removeAdapter = null;
                    RFIDHandler.TryRemove(comPort.Trim().ToLower(), out removeAdapter);
                }
            }
            catch { }
            return nGEAdapter.RFID_Disconnect();
        }

        internal override RFIDResults Reconnect(IntPtr readerHandle)
        {
            // Like the other methods that return RFID_READER_FUNCTION_UNSUPPORTED, this leaves the
            // adapter untouched; callers should read the code as "not available on this reader",
            // not as a lost connection.
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeallocateTag(IntPtr readerHandle, IntPtr lpRFSurveyData)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeallocateRFSurvey(IntPtr readerHandle, IntPtr lpRFSurveyData)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeinitializeAccessSequence(IntPtr readerHandle)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetCableLossCompensation(IntPtr readerHandleManagementHandle, CableLossCompensation[] cableLossInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetCableLossCompensation(IntPtr readerHandleManagementHandle, ref CableLossCompensation cableLossCompensationInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeleteOperationFromAccessSequence(IntPtr readerHandle, uint opCodeIndex)
        {
            // opCodeIndex is the value AddOperationToAccessSequence wrote back into the
            // operation's m_nOperationIndex.
            return nGEAdapter.RFID_DeleteOperationFromAccessSequence(opCodeIndex);
        }

        internal override RFIDResults DeletePreFilter(IntPtr readerHandle, PreFilters.PreFilter preFilter)
        {
            // A null prefilter is passed to the adapter as antenna 0 and index 0 instead of
            // throwing.
            if (preFilter == null)
                return nGEAdapter.RFID_DeletePreFilter(0, 0);

            return nGEAdapter.RFID_DeletePreFilter(preFilter.AntennaID, preFilter.FilterIndex);
        }

        internal override RFIDResults DeregisterEventNotification(IntPtr readerHandle, Events.EventInfo eventInfo)
        {
            // Only the event type is taken from EventInfo; any other fields it carries are not
            // passed to the adapter.
            return nGEAdapter.DeregisterEventNotification(eventInfo.m_eEventType);
        }

        internal override bool IsAnyEventExists()
        {
            return nGEAdapter.RFID_IsAnyEventExists();
        }

        internal override RFIDResults ImportProfileFromReader(IntPtr readerHandleManagementHandle, string pProfileName, string pProfilePath)
        {

            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults GetProfileList(IntPtr readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetActiveProfile(IntPtr readerHandleManagementHandle, string profileName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeleteProfile(IntPtr readerHandleManagementHandle, string profileName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults EnableGPIPort(IntPtr readerHandle, uint portNumber, byte gpiEnable)
        {
            return nGEAdapter.RFID_EnableGPIPort(portNumber, gpiEnable);
        }

        internal override RFIDResults EnableReadPoint(IntPtr readerHandleManagementHandle, ushort antennaID, READPOINT_STATUS readpointStatus)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        /// <summary>
        /// The adapter reports through three local ushorts, which are copied into antennaConfig
        /// only on success; on failure antennaConfig keeps the values the caller passed in.
        /// </summary>
        internal override RFIDResults GetAntennaConfig(IntPtr readerHandle, ushort antennaID, ref Antennas.Config antennaConfig)
        {
            ushort pReceiveSensitivityIndex = 0;
            ushort pTransmitPowerIndex = 0;
            ushort pTransmitFrequencyIndex = 0;
            RFIDResults res = nGEAdapter.RFID_GetAntennaConfig(antennaID, ref pReceiveSensitivityIndex, ref pTransmitPowerIndex, ref pTransmitFrequencyIndex);
            if (res == RFIDResults.RFID_API_SUCCESS)
            {
                antennaConfig.ReceiveSensitivityIndex = pReceiveSensitivityIndex;
                antennaConfig.TransmitPowerIndex = pTransmitPowerIndex;
                antennaConfig.TransmitFrequencyIndex = pTransmitFrequencyIndex;
            }
            return res;
        }

        internal override RFIDResults GetAntennaMode(IntPtr readerHandleManagementHandle, ref ANTENNA_MODE pAntennaMode)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults TurnOffRadioWhenIdle(IntPtr readerHandleManagementHandle, int Timeout)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetRadioIdleTimeout(IntPtr readerHandleManagementHandle, ref int Timeout)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults InstallUserApp(IntPtr readerManagementHandle, string pathToPackage)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults UninstallUserApp(IntPtr readerManagementHandle, string appName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults StartUserApp(IntPtr readerManagementHandle, string appName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults StopUserApp(IntPtr readerManagementHandle, string appName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults SetAutoStartUserApp(IntPtr readerManagementHandle, string appName, bool autoStart)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults GetUserAppRunStatus(IntPtr readerManagementHandle, string appName, ref bool runStatus)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults ListUserApps(IntPtr readerManagementHandle, UserAppInfo[] AppInfoList)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults GetNumInstalledApps(IntPtr readerManagementHandle, ref uint pNumApps)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults GetDllVersionInfo(ref VERSION_INFO versionInfo)
        {
            string dllVersion = "";
            // The version string comes from the adapter on every call rather than from a cached
            // value.
            dllVersion = nGEAdapter.RFID_GetDllVersionInfo();
            // An empty string from the adapter is reported as RFID_API_UNKNOWN_ERROR, and
            // versionInfo is left unchanged.
            if (dllVersion != "")
            {
                versionInfo.dllVersion = dllVersion;
                return RFIDResults.RFID_API_SUCCESS;
            }
            return RFIDResults.RFID_API_UNKNOWN_ERROR;
        }

        internal override RFIDResults GetErrorDescription(RFIDResults errorCode, ref ERROR_DESC lpErrorDesc)
        {
            // Always returns success; the text is whatever the adapter maps errorCode to.
            lpErrorDesc.statusDesc = nGEAdapter.RFID_GetErrorDescription(errorCode);
            return RFIDResults.RFID_API_SUCCESS;
        }


        internal override RFIDResults GetEventData(IntPtr readerHandle, RFID_EVENT_TYPE eventType, object eventData)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }


        internal override RFIDResults GetGPIState(IntPtr readerHandle, uint portNumber, ref byte pGPIState, ref GPI_PORT_STATE pState)
        {
            return nGEAdapter.RFID_GetGPIState(portNumber, ref pGPIState, ref pState);
        }

        internal override RFIDResults GetGPOState(IntPtr readerHandle, uint portNumber, ref byte GPOState)
        {
            return nGEAdapter.RFID_GetGPOState(portNumber, ref GPOState);
        }

        internal override RFIDResults GetLastAccessResult(IntPtr readerHandle, ref uint pSuccessCount, ref uint pFailureCount)
        {
            return nGEAdapter.RFID_GetLastAccessResult(ref pSuccessCount, ref pFailureCount);
        }

        internal override RFIDResults GetLastErrorInfo(IntPtr readerHandle, ref ERROR_INFO lpErrorInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetPhysicalAntennaProperties(IntPtr readerHandle, ushort antennaID, ref bool pbEnable, ref uint pAntennaGain)
        {
            // pAntennaGain is not written here, so it keeps the caller's value;
            // RFID_GetPhysicalAntennaProperties near the end of the class zeroes it instead.
            return nGEAdapter.RFID_GetPhysicalAntennaProperties(antennaID, ref pbEnable);
        }

        internal override RFIDResults GetRadioPowerState(IntPtr m_hReaderHandle, ref RADIO_POWER_STATE powerState)
        {
            // Reports ON without asking the reader; SetRadioPowerState is unsupported, so this
            // value cannot be changed through this class.
            powerState = RADIO_POWER_STATE.ON;
            return RFIDResults.RFID_API_SUCCESS;
        }

        internal override RFIDResults GetSledBatteryStatus(IntPtr m_hReaderHandle, ref SLED_BATTERY_STATUS SledBatteryStatus)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetReaderCaps(IntPtr readerHandle, ReaderCapabilities readerCaps)
        {
            // readerCaps is filled in place by the adapter rather than returned through a ref.
            return nGEAdapter.GetReaderCaps(readerCaps);
        }

        internal override RFIDResults GetReaderStats(IntPtr readerHandle, ushort antennaID, ref ReaderStatistics readerStats)
        {
            return nGEAdapter.GetReaderStats(antennaID, ref readerStats);
        }

        internal override RFIDResults GetReadPointStatus(IntPtr readerHandleManagementHandle, ushort antennaID, ref READPOINT_STATUS readpointStatus)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override TagData[] GetReadTags(IntPtr readerHandle, int numberOfTags, bool isUTCClockSupported)
        {
            // Tags are read from the adapter's queue; PurgeTags empties that same queue.
            return nGEAdapter.RFID_GetReadTags(numberOfTags, isUTCClockSupported);
        }

        internal override RFSurveyData[] GetRFSurveyData(IntPtr readerHandle, int dataCount, bool isUTCClockSupported)
        {
            // Returns null rather than an empty array, so callers must check for null before
            // iterating.
            return (RFSurveyData[])null;
        }

        internal override RFSurveyData GetRFSurvey(IntPtr readerHandle, bool isUTCClockSupported)
        {
            return (RFSurveyData)null;
        }

        internal override RFIDResults PurgeTags(IntPtr readerHandle, IntPtr rsvd)
        {
            // Maps the API's purge onto clearing the adapter's tag queue.
            return nGEAdapter.PurgeQueue();
        }

        internal override RFIDResults GetRFMode(IntPtr readerHandle, ushort antennaID, ref Antennas.RFMode pRFMode)
        {
            return nGEAdapter.RFID_GetRFMode(antennaID, ref pRFMode);
        }

        internal override RFIDResults GetSingulationControl(IntPtr readerHandle, ushort antennaID, ref Antennas.SingulationControl pSingulationControl)
        {
            return nGEAdapter.RFID_GetSingulationControl(antennaID, ref pSingulationControl);
        }
        internal override RFIDResults GetSystemInfo(IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetHealthStatus(IntPtr readerHandleManagementHandle, SERVICE_ID serviceID, ref HEALTH_STATUS healthStatus, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetUpdateStatus(IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
        {
            // updateStatus is passed by value to the adapter even though this method receives it
            // by ref, so the ref itself is never reassigned here.
            return nGEAdapter.GetUpdateStatus(updateStatus);
        }

        internal override RFIDResults GetLocalTime(IntPtr readerHandleManagementHandle, ref DateTime dateTime)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetLocalTime(IntPtr readerHandleManagementHandle, ref DateTime dateTime)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetTimeZoneList(IntPtr readerHandleManagementHandle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetTimeZone(IntPtr readerHandleManagementHandle, ushort timeZoneIndex)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }


        internal override RFIDResults GetUSBOperationMode(IntPtr readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetPowerNegotiationState(IntPtr readerHandleManagementHandle, ref bool pPowerNegInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetPowerNegotiationStatus(IntPtr readerHandleManagementHandle, ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetPowerNegotiationState(IntPtr readerHandleManagementHandle, bool pPowerNegInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetUSBOperationMode(IntPtr readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetGPIDebounceTime(IntPtr readerHandleManagementHandle, ref uint pDebounceTime, IntPtr rsvd)
        {
            return nGEAdapter.RFID_GetGPIDebounceTime(ref pDebounceTime);
        }

        internal override RFIDResults SetGPIDebounceTime(IntPtr readerHandleManagementHandle, uint debounceTime, IntPtr rsvd)
        {
            return nGEAdapter.RFID_SetGPIDebounceTime(debounceTime);
        }

        internal override RFIDResults SetUserLED(IntPtr readerHandleManagementHandle, ref LedInfo ledInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetReaderInfo(IntPtr readerHandleManagementHandle, ref ReaderInfo readerInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetReaderInfo(IntPtr readerHandleManagementHandle, ref ReaderInfo readerInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults ChangePassword(IntPtr readerHandleManagementHandle, ref UserInfo changePassword)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetLLRPConnectionConfig(IntPtr readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetLLRPConnectionConfig(IntPtr readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults InitiateLLRPConnectionFromReader(IntPtr readerHandleManagementHandle, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DisconnectLLRPConnectionFromReader(IntPtr readerHandleManagementHandle)
        {
            // Closes the adapter's whole connection with the same call as Disconnect, but leaves
            // the registry entry in place.
            return nGEAdapter.RFID_Disconnect();
        }
        internal override RFIDResults InitializeAccessSequence(IntPtr readerHandle)
        {
            // Reports success without calling the adapter; the sequence is built and cleared only
            // through AddOperationToAccessSequence and DeleteOperationFromAccessSequence.
            return RFIDResults.RFID_API_SUCCESS;
        }

        internal override RFIDResults Logout(IntPtr readerHandleManagementHandle)
        {
            // Unsupported, so a connection opened by Login is closed through Disconnect.
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults PerformInventory(IntPtr readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, IntPtr rsvd)
        {
            // The arguments are reordered to the adapter's signature (postFilter, triggerInfo,
            // antennaInfo), and the trailing argument is always 0 here.
            return nGEAdapter.PerformInventory(postFilter, triggerInfo, antennaInfo, 0);
        }

        internal override RFIDResults PerformRFSurvey(IntPtr readerHandle, ushort antennaID, TriggerInfo lpRfSurveyStopTriggerInfo, uint startFrequency, uint endFrequency, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults PerformTagLocationing(IntPtr readerHandle, string tagID, AntennaInfo antennaInfo)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults PerformNXPEASScan(IntPtr readerHandle, AntennaInfo antennaInfo, TriggerInfo triggerInfo, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults StopTagLocationing(IntPtr readerHandle)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults StopNXPEASScan(IntPtr readerHandle)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }


        internal override RFIDResults RegisterEventNotification(IntPtr readerHandle, Events.EventInfo eventInfo)
        {
            // Only the event type is forwarded; events are then read with GetNGEEvents and
            // RFID_GetEventData.
            return nGEAdapter.RegisterEventNotification(eventInfo.m_eEventType);
        }
        internal override RFIDResults SetEventNotificationParams(IntPtr readerHandle, RFID_EVENT_TYPE eventType, string debugMask, ushort offSet)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults ResetConfigToFactoryDefaults(IntPtr readerHandle)
        {
            return nGEAdapter.ResetConfigToFactoryDefaults();
        }

        internal override RFIDResults SaveLlrpConfig(IntPtr readerHandle, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetSaveLlrpConfigStatus(IntPtr readerHandle, ref byte pSaveStatus)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults Restart(IntPtr readerHandleManagementHandle)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults GetTagStorageSettings(IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
        {
            return nGEAdapter.RFID_GetTagStorageSettings(ref tagStorageSettings);
        }

        internal override RFIDResults SetTagStorageSettings(IntPtr readerHandle, TagStorageSettings tagStorageSettings)
        {
            return nGEAdapter.RFID_SetTagStorageSettings(tagStorageSettings);
        }
        internal override RFIDResults SetAntennaConfig(IntPtr readerHandle, ushort antennaID, Antennas.Config antennaConfig)
        {
            // Sends three index fields; any other members of antennaConfig are not forwarded.
            return nGEAdapter.RFID_SetAntennaConfig(antennaID, antennaConfig.ReceiveSensitivityIndex, antennaConfig.TransmitPowerIndex, antennaConfig.TransmitFrequencyIndex);
        }

        internal override RFIDResults SetAntennaRfConfig(IntPtr readerHandle, ushort antennaID, Antennas.AntennaRfConfig antennaRfConfig)
        {
            // The API object is copied field by field into the adapter's ANTENNA_RF_CONFIG struct;
            // the stop trigger type and value live in the nested antennaStopTrigger.
            // GetAntennaRfConfig below performs the reverse copy.
            ANTENNA_RF_CONFIG config = new ANTENNA_RF_CONFIG();

            config.antennaStopTrigger.stopTriggerType = antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
            config.antennaStopTrigger.stopTriggerValue = antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
            config.receivePort = antennaRfConfig.ReceivePort;
            config.receiveSensitivityIndex = antennaRfConfig.ReceiveSensitivityIndex;
            config.rfModeTableIndex = antennaRfConfig.RfModeTableIndex;
            config.tari = antennaRfConfig.Tari;
            config.transmitFrequencyIndex = antennaRfConfig.TransmitFrequencyIndex;
            config.transmitPort = antennaRfConfig.TransmitPort;
            config.transmitPowerIndex = antennaRfConfig.TransmitPowerIndex;
            return nGEAdapter.RFID_SetAntennaRfConfig(antennaID, config);
        }

        /// <summary>
        /// antennaRfConfig is filled in place, so the caller must pass an existing object. Fields
        /// are copied only on success; on failure the object keeps its earlier values.
        /// </summary>
        internal override RFIDResults GetAntennaRfConfig(IntPtr readerHandle, ushort antennaID, Antennas.AntennaRfConfig antennaRfConfig)
        {
            ANTENNA_RF_CONFIG config = new ANTENNA_RF_CONFIG();
            RFIDResults result = nGEAdapter.RFID_GetAntennaRfConfig(antennaID, ref config);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType = config.antennaStopTrigger.stopTriggerType;
                antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue = config.antennaStopTrigger.stopTriggerValue;
                antennaRfConfig.ReceivePort = config.receivePort;
                antennaRfConfig.ReceiveSensitivityIndex = config.receiveSensitivityIndex;
                antennaRfConfig.RfModeTableIndex = config.rfModeTableIndex;
                antennaRfConfig.Tari = config.tari;
                antennaRfConfig.TransmitFrequencyIndex = config.transmitFrequencyIndex;
                antennaRfConfig.TransmitPort = config.transmitPort;
                antennaRfConfig.TransmitPowerIndex = config.transmitPowerIndex;
            }
            return result;
        }

        public override List<string> GetChannelsStatus()
        {
            return nGEAdapter.GetChannelsStatus();
        }

        internal override RFIDResults SetAntennaMode(IntPtr readerHandleManagementHandle, ANTENNA_MODE antennaMode)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetGPOState(IntPtr readerHandle, uint portNumber, byte gpoState)
        {
            return nGEAdapter.RFID_SetGPOState((int)portNumber, gpoState);
        }

        internal override RFIDResults SetDutyCycle(IntPtr m_hReaderHandle, ushort dutyCycleIndex)
        {
            return nGEAdapter.RFID_SetDutyCycle(dutyCycleIndex);
        }

        internal override RFIDResults GetDutyCycle(IntPtr m_hReaderHandle, ref ushort dutyCycleIndex)
        {
            // The adapter takes the index as out, so dutyCycleIndex is overwritten even when the
            // result is an error.
            return nGEAdapter.RFID_GetDutyCycle(out dutyCycleIndex);
        }

        internal override RFIDResults SetRadioPowerState(IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults SetRFMode(IntPtr readerHandle, ushort antennaID, Antennas.RFMode pRFMode)
        {
            // Only TableIndex and Tari of the RFMode are sent to the adapter.
            return nGEAdapter.RFID_SetRFMode(antennaID, pRFMode.TableIndex, pRFMode.Tari);
        }


        internal override RFIDResults SetSingulationControl(IntPtr readerHandle, ushort antennaID, Antennas.SingulationControl pSingulationControl)
        {
            SINGULATION_CONTROL singulationControl = new SINGULATION_CONTROL();
            singulationControl.session = pSingulationControl.Session;
            singulationControl.tagPopulation = pSingulationControl.TagPopulation;
            singulationControl.tagTransitTimeMilliseconds = pSingulationControl.TagTransitTime;
            singulationControl.stateAwareSingulationAction.inventoryState = pSingulationControl.Action.InventoryState;
            singulationControl.stateAwareSingulationAction.perform = pSingulationControl.Action.PerformStateAwareSingulationAction ? (byte)1 : (byte)0;
            singulationControl.stateAwareSingulationAction.slFlag = pSingulationControl.Action.SLFlag;

            return nGEAdapter.RFID_SetSingulationControl(antennaID, pSingulationControl);
        }

        internal override RFIDResults SetTraceLevel(IntPtr readerHandle, uint traceLevel)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults StopAccessSequence(IntPtr readerHandle)
        {
            // StopAccessSequence and StopInventory share the same adapter call.
            return nGEAdapter.RFID_StopInventory();
        }

        internal override RFIDResults StopInventory(IntPtr readerHandle)
        {
            return nGEAdapter.RFID_StopInventory();
        }

        internal override RFIDResults StopRFSurvey(IntPtr readerHandle)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults AddZone(IntPtr readerHandle, ushort zoneId, Zones.ZoneConfig zoneConfig)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults DeleteZone(IntPtr readerHandle, ushort zoneId)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults PerformZoneInventory(IntPtr readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ZoneSequence zoneSequence, IntPtr rsvd)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults UpdateRadioFirmware(IntPtr readerHandleManagementHandle, string pFileName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults UpdateRadioConfig(IntPtr readerHandleManagementHandle, string pFileName)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        /// <summary>
        /// softwareUpdateInfo.HostName is read as a local path, not a host. A path that contains
        /// ".dat" anywhere, in any case, is treated as a file and must exist. Any other path is
        /// treated as a directory and searched for update files. The chosen file's full path then
        /// replaces HostName, and the object is forwarded to the adapter.
        /// </summary>
        internal override RFIDResults UpdateSoftware(IntPtr readerHandleManagementHandle, SoftwareUpdateInfo softwareUpdateInfo)
        {
            if (string.IsNullOrEmpty(softwareUpdateInfo.HostName))
            {
                // An empty or null path returns without touching the file system or the adapter.
                return RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS;
            }
            try
            {
                string targetFileName = "";
                // A case-insensitive substring match, so "D:\fw\Update.DAT" counts as a file path.
                if (softwareUpdateInfo.HostName.Trim().ToLower().IndexOf(".dat") > -1)
                {
                    if (System.IO.File.Exists(softwareUpdateInfo.HostName.Trim()))
                    {
                        targetFileName = softwareUpdateInfo.HostName.Trim();
                    }
                    else
                    {
                        return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
                    }
                }
                else
                {
                    var dirToCheck = new System.IO.DirectoryInfo(softwareUpdateInfo.HostName);
                    // Searches for "*.DAT" first and tries "*.dat" only when that finds nothing.
                    System.IO.FileInfo[] files = dirToCheck.GetFiles("*.DAT");
                    
                    if (files == null || files.Length == 0)
                        files = dirToCheck.GetFiles("*.dat");
                    
                    if (files != null || files.Length > 0)
                    {
                        // Tries names starting with CAAF, then PAAF, then BAAF, each ending with
                        // .DAT in any case. FirstOrDefault returns the first match in the order
                        // GetFiles returns the files, with no date comparison. Example: a folder
                        // holding BAAF1.DAT and PAAF2.DAT yields PAAF2.DAT.
                        var latest = files.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("CAAF") == 0);
                        if(latest == null)
                        {
                            latest = files.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("PAAF") == 0);
                        }
                        if (latest == null)
                        {
                            latest = files.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("BAAF") == 0);

                        }

                        if (latest != null)
                        {
                            targetFileName = latest.FullName;
                        }
                        else
                        {
                            return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
                        }
                    }
                    else
                    {
                        return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
                    }
                }
                softwareUpdateInfo.HostName = targetFileName;
                return nGEAdapter.UpdateSoftware(softwareUpdateInfo);
            }
            catch
            {
                // Any exception, such as a missing directory or denied access, and any exception
                // thrown by the adapter's update call, is reported as the same file-path error.
                return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
            }
        }

        internal override RFIDResults ExportProfileToReader(IntPtr readerHandleManagementHandle, string pProfileName, string pProfilePath, bool activation)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        internal override RFIDResults GetSupportedRegionList(IntPtr readerHandleManagementHandle, ref string[] regionNameList)
        {
            return nGEAdapter.RFID_GetSupportedRegionList(ref regionNameList);
        }
        internal override RFIDResults GetRegionStandardList(IntPtr readerManagementHandle, string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
        {
            return nGEAdapter.RFID_GetRegionStandardList(regionName, ref standardInfoList);
        }
        internal override RFIDResults SetActiveRegion(IntPtr readerManagementHandle, string regionName, string CommunicationStandardName)
        {
            return nGEAdapter.RFID_SetActiveRegion(regionName, CommunicationStandardName);
        }
        internal override RFIDResults GetActiveRegion(IntPtr readerManagementHandle, ref ReaderRegion.ActiveRegionInfo activeRegionInfo)
        {
            try
            {
                // Any exception thrown while reading or copying the region is turned into
                // RFID_READER_REGION_NOT_CONFIGURED below.
                var reader = nGEAdapter.RFID_GetActiveRegionInfo();
                if (activeRegionInfo == null)
                    activeRegionInfo = new ReaderRegion.ActiveRegionInfo();
                if (activeRegionInfo != null)
                {
                    activeRegionInfo.m_ChanneIndexList = reader.ChannelIndexList;
                    activeRegionInfo.m_bIsHoppingOn = reader.m_bIsHoppingOn;
                    activeRegionInfo.m_sRregionName = reader.m_sRregionName;
                    activeRegionInfo.m_sStandardName = reader.m_sStandardName;
                 }
            }
            catch
            {
                return RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            }
            return RFIDResults.RFID_API_SUCCESS;
        }
        internal override RFIDResults GetActiveRegionStandardInfo(IntPtr readerManagementHandle, ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
        {
            return nGEAdapter.RFID_GetActiveRegionStandardInfo(ref communicationStandardInfo);
        }
        internal override RFIDResults SetFrequencySetting(IntPtr readerManagementHandle, byte enableFrequencyHopping, int[] channelIndexList)
        {
            // enableFrequencyHopping is a byte flag, and channelIndexList is passed to the adapter
            // as received.
            return nGEAdapter.RFID_SetFrequencySetting(enableFrequencyHopping, channelIndexList);
        }

        internal override RFIDResults PerformNXPBrandCheck(IntPtr readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ushort brandID)
        {
            return nGEAdapter.RFID_PerformNXPBrandCheck(postFilter, antennaInfo, triggerInfo, brandID);
        }
        internal override RFIDResults StopNXPBrandCheck(IntPtr readerHandle)
        {
            return nGEAdapter.RFID_StopNXPBrandCheck();
        }
        /// <summary>
        /// This rfidUtils_ method and the five that follow return fixed values without creating,
        /// signalling, waiting on or closing any handle.
        /// </summary>
        internal override int rfidUtils_SetEvent(IntPtr m_hCancelAndReWaitEvent)
        {
            return 8;
        }
        internal override IntPtr rfidUtils_CreateEvent(IntPtr passZero, int manualReset, int initState, string name)
        {
            return IntPtr.Zero;
        }
        internal override bool rfidUtils_CloseHandle(IntPtr hObject)
        {
            return false;
        }
        internal override uint rfidUtils_WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds)
        {
            return 8u;
        }
        internal override int rfidUtils_ResetEvent(IntPtr hEvent)
        {
            return 8;
        }
        internal override uint rfidUtils_WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds)
        {
            return 8u;
        }

        /// <summary>
        /// Returns the adapter's next event. On a disconnection it also removes this port's
        /// registry entry, so the next Connect opens a new connection instead of adopting the dead
        /// adapter. The event is still returned, letting the caller react to it.
        /// </summary>
        internal override NGE_EVENT_TYPE GetNGEEvents()
        {
            NGE_EVENT_TYPE nge_event = nGEAdapter.RFID_GetNGEEvent();
            if (nge_event == NGE_EVENT_TYPE.DISCONNECTION_EVENT)
            {
                try
                {
                    // The empty catch keeps registry cleanup from ever stopping the event from
                    // being returned.
                    if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(comPort.Trim().ToLower()))
                    {
                        NGEAdapter removeAdapter = null;
                        RFIDHandler.TryRemove(comPort.Trim().ToLower(), out removeAdapter);
                    }
                }
                catch { }
            }
            return nge_event;
        }

        internal override RFIDResults RFID_GetEventData(NGE_EVENT_TYPE eventType, object EventData)
        {
            // EventData is filled in place by the adapter according to eventType.
            return nGEAdapter.RFID_GetEventData(eventType, EventData);
        }

        internal override RFIDResults RFID_GetPhysicalAntennaProperties(IntPtr readerHandle, ushort antennaID, ref bool pbEnable, ref uint pAntennaGain)
        {
            // Gain is set to 0 because the adapter call returns only the enabled flag.
            pAntennaGain = 0;
            return nGEAdapter.RFID_GetPhysicalAntennaProperties(antennaID, ref pbEnable);
        }

        internal override RFIDResults GetTemperatureStatus(IntPtr readerHandle, ref TemperatureStatus temperatureStatus)
        {
            // temperatureStatus is filled by the adapter through the ref; this method adds no
            // handling of its own.
            return nGEAdapter.RFID_GetTemperatureStatus(ref temperatureStatus);
        }

    }
}
