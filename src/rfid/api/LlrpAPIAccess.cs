/*
 * Implements the RfidApi4Abstract surface by passing almost every override straight to a static
 * CAPIAccess method of the same or a similar name. Arguments go through unchanged, and the
 * RFIDResults, array or handle that comes back is returned as is. No override here keeps state of
 * its own, checks its arguments or converts a result, so behavior and error codes are set by
 * CAPIAccess. Connect and Login hand back handles through ref parameters, and most other overrides
 * take an IntPtr handle as their first argument. A few members answer locally instead of
 * forwarding: a fixed radio power state, fixed unsupported results, a null channel list and a
 * thrown exception.
 */
using System;
using System.Runtime.InteropServices;
using Zebra.NGE.API;

namespace rfid.api
{
    /// <summary>
    /// The class has no constructor and no fields beyond the three auto-properties, so an instance
    /// carries no connection state. Handles stay with the caller and are passed into each call,
    /// which means one instance can serve calls on several handles.
    /// </summary>
    class LlrpAPIAccess : RfidApi4Abstract
    {
        /// <summary>
        /// This auto-property exists to satisfy the base type. No method in this class reads or
        /// writes it, so its value is whatever callers last set.
        /// </summary>
        internal override RfidConnectionState RfidConnectionState { get; set; }
        /// <summary>
        /// This is held only for callers. Nothing in this class uses nGEAdapter, and GetNGEEvents
        /// and RFID_GetEventData return fixed values rather than going through it.
        /// </summary>
        internal override rfid.api.NGEAPIAdapter.NGEAdapter nGEAdapter { get; set; }
        /// <summary>
        /// Defaults to false and is never read here. ConnectToReaderManagement returns the
        /// unsupported code whatever this flag holds.
        /// </summary>
        internal override bool IsConnectFromRM { get; set; }

        /// <summary>
        /// operation is passed by ref, so any value CAPIAccess writes into it is visible to the
        /// caller afterwards. It takes the same reader handle as InitializeAccessSequence and
        /// DeleteOperationFromAccessSequence.
        /// </summary>
        internal override RFIDResults AddOperationToAccessSequence([In] IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
        {
            return CAPIAccess.AddOperationToAccessSequence(readerHandle, ref operation);
        }
        
        /// <summary>
        /// preFilter goes by ref here, but DeletePreFilter further down takes the same type by
        /// value. Only this add call can therefore change the caller's variable.
        /// </summary>
        internal override RFIDResults AddPreFilter([In] IntPtr readerHandle, ref PreFilters.PreFilter preFilter)
        {
            return  CAPIAccess.AddPreFilter(readerHandle, ref preFilter);
        }
        /// <summary>
        /// Returns the raw IntPtr from CAPIAccess with no null check. DeallocateTag is the matching
        /// release call in this class.
        /// </summary>
        internal override IntPtr AllocateTag([In] IntPtr readerHandle)
        {
            return CAPIAccess.AllocateTag(readerHandle);
        }

        /// <summary>
        /// Follows the same pattern as AllocateTag for RF survey data, with DeallocateRFSurvey as
        /// the matching release call.
        /// </summary>
        internal override IntPtr AllocateRFSurvey([In] IntPtr readerHandle)
        {
            return CAPIAccess.AllocateRFSurvey(readerHandle);
        }

        /// <summary>
        /// Ten arguments pass through in the same order. accessOperationParams and tagData go by
        /// ref, so their updates reach the caller. readerHandle, lpTagData and rsvd are all IntPtr,
        /// so swapping two of them would still compile; keep the order aligned with CAPIAccess when
        /// editing.
        /// </summary>
        internal override RFIDResults C1G2AccessOperation([In] IntPtr readerHandle, string tagID, ref CAPIAccess.AccessOperationParams accessOperationParams,
                                                     AccessFilter accessFilter, AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, 
                                                     ref TagData tagData, [In, Out] IntPtr lpTagData, [In] bool isUTCClockSupported, [In] IntPtr rsvd)
        {
            return CAPIAccess.C1G2AccessOperation(readerHandle, tagID, ref accessOperationParams, accessFilter, antennaInfo, triggerInfo, ref tagData, lpTagData, isUTCClockSupported, rsvd);
        }

        /// <summary>
        /// The parameter struct travels by ref, while writeFieldCode and antennaInfo go by value.
        /// rsvd is forwarded as given, unlike in Connect.
        /// </summary>
        internal override RFIDResults C1G2SpecificFieldWriteAccessOperation([In] IntPtr readerHandle, string tagID, 
            ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams, WRITE_FIELD_CODE writeFieldCode, 
            AntennaInfo antennaInfo, [In] IntPtr rsvd)
        {
            return CAPIAccess.C1G2SpecificFieldWriteAccessOperation(readerHandle, tagID, ref writeSpecificFieldAccessOperationParams, writeFieldCode,
                                                                    antennaInfo, rsvd);
        }

        /// <summary>
        /// Returns only a result code. The counters themselves are read through GetReaderStats.
        /// </summary>
        internal override RFIDResults ClearReaderStats([In] IntPtr readerHandle)
        {
            return CAPIAccess.ClearReaderStats(readerHandle);
        }

        /// <summary>
        /// The rsvd argument is not forwarded: IntPtr.Zero goes in its place, so any value a caller
        /// supplies has no effect. pReaderHandle is by ref, so the handle CAPIAccess produces lands
        /// in the caller's variable. SecConnInfoObj is by ref as well.
        /// </summary>
        internal override RFIDResults Connect([In] ref IntPtr pReaderHandle, [In] String pHostName, [In] UInt32 port, [In] UInt32 timeOut, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
        {
            return CAPIAccess.Connect(ref pReaderHandle, pHostName, port, timeOut, IntPtr.Zero, ref SecConnInfoObj);
        }

        /// <summary>
        /// Returns RFID_READER_FUNCTION_UNSUPPORTED without touching comport or IsConnectFromRM.
        /// Every port name, including null, gets the same code.
        /// </summary>
        internal override RFIDResults ConnectToReaderManagement(string comport)
        {
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }


        /// <summary>
        /// Takes the existing handle by value, so this call cannot replace the caller's handle
        /// variable.
        /// </summary>
        internal override RFIDResults Reconnect([In] IntPtr readerHandle)
        {
            return CAPIAccess.Reconnect(readerHandle);
        }

        /// <summary>
        /// Releases a pointer obtained from AllocateTag. The IntPtr is passed by value, so the
        /// caller's copy keeps its old address after this call.
        /// </summary>
        internal override RFIDResults DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
        {
            return CAPIAccess.DeallocateTag(readerHandle, lpRFSurveyData);
        }

        /// <summary>
        /// Counterpart to AllocateRFSurvey. As with DeallocateTag, the caller's pointer variable is
        /// not cleared here.
        /// </summary>
        internal override RFIDResults DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
        {
            return CAPIAccess.DeallocateRFSurvey(readerHandle, lpRFSurveyData);
        }

        /// <summary>
        /// Counterpart to InitializeAccessSequence further down. It takes only the reader handle.
        /// </summary>
        internal override RFIDResults DeinitializeAccessSequence([In] IntPtr readerHandle)
        {
            return CAPIAccess.DeinitializeAccessSequence(readerHandle);
        }

        /// <summary>
        /// Sets from an array of entries, while GetCableLossCompensation below fills a single ref
        /// struct. The set and get calls do not have the same shape.
        /// </summary>
        internal override RFIDResults SetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In] CableLossCompensation[] cableLossInfo)
        {
            return CAPIAccess.SetCableLossCompensation(readerHandleManagementHandle, cableLossInfo);
        }

        /// <summary>
        /// The single struct comes back by ref. The [In, Out] attributes only matter for interop
        /// marshaling, not for this managed call.
        /// </summary>
        internal override RFIDResults GetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In, Out] ref CableLossCompensation cableLossCompensationInfo)
        {
            return CAPIAccess.GetCableLossCompensation(readerHandleManagementHandle, ref cableLossCompensationInfo);
        }

        /// <summary>
        /// opCodeIndex is unsigned, so negative indexes cannot reach CAPIAccess. Any further range
        /// check is left to CAPIAccess.
        /// </summary>
        internal override RFIDResults DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] UInt32 opCodeIndex)
        {
            return CAPIAccess.DeleteOperationFromAccessSequence(readerHandle, opCodeIndex);
        }

        /// <summary>
        /// The filter goes by value, in contrast to AddPreFilter.
        /// </summary>
        internal override RFIDResults DeletePreFilter([In] IntPtr readerHandle, PreFilters.PreFilter preFilter)
        {
            return CAPIAccess.DeletePreFilter(readerHandle, preFilter);
        }

        /// <summary>
        /// Counterpart to RegisterEventNotification and takes the same EventInfo type by value.
        /// </summary>
        internal override RFIDResults DeregisterEventNotification([In] IntPtr readerHandle, Events.EventInfo eventInfo)
        {
            return CAPIAccess.DeregisterEventNotification(readerHandle, eventInfo);
        }

        /// <summary>
        /// The handle is passed by value, so the caller's handle variable still holds its old value
        /// after disconnecting.
        /// </summary>
        internal override RFIDResults Disconnect([In] IntPtr readerHandle)
        {
            return CAPIAccess.Disconnect(readerHandle);
        }

        /// <summary>
        /// The profile name and the path pass straight through. ExportProfileToReader further down
        /// takes the same pair plus an activation flag.
        /// </summary>
        internal override RFIDResults ImportProfileFromReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath)
        {
            return  CAPIAccess.ImportProfileFromReader(readerHandleManagementHandle, pProfileName, pProfilePath);
        }

        /// <summary>
        /// Both outputs are ref, so CAPIAccess can hand back a new array as well as the index.
        /// </summary>
        internal override RFIDResults GetProfileList([In] IntPtr readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
        {
            return CAPIAccess.GetProfileList(readerHandleManagementHandle, ref profileList, ref activeProfileIndex);
        }

        /// <summary>
        /// Selects a profile by its name string, not by the index GetProfileList returns. A caller
        /// holding that index must look the name up in the returned array first.
        /// </summary>
        internal override RFIDResults SetActiveProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
        {
            return  CAPIAccess.SetActiveProfile(readerHandleManagementHandle, profileName);
        }

        /// <summary>
        /// Deletes by name. No check is made here against the active profile.
        /// </summary>
        internal override RFIDResults DeleteProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
        {
            return  CAPIAccess.DeleteProfile(readerHandleManagementHandle, profileName);
        }

        /// <summary>
        /// gpiEnable is a Byte rather than a bool and is passed through without conversion.
        /// </summary>
        internal override RFIDResults EnableGPIPort([In] IntPtr readerHandle, [In] UInt32 portNumber, [In] Byte gpiEnable)
        {
            return CAPIAccess.EnableGPIPort(readerHandle, portNumber, gpiEnable);
        }

        /// <summary>
        /// readpointStatus goes in by value here and comes back by ref in GetReadPointStatus.
        /// </summary>
        internal override RFIDResults EnableReadPoint([In] IntPtr readerHandleManagementHandle, [In] UInt16 antennaID, READPOINT_STATUS readpointStatus)
        {
            return CAPIAccess.EnableReadPoint(readerHandleManagementHandle, antennaID, readpointStatus);
        }

        /// <summary>
        /// The [In] attribute only affects interop marshaling. In this managed call the ref alone
        /// lets CAPIAccess write the configuration into the caller's antennaConfig.
        /// </summary>
        internal override RFIDResults GetAntennaConfig([In] IntPtr readerHandle, [In] UInt16 antennaID, [In] ref Antennas.Config antennaConfig)
        {
            return CAPIAccess.GetAntennaConfig(readerHandle, antennaID, ref antennaConfig);
        }

        /// <summary>
        /// Read counterpart of SetAntennaMode further down. The mode comes back through ref.
        /// </summary>
        internal override RFIDResults GetAntennaMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref ANTENNA_MODE pAntennaMode)
        {
            return CAPIAccess.GetAntennaMode(readerHandleManagementHandle, ref pAntennaMode);
        }

        /// <summary>
        /// Timeout is a plain signed int passed unchanged. GetRadioIdleTimeout reads the value back
        /// through ref.
        /// </summary>
        internal override RFIDResults TurnOffRadioWhenIdle([In] IntPtr readerHandleManagementHandle, [In] int Timeout)
        {
            return CAPIAccess.TurnOffRadioWhenIdle(readerHandleManagementHandle, Timeout);
        }

        internal override RFIDResults GetRadioIdleTimeout([In] IntPtr readerHandleManagementHandle, [In, Out] ref int Timeout)
        {
            return CAPIAccess.GetRadioIdleTimeout(readerHandleManagementHandle, ref Timeout);

        }

        /// <summary>
        /// The user app calls all take the management handle and name the app by string. The
        /// exception is InstallUserApp, which takes a package path instead.
        /// </summary>
        internal override RFIDResults InstallUserApp([In] IntPtr readerManagementHandle, [In] string pathToPackage)
        {
            return  CAPIAccess.InstallUserApp(readerManagementHandle, pathToPackage);
        }

        internal override RFIDResults UninstallUserApp([In] IntPtr readerManagementHandle, [In] string appName)
        {
            return CAPIAccess.UninstallUserApp(readerManagementHandle, appName);
        }

        internal override RFIDResults StartUserApp([In] IntPtr readerManagementHandle, [In] string appName)
        {
            return CAPIAccess.StartUserApp(readerManagementHandle, appName);
        }

        internal override RFIDResults StopUserApp([In] IntPtr readerManagementHandle, [In] string appName)
        {
            return CAPIAccess.StopUserApp(readerManagementHandle, appName);
        }

        internal override RFIDResults SetAutoStartUserApp([In] IntPtr readerManagementHandle, [In] string appName, [In] bool autoStart)
        {
            return CAPIAccess.SetAutoStartUserApp(readerManagementHandle, appName, autoStart);
        }

        /// <summary>
        /// runStatus is ref despite its [In] attribute, so the run state written by CAPIAccess
        /// reaches the caller.
        /// </summary>
        internal override RFIDResults GetUserAppRunStatus([In] IntPtr readerManagementHandle, [In] string appName, [In] ref bool runStatus)
        {
            return CAPIAccess.GetUserAppRunStatus(readerManagementHandle, appName, ref runStatus);
        }
         
        /// <summary>
        /// AppInfoList is not ref, so CAPIAccess cannot hand back a new array. Results can only go
        /// into the caller's array, so its length bounds how many entries can come back.
        /// </summary>
        internal override RFIDResults ListUserApps([In] IntPtr readerManagementHandle, [In, Out] UserAppInfo[] AppInfoList)
        {
            return  CAPIAccess.ListUserApps(readerManagementHandle, AppInfoList);
        }

        /// <summary>
        /// The count is unsigned and written back through ref.
        /// </summary>
        internal override RFIDResults GetNumInstalledApps([In] IntPtr readerManagementHandle, [In, Out] ref UInt32 pNumApps)
        {
            return CAPIAccess.GetNumInstalledApps(readerManagementHandle, ref pNumApps);
        }

        /// <summary>
        /// Takes no handle, so this override itself needs no earlier Connect or Login.
        /// </summary>
        internal override RFIDResults GetDllVersionInfo([In, Out] ref VERSION_INFO versionInfo)
        {
            return CAPIAccess.GetDllVersionInfo(ref versionInfo);
        }

        /// <summary>
        /// Also takes no handle. errorCode goes in by value and the text comes back in the ref
        /// struct. The returned RFIDResults is the status of this call and is separate from
        /// errorCode.
        /// </summary>
        internal override RFIDResults GetErrorDescription([In] RFIDResults errorCode, [In, Out] ref ERROR_DESC lpErrorDesc)
        {
            return CAPIAccess.GetErrorDescription(errorCode, ref lpErrorDesc);
        }

        /// <summary>
        /// eventData is an Object passed by value. Event contents reach the caller only if
        /// CAPIAccess fills the object it receives; this call cannot return a new object.
        /// </summary>
        internal override RFIDResults GetEventData([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, Object eventData)
        {
            return CAPIAccess.GetEventData(readerHandle, eventType, eventData);
        }

        /// <summary>
        /// Two values come back by ref in one call: the port value as a Byte and a GPI_PORT_STATE.
        /// </summary>
        internal override RFIDResults GetGPIState([In] IntPtr readerHandle, [In] UInt32 portNumber, [In, Out] ref Byte pGPIState, [In, Out] ref GPI_PORT_STATE pState)
        {
            return CAPIAccess.GetGPIState(readerHandle, portNumber, ref pGPIState, ref pState);
        }

        internal override RFIDResults GetGPOState([In] IntPtr readerHandle, [In] UInt32 portNumber, [In, Out] ref Byte pGPOState)
        {
            return CAPIAccess.GetGPOState(readerHandle, portNumber, ref pGPOState);
        }

        /// <summary>
        /// Both counters are unsigned and come back together through ref.
        /// </summary>
        internal override RFIDResults GetLastAccessResult([In] IntPtr readerHandle, [In, Out] ref UInt32 pSuccessCount, [In, Out] ref UInt32 pFailureCount)
        {
            return CAPIAccess.GetLastAccessResult(readerHandle, ref pSuccessCount, ref pFailureCount);
        }

        /// <summary>
        /// lpErrorInfo goes by ref and is filled by CAPIAccess for the given handle.
        /// </summary>
        internal override RFIDResults GetLastErrorInfo([In] IntPtr readerHandle, [In, Out] ref ERROR_INFO lpErrorInfo)
        {
            return CAPIAccess.GetLastErrorInfo(readerHandle, ref lpErrorInfo);
        }

        /// <summary>
        /// Has the same signature as RFID_GetPhysicalAntennaProperties near the end of the class,
        /// but forwards to a different CAPIAccess member. Keep the two apart when changing either
        /// one.
        /// </summary>
        internal override RFIDResults GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] UInt16 antennaID, [In, Out] ref bool pbEnable, [In, Out] ref UInt32 pAntennaGain)
        {
            return CAPIAccess.GetPhysicalAntennaProperties(readerHandle, antennaID, ref pbEnable, ref pAntennaGain);
        }

        /// <summary>
        /// Does not call CAPIAccess. powerState is always set to ON and success is always returned,
        /// whatever handle is passed, including IntPtr.Zero. SetRadioPowerState further down does
        /// forward, so a state set there is not read back here.
        /// </summary>
        internal override RFIDResults GetRadioPowerState([In] IntPtr m_hReaderHandle, ref RADIO_POWER_STATE powerState)
        {
            powerState = RADIO_POWER_STATE.ON;
            return RFIDResults.RFID_API_SUCCESS;
        }

        internal override RFIDResults GetSledBatteryStatus([In] IntPtr m_hReaderHandle, ref SLED_BATTERY_STATUS SledBatteryStatus)
        {
            // The m_hReaderHandle parameter is still just the caller's IntPtr, passed through
            // unchanged.
            return CAPIAccess.GetSledBatteryStatus(m_hReaderHandle, ref SledBatteryStatus);
        }

        /// <summary>
        /// readerCaps is not ref, so capabilities reach the caller only through changes made inside
        /// the object passed in.
        /// </summary>
        internal override RFIDResults GetReaderCaps([In] IntPtr readerHandle, ReaderCapabilities readerCaps)
        {
            return CAPIAccess.GetReaderCaps(readerHandle, readerCaps);
        }

        /// <summary>
        /// antennaID and the handle go in by value, and the statistics come back through ref.
        /// </summary>
        internal override RFIDResults GetReaderStats([In] IntPtr readerHandle, [In] UInt16 antennaID, ref ReaderStatistics readerStats)
        {
            return CAPIAccess.GetReaderStats(readerHandle, antennaID, ref readerStats);
        }

        internal override RFIDResults GetReadPointStatus([In] IntPtr readerHandleManagementHandle, [In] UInt16 antennaID, ref READPOINT_STATUS readpointStatus)
        {
            // readpointStatus is ref, the read side of EnableReadPoint.
            return CAPIAccess.GetReadPointStatus(readerHandleManagementHandle, antennaID, ref readpointStatus);
        }

        /// <summary>
        /// numberOfTags is a signed Int32 passed unchanged. The array reference CAPIAccess returns
        /// is handed back directly, with no null check here.
        /// </summary>
        internal override TagData[] GetReadTags([In] IntPtr readerHandle, Int32 numberOfTags, [In] Boolean isUTCClockSupported)
        {
            return CAPIAccess.GetReadTags(readerHandle, numberOfTags, isUTCClockSupported);
        }

        internal override RFSurveyData[] GetRFSurveyData([In] IntPtr readerHandle, Int32 dataCount, [In] Boolean isUTCClockSupported)
        {
            // Same shape as GetReadTags but returns RF survey records. dataCount is a signed
            // count.
            return CAPIAccess.GetRFSurveyData(readerHandle, dataCount, isUTCClockSupported);
        }

        internal override RFSurveyData GetRFSurvey([In] IntPtr readerHandle, [In] Boolean isUTCClockSupported)
        {
            // Single-record variant of GetRFSurveyData, with the same UTC flag passed through.
            return CAPIAccess.GetRFSurvey(readerHandle, isUTCClockSupported);
        }

        internal override RFIDResults PurgeTags([In] IntPtr readerHandle, IntPtr rsvd)
        {
            // rsvd is forwarded as given here, unlike Connect, which replaces it with IntPtr.Zero.
            return CAPIAccess.PurgeTags(readerHandle, rsvd);
        }

        /// <summary>
        /// function to get rf mode of specified antenna
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="antennaID">antennaID</param>
        /// <param name="pRFMode">rf mode info</param>
        /// <returns>result</returns>
        internal override RFIDResults GetRFMode([In] IntPtr readerHandle, [In] UInt16 antennaID, [In, Out] ref Antennas.RFMode pRFMode)
        {
            // pRFMode comes back through ref. SetRFMode further down takes the same type by value.
            return CAPIAccess.GetRFMode(readerHandle, antennaID, ref pRFMode);
        }

        /// <summary>	
        /// function to get Singulation control of specified antenna	
        /// </summary>	
        /// <param name="readerHandle">connection handle</param>	
        /// <param name="antennaID">antennaID</param>	
        /// <param name="pSingulationControl">Singulation control info</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetSingulationControl([In] IntPtr readerHandle, [In] UInt16 antennaID, [In, Out] ref Antennas.SingulationControl pSingulationControl)
        {
            // Uses the same ref pattern as GetRFMode. SetSingulationControl is the by-value
            // counterpart.
            return CAPIAccess.GetSingulationControl(readerHandle, antennaID, ref pSingulationControl);
        }

        /// <summary>	
        /// function to get system information	
        /// </summary>	
        /// <returns>result</returns>	
        internal override RFIDResults GetSystemInfo([In] IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
        {
            // systemInfo is ref and is filled by CAPIAccess for the management handle.
            return CAPIAccess.GetSystemInfo(readerHandleManagementHandle, ref systemInfo);
        }

        /// <summary>	
        /// function to get health status of specified service	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="serviceID">serrvice id</param>	
        /// <param name="healthStatus">health status</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetHealthStatus([In] IntPtr readerHandleManagementHandle, [In] SERVICE_ID serviceID, [In, Out] ref HEALTH_STATUS healthStatus, [In] IntPtr rsvd)
        {
            // serviceID goes by value, healthStatus returns by ref, and rsvd is forwarded
            // unchanged.
            return CAPIAccess.GetHealthStatus(readerHandleManagementHandle, serviceID, ref healthStatus, rsvd);
        }

        /// <summary>	
        /// function to get update status	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="updateStatus">update status</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetUpdateStatus([In] IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
        {
            // updateStatus is ref, so the status struct CAPIAccess writes reaches the caller.
            return CAPIAccess.GetUpdateStatus(readerHandleManagementHandle, ref updateStatus);
        }

        /// <summary>	
        /// function to get local time from reader.	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="dateTime">datetime</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetLocalTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref DateTime dateTime)
        {
            // DateTime is a value type, so only the ref lets the reader's time reach the caller.
            return CAPIAccess.GetLocalTime(readerHandleManagementHandle, ref dateTime);
        }

        /// <summary>
        /// function to set local time of the reader.
        /// </summary>
        /// <param name="readerHandleManagementHandle">connection handle</param>
        /// <param name="dateTime">datetime</param>
        /// <returns>result</returns>
        internal override RFIDResults SetLocalTime([In] IntPtr readerHandleManagementHandle, [In] ref DateTime dateTime)
        {
            // The time is passed by ref even though it is marked [In], so CAPIAccess is able to
            // change the caller's value as well.
            return CAPIAccess.SetLocalTime(readerHandleManagementHandle, ref dateTime);
        }

        /// <summary>	
        /// function to get time zone list and active time zone's index	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="timeZoneList">time zone list</param>	
        /// <param name="activeTimeZoneIndex">active time zone's index</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetTimeZoneList([In] IntPtr readerHandleManagementHandle, ref String[] timeZoneList,
                                                  ref Int32 activeTimeZoneIndex)
        {
            // Uses the same list-plus-index pattern as GetProfileList. The index comes back as
            // Int32, but SetTimeZone takes UInt16, so a caller passing it back must convert, and a
            // negative value cannot be passed as it is.
            return CAPIAccess.GetTimeZoneList(readerHandleManagementHandle, ref timeZoneList, ref activeTimeZoneIndex);
        }

        /// <summary>	
        /// function to set time zone	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="timeZoneIndex">active time zone's index</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetTimeZone([In] IntPtr readerHandleManagementHandle, [In] UInt16 timeZoneIndex)
        {
            // The index is unsigned 16-bit. No range check against the list from GetTimeZoneList
            // is made here.
            return CAPIAccess.SetTimeZone(readerHandleManagementHandle, timeZoneIndex);
        }

        /// <summary>	
        /// function to get USB operation mode	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pUSBOperationInfo">pointer to USB operation mode information</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
        {
            // Both the get and the set for USB mode take the USBOperationMode struct by ref.
            return CAPIAccess.GetUSBOperationMode(readerHandleManagementHandle, ref pUSBOperationInfo);
        }

        /// <summary>	
        /// function to get power negotiation feature state	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pPowerNegInfo">pointer to information of the power negotiation state</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In, Out] ref Boolean pPowerNegInfo)
        {
            // Returns the feature state as a Boolean by ref. GetPowerNegotiationStatus below
            // returns a POWER_NEGOTIATION_STATUS instead.
            return CAPIAccess.GetPowerNegotiationState(readerHandleManagementHandle, ref pPowerNegInfo);
        }

        /// <summary>	
        /// function to get power negotiation feature with status	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pPowerNegotiationInfo">power negotiation info</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetPowerNegotiationStatus([In] IntPtr readerHandleManagementHandle, [In, Out] ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
        {
            return CAPIAccess.GetPowerNegotiationStatus(readerHandleManagementHandle, ref pPowerNegotiationInfo);
        }

        /// <summary>	
        /// function to set power negotiation feature state	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pPowerNegInfo">enable, disable</param>	
        ///  <returns>result</returns>	
        internal override RFIDResults SetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In] Boolean pPowerNegInfo)
        {
            // This setter takes the Boolean by value.
            return CAPIAccess.SetPowerNegotiationState(readerHandleManagementHandle, pPowerNegInfo);
        }

        /// <summary>	
        /// function to set USB operation mode	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pUSBOperationInfo">USB operation mode information</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
        {
            // Unlike most setters in this class, this one takes its struct by ref, so CAPIAccess
            // can also write back into the caller's struct.
            return CAPIAccess.SetUSBOperationMode(readerHandleManagementHandle, ref pUSBOperationInfo);
        }

        /// <summary>	
        /// function to get GPI debounce time	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="pDebounceTime">debounce time value</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref UInt32 pDebounceTime, [In] IntPtr rsvd)
        {
            // The debounce time is unsigned and comes back by ref. rsvd passes through unchanged.
            return CAPIAccess.GetGPIDebounceTime(readerHandleManagementHandle, ref pDebounceTime, rsvd);
        }

        /// <summary>	
        /// function to set GPI debounce time	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="debounceTime">debounce time value</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In] UInt32 debounceTime, [In] IntPtr rsvd)
        {
            // The value goes by value, with rsvd forwarded as given.
            return CAPIAccess.SetGPIDebounceTime(readerHandleManagementHandle, debounceTime, rsvd);
        }

        /// <summary>	
        /// function to set user LED	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="ledInfo">LedInfo</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetUserLED([In] IntPtr readerHandleManagementHandle, [In] ref LedInfo ledInfo)
        {
            // ledInfo is passed by ref, so any value CAPIAccess writes into it is visible to the
            // caller.
            return CAPIAccess.SetUserLED(readerHandleManagementHandle, ref ledInfo);
        }

        /// <summary>	
        /// function to get reader information	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="readerInfo">ReaderInfo</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetReaderInfo([In] IntPtr readerHandleManagementHandle, [In, Out] ref ReaderInfo readerInfo)
        {
            // readerInfo comes back by ref. SetReaderInfo also takes it by ref, so the same
            // variable can be passed to both calls.
            return CAPIAccess.GetReaderInfo(readerHandleManagementHandle, ref readerInfo);
        }

        /// <summary>	
        /// function to set reader information	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="readerInfo">ReaderInfo</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetReaderInfo([In] IntPtr readerHandleManagementHandle, [In] ref ReaderInfo readerInfo)
        {
            // Uses ref for an input marked [In], as SetLocalTime does.
            return CAPIAccess.SetReaderInfo(readerHandleManagementHandle, ref readerInfo);
        }

        /// <summary>	
        /// function to change password	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="changePassword">user info</param>	
        /// <returns>result</returns>	
        internal override RFIDResults ChangePassword([In] IntPtr readerHandleManagementHandle, [In] ref UserInfo changePassword)
        {
            // The UserInfo struct goes by ref. Nothing here inspects or clears its contents after
            // the call.
            return CAPIAccess.ChangePassword(readerHandleManagementHandle, ref changePassword);
        }

        /// <summary>	
        /// function to get LLRP connection configuration	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="LLRPConnectionConfig">LLRP connection info</param>	
        /// <returns>result</returns>	
        internal override RFIDResults GetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In, Out] ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            // Get and set share the LLRPConnectionConfig type, and both pass it by ref.
            return CAPIAccess.GetLLRPConnectionConfig(readerHandleManagementHandle, ref LLRPConnectionConfig);
        }

        /// <summary>	
        /// function to set LLRP connection configuration	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <param name="LLRPConnectionConfig">LLRP connection info</param>	
        /// <returns>result</returns>	
        internal override RFIDResults SetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In] ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            // Same ref struct as GetLLRPConnectionConfig, passed back unchanged in shape.
            return CAPIAccess.SetLLRPConnectionConfig(readerHandleManagementHandle, ref LLRPConnectionConfig);
        }

        /// <summary>	
        /// function to initiate LLRP connection from reader to connect to client	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <returns>result</returns>	
        internal override RFIDResults InitiateLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle, [In] IntPtr rsvd)
        {
            // rsvd is forwarded unchanged, and the management handle goes by value.
            return CAPIAccess.InitiateLLRPConnectionFromReader(readerHandleManagementHandle, rsvd);
        }

        /// <summary>	
        /// function to disconnect LLRP connection from reader	
        /// </summary>	
        /// <param name="readerHandleManagementHandle">connection handle</param>	
        /// <returns>result</returns>	
        internal override RFIDResults DisconnectLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle)
        {
            // Takes only the management handle.
            return CAPIAccess.DisconnectLLRPConnectionFromReader(readerHandleManagementHandle);
        }

        /// <summary>
        /// Counterpart to DeinitializeAccessSequence. AddOperationToAccessSequence,
        /// DeleteOperationFromAccessSequence and StopAccessSequence take the same reader handle.
        /// </summary>
        internal override RFIDResults InitializeAccessSequence([In] System.IntPtr readerHandle)
        {
            return CAPIAccess.InitializeAccessSequence(readerHandle);
        }

        internal override RFIDResults Login([In, Out] ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, [In] IntPtr rsvd)
        {
            // Fills readerHandleManagementHandle through ref; the profile, region, time and app
            // methods here name their first parameter the same way. loginInfo and readerType go by
            // value, and rsvd passes through.
            return CAPIAccess.Login(ref readerHandleManagementHandle, loginInfo, readerType, rsvd);
        }

        internal override RFIDResults Logout([In] IntPtr readerHandleManagementHandle)
        {
            // Takes the management handle by value, so the caller's variable is not cleared by
            // logging out.
            return CAPIAccess.Logout(readerHandleManagementHandle);
        }

        /// <summary>
        /// function to perform inventory
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="postFilter">filtering options</param>
        /// <param name="antennaInfo">information of antenna to use</param>
        /// <param name="triggerInfo">start/stop trigger info</param>
        /// <returns>result</returns>
        internal override RFIDResults PerformInventory([In] IntPtr readerHandle,
                                                     [In] PostFilter postFilter,
                                                     [In] rfid.api.AntennaInfo antennaInfo,
                                                     [In] TriggerInfo triggerInfo,
                                                     [In] IntPtr rsvd)
        {
            // All inputs pass through by value, and rsvd is forwarded unchanged. Stopping is a
            // separate StopInventory call.
            return CAPIAccess.PerformInventory(readerHandle, postFilter, antennaInfo, triggerInfo, rsvd);
        }

        /// <summary>
        /// function to perform RF survey
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="antennaID">information of antenna to use</param>
        /// <param name="lpRfSurveyStopTriggerInfo">stop trigger info</param>
        /// <returns>result</returns>
        internal override RFIDResults PerformRFSurvey([In] IntPtr readerHandle, [In] UInt16 antennaID, 
            [In] TriggerInfo lpRfSurveyStopTriggerInfo, [In] UInt32 startFrequency, [In] UInt32 endFrequency, [In] IntPtr rsvd)
        {
            // startFrequency and endFrequency are unsigned and no ordering check between them is
            // made here. rsvd is forwarded as given.
            return CAPIAccess.PerformRFSurvey(readerHandle, antennaID, lpRfSurveyStopTriggerInfo, startFrequency, endFrequency, rsvd);
        }

        internal override RFIDResults PerformTagLocationing([In] IntPtr readerHandle, string tagID, [In] AntennaInfo antennaInfo)
        {
            // tagID is a string passed as is. StopTagLocationing is the separate stop call.
            return CAPIAccess.PerformTagLocationing(readerHandle,tagID,antennaInfo);
        }

        internal override RFIDResults PerformNXPEASScan([In] IntPtr readerHandle, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
        { 
            // Started here and ended by StopNXPEASScan. rsvd passes through.
            return CAPIAccess.PerformNXPEASScan(readerHandle, antennaInfo, triggerInfo, rsvd);
        }

        /// <summary>
        /// function to stop tag locatoning
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <returns>result</returns>
        internal override RFIDResults StopTagLocationing([In] IntPtr readerHandle)
        {
            // Takes only the reader handle.
            return CAPIAccess.StopTagLocationing(readerHandle);
        }

        /// <summary>
        /// function to stop NXP EAS scan
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <returns>result</returns>
        internal override RFIDResults StopNXPEASScan([In] IntPtr readerHandle)
        {
            // Takes only the reader handle, matching PerformNXPEASScan's first argument.
            return CAPIAccess.StopNXPEASScan(readerHandle);
        }
       
        /// <summary>
        /// function to register event notification
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="eventInfo">event type</param>
        /// <returns>result</returns>
        internal override RFIDResults RegisterEventNotification([In] IntPtr readerHandle, Events.EventInfo eventInfo)
        {
            // DeregisterEventNotification takes the same EventInfo type to undo this registration.
            return CAPIAccess.RegisterEventNotification(readerHandle, eventInfo);
        }

        /// <summary>
        /// function to set event notification parameter
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="eventType">event type</param>
        /// <param name="debugMask">mask</param>
        /// <param name="offSet">offset</param>
        /// <returns>result</returns>
        internal override RFIDResults SetEventNotificationParams([In] IntPtr readerHandle, RFID_EVENT_TYPE eventType, 
            String debugMask, UInt16 offSet)
        {
            // debugMask is a string and offSet an unsigned 16-bit value, and both pass through
            // unchanged. eventType goes by value.
            return CAPIAccess.SetEventNotificationParams(readerHandle, eventType, debugMask, offSet);
        }

        internal override RFIDResults ResetConfigToFactoryDefaults([In] IntPtr readerHandle)
        {
            // Takes only the reader handle and returns the CAPIAccess result code unchanged.
            return CAPIAccess.ResetConfigToFactoryDefaults(readerHandle);
        }
		internal override RFIDResults SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr rsvd)
        {
            // rsvd is forwarded as given. The save status is read separately through
            // GetSaveLlrpConfigStatus, which reports it as a byte.
            return CAPIAccess.SaveLlrpConfig(readerHandle, rsvd);
        }

		/// <summary>
        /// function to get save status of reader's configuration
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="pSaveStatus">save status</param>
        /// <returns>result</returns>
        
        internal override RFIDResults GetSaveLlrpConfigStatus([In] IntPtr readerHandle, [In, Out] ref byte pSaveStatus)
        {
            // The status byte comes back by ref.
            return CAPIAccess.GetSaveLlrpConfigStatus(readerHandle, ref pSaveStatus);
        }

        internal override RFIDResults Restart([In] IntPtr readerHandleManagementHandle)
        {
            // Takes the management handle, not the reader handle.
            return CAPIAccess.Restart(readerHandleManagementHandle);
        }

        internal override RFIDResults GetTagStorageSettings([In] System.IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
        {
            // The getter works by ref. SetTagStorageSettings takes the same type by value.
            return CAPIAccess.GetTagStorageSettings(readerHandle, ref tagStorageSettings);
        }

        /// <summary>
        /// function to set tag storage settings
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="tagStorageSettings">tag storage settings</param>
        /// <returns>result</returns>
        internal override RFIDResults SetTagStorageSettings([In] System.IntPtr readerHandle, TagStorageSettings tagStorageSettings)
        {
            return CAPIAccess.SetTagStorageSettings(readerHandle, tagStorageSettings);
        }

        internal override RFIDResults SetAntennaConfig([In] System.IntPtr readerHandle, [In] UInt16 antennaID, [In] Antennas.Config antennaConfig)
        {
            // antennaConfig goes by value here but by ref in GetAntennaConfig.
            return CAPIAccess.SetAntennaConfig(readerHandle, antennaID, antennaConfig);
        }

        internal override RFIDResults SetAntennaRfConfig([In] System.IntPtr readerHandle, [In] UInt16 antennaID, 
                                                    [In] Antennas.AntennaRfConfig antennaRfConfig)
        {
            // The RF config goes in by value, and GetAntennaRfConfig below reads the same type.
            return CAPIAccess.SetAntennaRfConfig(readerHandle, antennaID, antennaRfConfig);
        }

        internal override RFIDResults GetAntennaRfConfig([In] System.IntPtr readerHandle, [In] UInt16 antennaID,[Out] Antennas.AntennaRfConfig antennaRfConfig)
        {
            // Without ref, the [Out] attribute does not let CAPIAccess assign a new value to the
            // caller's variable. Only changes made inside the passed antennaRfConfig object reach
            // the caller.
            return CAPIAccess.GetAntennaRfConfig(readerHandle, antennaID, antennaRfConfig);
        }

        internal override RFIDResults SetAntennaMode([In] IntPtr readerHandleManagementHandle, [In] ANTENNA_MODE antennaMode)
        {
            // The mode goes by value. GetAntennaMode reads it back through ref.
            return CAPIAccess.SetAntennaMode(readerHandleManagementHandle, antennaMode);
        }
        
        /// <summary>
        /// function to set GPO port state
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="portNumber">port number</param>
        /// <param name="gpoState">port state</param>
        /// <returns>result</returns>
        internal override RFIDResults SetGPOState([In] IntPtr readerHandle, [In] UInt32 portNumber, [In] Byte gpoState)
        {
            // gpoState is a Byte, the same type GetGPOState returns.
            return CAPIAccess.SetGPOState(readerHandle, portNumber, gpoState);
        }

        internal override RFIDResults SetDutyCycle([In] IntPtr m_hReaderHandle, ushort dutyCycleIndex)
        {
            // dutyCycleIndex is an unsigned 16-bit index. GetDutyCycle returns the same type by
            // ref.
            return CAPIAccess.SetDutyCycle(m_hReaderHandle, dutyCycleIndex);
        }

        internal override RFIDResults GetDutyCycle([In] IntPtr m_hReaderHandle, ref ushort dutyCycleIndex)
        {
            return CAPIAccess.GetDutyCycle(m_hReaderHandle, ref dutyCycleIndex);
        }

        internal override RFIDResults SetRadioPowerState([In] IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
        {
            // Forwards to CAPIAccess. GetRadioPowerState above does not read this back; it always
            // reports ON.
            return CAPIAccess.SetRadioPowerState(m_hReaderHandle, powerState);
        }

        /// <summary>
        /// function to set rf mode of specified antenna
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="antennaID">antennaID</param>
        /// <param name="pRFMode">rf mode info</param>
        /// <returns>result</returns>
        internal override RFIDResults SetRFMode([In] IntPtr readerHandle, [In] UInt16 antennaID, [In] Antennas.RFMode pRFMode)
        {
            // pRFMode goes by value despite its p prefix, so CAPIAccess cannot change the caller's
            // variable.
            return CAPIAccess.SetRFMode(readerHandle, antennaID, pRFMode);
        }

        /// <summary>
        /// function to set Singulation control of specified antenna
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="antennaID">antennaID</param>
        /// <param name="pSingulationControl">Singulation control info</param>
        /// <returns>result</returns>
        internal override RFIDResults SetSingulationControl([In] IntPtr readerHandle, [In] UInt16 antennaID,
                                                             [In] Antennas.SingulationControl pSingulationControl)
        {
            // The control struct goes by value, and GetSingulationControl reads it back through
            // ref.
            return CAPIAccess.SetSingulationControl(readerHandle, antennaID, pSingulationControl);
        }

        /// <summary>
        /// function to set trace level of reader
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <param name="traceLevel">trace level</param>
        /// <returns>result</returns>
        internal override RFIDResults SetTraceLevel([In] IntPtr readerHandle, [In] UInt32 traceLevel)
        {
            // traceLevel passes through as an unsigned 32-bit value.
            return CAPIAccess.SetTraceLevel(readerHandle, traceLevel);
        }

        /// <summary>
        /// function to stop accessing tags
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <returns>result</returns>
        internal override RFIDResults StopAccessSequence([In] IntPtr readerHandle)
        {
            // Takes only the reader handle, the same one used with InitializeAccessSequence.
            return CAPIAccess.StopAccessSequence(readerHandle);
        }

        /// <summary>
        /// function to stop inventory
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <returns>result</returns>
        internal override RFIDResults StopInventory([In] IntPtr readerHandle)
        {
            // Takes only the reader handle used with PerformInventory or PerformZoneInventory.
            return CAPIAccess.StopInventory(readerHandle);
        }

        /// <summary>
        /// function to stop performing RF survey
        /// </summary>
        /// <param name="readerHandle">connection handle</param>
        /// <returns>result</returns>
        internal override RFIDResults StopRFSurvey([In] IntPtr readerHandle)
        {
            // Takes only the reader handle used with PerformRFSurvey.
            return CAPIAccess.StopRFSurvey(readerHandle);
        }

        internal override RFIDResults AddZone([In] IntPtr readerHandle, [In] UInt16 zoneId,
                                               [In] Zones.ZoneConfig zoneConfig)
        {
            // zoneId is an unsigned 16-bit key, and DeleteZone takes the same id type.
            return CAPIAccess.AddZone(readerHandle, zoneId, zoneConfig);
        }

        internal override RFIDResults DeleteZone([In] IntPtr readerHandle, [In] UInt16 zoneId)
        {
            // Deletes by zoneId alone. No check is made here that AddZone used that id.
            return CAPIAccess.DeleteZone(readerHandle, zoneId);
        }

        internal override RFIDResults PerformZoneInventory([In] IntPtr readerHandle, [In] PostFilter postFilter,
                                                             [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo,
                                                             [In] ZoneSequence zoneSequence, [In] IntPtr rsvd)
        {
            // Matches PerformInventory but adds a ZoneSequence argument. rsvd is forwarded
            // unchanged.
            return CAPIAccess.PerformZoneInventory(readerHandle, postFilter, antennaInfo, triggerInfo, zoneSequence, rsvd);
        }

        internal override RFIDResults UpdateRadioFirmware([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
        {
            // The file name is a plain string passed unchanged, with no existence check here.
            return CAPIAccess.UpdateRadioFirmware(readerHandleManagementHandle, pFileName);
        }

        internal override RFIDResults UpdateRadioConfig([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
        {
            // Same shape as UpdateRadioFirmware: the management handle plus a file name string.
            return CAPIAccess.UpdateRadioConfig(readerHandleManagementHandle, pFileName);
        }

        internal override RFIDResults UpdateSoftware([In] IntPtr readerHandleManagementHandle, [In] SoftwareUpdateInfo softwareUpdateInfo)
        {
            // softwareUpdateInfo goes by value.
            return CAPIAccess.UpdateSoftware(readerHandleManagementHandle, softwareUpdateInfo);
        }

        internal override RFIDResults ExportProfileToReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath, [In] bool activation)
        {
            // Takes the same name and path pair as ImportProfileFromReader, plus the activation
            // flag. The split over several lines is layout only.
            return CAPIAccess.ExportProfileToReader(readerHandleManagementHandle, 
                                                     pProfileName, 
                                                     pProfilePath, 
                                                     activation);
        }

        internal override RFIDResults GetSupportedRegionList([In] IntPtr readerHandleManagementHandle, ref string[] regionNameList)
        {
            // regionNameList is ref, so CAPIAccess supplies the array.
            return CAPIAccess.GetSupportedRegionList(readerHandleManagementHandle, ref regionNameList);
        }

        internal override RFIDResults GetRegionStandardList([In] IntPtr readerManagementHandle, 
                                                             [In] string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
        {
            // regionName goes by value and standardInfoList comes back by ref as a new or filled
            // array.
            return CAPIAccess.GetRegionStandardList(readerManagementHandle, regionName, ref standardInfoList);
        }

        internal override RFIDResults SetActiveRegion([In] IntPtr readerManagementHandle, 
                                                       [In] string regionName, [In] string CommunicationStandardName)
        {
            // Takes both the region and the standard as strings. No check is made here that they
            // came from GetSupportedRegionList or GetRegionStandardList.
            return CAPIAccess.SetActiveRegion(readerManagementHandle, regionName, CommunicationStandardName);
        }

        internal override RFIDResults GetActiveRegion([In] IntPtr readerManagementHandle, ref ReaderRegion.ActiveRegionInfo activeRegionInfo)
        {
            // activeRegionInfo is returned through ref.
            return CAPIAccess.GetActiveRegion(readerManagementHandle, ref activeRegionInfo);
        }

        internal override RFIDResults GetActiveRegionStandardInfo([In] IntPtr readerManagementHandle, ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
        {
            // Returns a single CommunicationStandardInfo by ref, while GetRegionStandardList
            // returns an array of them.
            return CAPIAccess.GetActiveRegionStandardInfo(readerManagementHandle, ref communicationStandardInfo);
        }

        internal override RFIDResults SetFrequencySetting([In] IntPtr readerManagementHandle, [In] Byte enableFrequencyHopping, [In] Int32[] channelIndexList)
        {
            // enableFrequencyHopping is a Byte, not a bool, and channelIndexList is an Int32 array
            // passed as is. A null or empty list reaches CAPIAccess unchanged.
            return CAPIAccess.SetFrequencySetting(readerManagementHandle, enableFrequencyHopping, channelIndexList);
        }

        internal override RFIDResults PerformNXPBrandCheck([In] IntPtr readerHandle, [In] PostFilter postFilter,
                                                     [In] rfid.api.AntennaInfo antennaInfo,
                                                     [In] TriggerInfo triggerInfo, [In] UInt16 brandID)
        {
            // brandID is unsigned 16-bit. The other arguments match PerformInventory except rsvd,
            // which this call does not take.
            return CAPIAccess.PerformNXPBrandCheck(readerHandle, postFilter, antennaInfo, triggerInfo, brandID);
        }

        internal override RFIDResults StopNXPBrandCheck([In] IntPtr readerHandle)
        {
            // Forwards to CAPIAccess.RFID_NXPStopBrandCheck, whose name differs from this
            // override's. A search for StopNXPBrandCheck in CAPIAccess will not find the target.
            return CAPIAccess.RFID_NXPStopBrandCheck(readerHandle);
        }

        internal override int rfidUtils_SetEvent(IntPtr m_hCancelAndReWaitEvent)
        {
           // The rfidUtils_ members forward event and handle calls with raw IntPtr handles. Their
           // int, bool and uint results come back unchanged.
           return CAPIAccess.rfidUtils_SetEvent(m_hCancelAndReWaitEvent);
        }

        internal override IntPtr rfidUtils_CreateEvent(IntPtr passZero, Int32 manualReset, Int32 initState, string name)
        {
            // passZero, manualReset, initState and name all pass through. The only closing call
            // for such handles in this class is rfidUtils_CloseHandle.
            return CAPIAccess.rfidUtils_CreateEvent(passZero, manualReset, initState, name);
        }

        internal override bool rfidUtils_CloseHandle(IntPtr hObject)
        {
            // Returns the bool from CAPIAccess unchanged. The IntPtr is passed by value, so the
            // caller's variable still holds the closed handle.
            return CAPIAccess.rfidUtils_CloseHandle(hObject);
        }

        internal override UInt32 rfidUtils_WaitForSingleObject(IntPtr lpHandle, UInt32 dwMilliseconds)
        {
            // dwMilliseconds is unsigned, and the UInt32 result is returned without
            // interpretation.
            return CAPIAccess.rfidUtils_WaitForSingleObject(lpHandle, dwMilliseconds);
        }

        internal override int rfidUtils_ResetEvent(IntPtr hEvent)
        {
            // Returns the int from CAPIAccess unchanged, as rfidUtils_SetEvent does.
            return CAPIAccess.rfidUtils_ResetEvent(hEvent);
        }

        public override System.Collections.Generic.List<string> GetChannelsStatus()
        {  
            // Returns null rather than an empty list, so callers must check for null before
            // enumerating.
            return null;
        }
        

        internal override uint rfidUtils_WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds)
        {
            // Nothing here ties nCount to lpHandles.Length; both go through as given, along with
            // fWaitAll and the timeout.
            return CAPIAccess.rfidUtils_WaitForMultipleObjects(nCount, lpHandles, fWaitAll, dwMilliseconds);
        }

        internal override bool IsAnyEventExists()
        {
            // Throws a plain Exception whose message is the text of the unsupported code. Callers
            // get an exception here rather than RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED.
            throw new Exception("RFID_READER_FUNCTION_UNSUPPORTED");
        }

        internal override NGE_EVENT_TYPE GetNGEEvents()
        {
            // Always returns NO_EVENT_SET without calling anything, so a loop polling this value
            // sees no events.
            return NGE_EVENT_TYPE.NO_EVENT_SET;
        }

        internal override RFIDResults RFID_GetEventData(NGE_EVENT_TYPE eventType, object EventData)
        {
            // Returns a fixed unsupported result and never touches EventData. GetEventData above
            // is the forwarding route.
            return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }

        internal override RFIDResults RFID_GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] UInt16 antennaID, [In, Out] ref bool pbEnable, [In, Out] ref UInt32 pAntennaGain)
        {
            // Same signature as GetPhysicalAntennaProperties, but targets
            // CAPIAccess.RFID_GetPhysicalAntennaProperties.
            return CAPIAccess.RFID_GetPhysicalAntennaProperties(readerHandle, antennaID, ref pbEnable, ref pAntennaGain);
        }
        /// <summary>
        /// temperatureStatus comes back through ref, and the handle goes by value.
        /// </summary>
        internal override RFIDResults GetTemperatureStatus([In] IntPtr readerHandle,ref TemperatureStatus temperatureStatus)
        {
             return CAPIAccess.GetTemperatureStatus(readerHandle, ref temperatureStatus);
        }
    }
}
