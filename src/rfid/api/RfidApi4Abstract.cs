/*
 * An abstract base class that gives a default body to every reader operation the RFID layer can
 * call, so a concrete backend overrides only what it supports and inherits a harmless default for
 * the rest. Most defaults return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED. Handle allocators
 * return 0, tag and survey read-outs return null, the event and wait helpers return fixed numbers,
 * and a few members throw. The base holds no fields: each method works only on the handle and
 * arguments the caller passes, and none of the defaults read their arguments or write their ref
 * parameters. The three abstract properties are the only members a subclass must supply.
 */
using System;
using System.Collections.Generic;

namespace rfid.api
{
	/// <summary>
	/// Because the class is abstract, callers reach these defaults only through a subclass. Each
	/// virtual here can be overridden on its own, so one backend may support inventory but not
	/// licensing, for example. Callers therefore have to check the returned RFIDResults and must
	/// not assume a call took effect.
	/// </summary>
	public abstract class RfidApi4Abstract
	{
		/// <summary>
		/// The default leaves the operation struct exactly as passed, so any index or field an
		/// override would write back stays at the caller's value.
		/// </summary>
		internal virtual RFIDResults AddOperationToAccessSequence(nint readerHandle, ref TagAccess.Sequence.Operation operation)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The pre-filter is passed by ref here but by value to DeletePreFilter, so an override can
		/// write into the filter when adding it. The default writes nothing.
		/// </summary>
		internal virtual RFIDResults AddPreFilter(nint readerHandle, ref PreFilters.PreFilter preFilter)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Returns a zero handle, the same value as IntPtr.Zero, instead of allocating a tag
		/// buffer. If a caller passes that 0 on to DeallocateTag, the default there only returns
		/// the unsupported code.
		/// </summary>
		internal virtual nint AllocateTag(nint readerHandle)
		{
			return 0;
		}

		/// <summary>
		/// Same pattern as AllocateTag: 0 means no survey buffer was made, and DeallocateRFSurvey
		/// is its counterpart.
		/// </summary>
		internal virtual nint AllocateRFSurvey(nint readerHandle)
		{
			return 0;
		}

		/// <summary>
		/// Neither tagData (by ref) nor the lpTagData buffer is touched, so after this default the
		/// caller's TagData still holds whatever it held before the call.
		/// </summary>
		internal virtual RFIDResults C1G2AccessOperation(nint readerHandle, string tagID, ref RfidNativeMethods.AccessOperationParams accessOperationParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData, nint lpTagData, bool isUTCClockSupported, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The write is selected by writeFieldCode and the parameters struct is passed by ref. The
		/// default ignores both and reports unsupported.
		/// </summary>
		internal virtual RFIDResults C1G2SpecificFieldWriteAccessOperation(nint readerHandle, string tagID, ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams, WRITE_FIELD_CODE writeFieldCode, AntennaInfo antennaInfo, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ClearReaderStats(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// pReaderHandle is not written by the default, so a caller that ignores the result would
		/// go on with its old handle value, often 0. Check the result before using the handle.
		/// </summary>
		internal virtual RFIDResults Connect(ref nint pReaderHandle, string pHostName, uint port, uint timeOut, nint rsvd, ref SecureConnectionInfo SecConnInfoObj)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Takes over a connection the reader opened on readerSocket. Like Connect, pReaderHandle is
		/// only written on success by overrides.
		/// </summary>
		internal virtual RFIDResults AcceptConnection(ref nint pReaderHandle, System.Net.Sockets.Socket readerSocket, uint timeOut, nint rsvd, ref SecureConnectionInfo SecConnInfoObj)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Takes the existing handle by value, unlike Connect, so a reconnect cannot hand back a
		/// new handle through this signature.
		/// </summary>
		internal virtual RFIDResults Reconnect(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Goes with AllocateTag, so lpTagData receives the tag buffer handle that AllocateTag
		/// returned.
		/// </summary>
		internal virtual RFIDResults DeallocateTag(nint readerHandle, nint lpTagData)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Counterpart of AllocateRFSurvey for the survey buffer.
		/// </summary>
		internal virtual RFIDResults DeallocateRFSurvey(nint readerHandle, nint lpRFSurveyData)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Pairs with InitializeAccessSequence. Operations are added and removed between the two
		/// calls through AddOperationToAccessSequence and DeleteOperationFromAccessSequence.
		/// </summary>
		internal virtual RFIDResults DeinitializeAccessSequence(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Takes an array for the set but a single ref struct for the get below, so reading back
		/// covers one entry per call.
		/// </summary>
		internal virtual RFIDResults SetCableLossCompensation(nint readerHandleManagementHandle, CableLossCompensation[] cableLossInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetCableLossCompensation(nint readerHandleManagementHandle, ref CableLossCompensation cableLossCompensationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// opCodeIndex is an unsigned position in the access sequence. The default does not check
		/// it against the number of operations added.
		/// </summary>
		internal virtual RFIDResults DeleteOperationFromAccessSequence(nint readerHandle, uint opCodeIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DeletePreFilter(nint readerHandle, PreFilters.PreFilter preFilter)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DeregisterEventNotification(nint readerHandle, Events.EventHandle eventInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Throws a plain Exception, whose message is the unsupported result's name, instead of
		/// returning false. A caller that polls for events on a backend that does not override this
		/// must catch it.
		/// </summary>
		internal virtual bool IsAnyEventExists()
		{
			throw new Exception("RFID_READER_FUNCTION_UNSUPPORTED");
		}

		/// <summary>
		/// Abstract with both get and set, so every subclass must supply its own storage for the
		/// connection state. The base never reads it.
		/// </summary>
		internal abstract RfidConnectionState RfidConnectionState { get; set; }

		internal virtual RFIDResults Disconnect(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ImportProfileFromReader(nint readerHandleManagementHandle, string pProfileName, string pProfilePath)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// profileList and activeProfileIndex are both by ref and left untouched by the default. A
		/// caller that passed null still has null afterwards and must not index into it.
		/// </summary>
		internal virtual RFIDResults GetProfileList(nint readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetActiveProfile(nint readerHandleManagementHandle, string profileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DeleteProfile(nint readerHandleManagementHandle, string profileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults EnableGPIPort(nint readerHandle, uint portNumber, byte gpiEnable)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Read points are addressed by antennaID with a READPOINT_STATUS value. GetReadPointStatus
		/// below is the matching getter, and it also leaves its ref argument as passed.
		/// </summary>
		internal virtual RFIDResults EnableReadPoint(nint readerHandleManagementHandle, ushort antennaID, READPOINT_STATUS readpointStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// antennaConfig is by ref here and by value in SetAntennaConfig. Only the getter can hand
		/// a new struct value back to the caller.
		/// </summary>
		internal virtual RFIDResults GetAntennaConfig(nint readerHandle, ushort antennaID, ref Antennas.Config antennaConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetAntennaMode(nint readerHandleManagementHandle, ref ANTENNA_MODE pAntennaMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Timeout is a signed int. The default does not check it for negative values, and
		/// GetRadioIdleTimeout reads the value back by ref.
		/// </summary>
		internal virtual RFIDResults TurnOffRadioWhenIdle(nint readerHandleManagementHandle, int Timeout)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetRadioIdleTimeout(nint readerHandleManagementHandle, ref int Timeout)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The user-app methods that follow all take the management handle and an app name or
		/// package path. Each of them only reports unsupported in the base.
		/// </summary>
		internal virtual RFIDResults InstallUserApp(nint readerManagementHandle, string pathToPackage)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults UninstallUserApp(nint readerManagementHandle, string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StartUserApp(nint readerManagementHandle, string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopUserApp(nint readerManagementHandle, string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetAutoStartUserApp(nint readerManagementHandle, string appName, bool autoStart)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetUserAppRunStatus(nint readerManagementHandle, string appName, ref bool runStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The array itself is passed by value, so an override can fill its elements but cannot
		/// replace or resize it. The caller must size it first, for example from
		/// GetNumInstalledApps.
		/// </summary>
		internal virtual RFIDResults ListUserApps(nint readerManagementHandle, UserAppInfo[] AppInfoList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetNumInstalledApps(nint readerManagementHandle, ref uint pNumApps)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Takes no handle at all, unlike almost every other method, so it can be called before any
		/// connection exists.
		/// </summary>
		internal virtual RFIDResults GetDllVersionInfo(ref DllVersionInfo versionInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The default leaves lpErrorDesc unset even though errorCode is given, so no text is
		/// available for any code unless a subclass overrides this.
		/// </summary>
		internal virtual RFIDResults GetErrorDescription(RFIDResults errorCode, ref ErrorDescription lpErrorDesc)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// eventData is an object passed by value, so an override can only fill it in place. The
		/// caller must pass an instance of the type that eventType calls for.
		/// </summary>
		internal virtual RFIDResults GetEventData(nint readerHandle, RFID_EVENT_TYPE eventType, object eventData)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Two outputs come back by ref, a raw byte state and a GPI_PORT_STATE. The default writes
		/// neither.
		/// </summary>
		internal virtual RFIDResults GetGPIState(nint readerHandle, uint portNumber, ref byte pGPIState, ref GPI_PORT_STATE pState)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetGPOState(nint readerHandle, uint portNumber, ref byte pGPOState)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The success and failure counters are left at whatever the caller passed in, so zero them
		/// before the call if you mean to trust them.
		/// </summary>
		internal virtual RFIDResults GetLastAccessResult(nint readerHandle, ref uint pSuccessCount, ref uint pFailureCount)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetLastErrorInfo(nint readerHandle, ref ErrorInfo lpErrorInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The enable flag and gain come back by ref. RFID_GetPhysicalAntennaProperties further
		/// down has the same signature, and overriding one does not change the other.
		/// </summary>
		internal virtual RFIDResults GetPhysicalAntennaProperties(nint readerHandle, ushort antennaID, ref bool pbEnable, ref uint pAntennaGain)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetRadioPowerState(nint m_hReaderHandle, ref RADIO_POWER_STATE powerState)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetSledBatteryStatus(nint m_hReaderHandle, ref SledBatteryInfo SledBatteryStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// readerCaps is passed by value, so results can only arrive by changing that object in
		/// place. The default changes nothing.
		/// </summary>
		internal virtual RFIDResults GetReaderCaps(nint readerHandle, ReaderCapabilities readerCaps)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetReaderStats(nint readerHandle, ushort antennaID, ref ReaderStatistics readerStats)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetReadPointStatus(nint readerHandleManagementHandle, ushort antennaID, ref READPOINT_STATUS readpointStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Returns null rather than an empty array, and numberOfTags and isUTCClockSupported are
		/// ignored. Callers must null-check before iterating.
		/// </summary>
		internal virtual TagData[] GetReadTags(nint readerHandle, int numberOfTags, bool isUTCClockSupported)
		{
			return null;
		}

		/// <summary>
		/// Despite the name this returns only a status code, not tags. Any tags would have to be
		/// fetched by another call such as GetReadTags.
		/// </summary>
		internal virtual RFIDResults GetstationaryTags(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Like GetReadTags, this gives back null, not an empty array, and dataCount is ignored.
		/// </summary>
		internal virtual RFSurveyData[] GetRFSurveyData(nint readerHandle, int dataCount, bool isUTCClockSupported)
		{
			return null;
		}

		/// <summary>
		/// Single-item form of GetRFSurveyData. It also returns null when not overridden.
		/// </summary>
		internal virtual RFSurveyData GetRFSurvey(nint readerHandle, bool isUTCClockSupported)
		{
			return null;
		}

		/// <summary>
		/// The rsvd pointer is ignored here, as it is in every other method that carries one.
		/// </summary>
		internal virtual RFIDResults PurgeTags(nint readerHandle, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetRFMode(nint readerHandle, ushort antennaID, ref Antennas.RFMode pRFMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetSingulationControl(nint readerHandle, ushort antennaID, ref Antennas.SingulationControl pSingulationControl)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetSystemInfo(nint readerHandleManagementHandle, ref SystemInfo systemInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// serviceID selects what is queried and the health status comes back by ref. The default
		/// leaves that ref as passed.
		/// </summary>
		internal virtual RFIDResults GetHealthStatus(nint readerHandleManagementHandle, SERVICE_ID serviceID, ref HEALTH_STATUS healthStatus, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetUpdateStatus(nint readerHandleManagementHandle, ref UpdateStatus updateStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// dateTime is by ref for both get and set. For SetLocalTime that lets an override write
		/// the applied value back, and the default leaves it as given.
		/// </summary>
		internal virtual RFIDResults GetLocalTime(nint readerHandleManagementHandle, ref DateTime dateTime)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetLocalTime(nint readerHandleManagementHandle, ref DateTime dateTime)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Same shape as GetProfileList: a list and an active index both come back by ref, and
		/// SetTimeZone takes that index as a ushort.
		/// </summary>
		internal virtual RFIDResults GetTimeZoneList(nint readerHandleManagementHandle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetTimeZone(nint readerHandleManagementHandle, ushort timeZoneIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetUSBOperationMode(nint readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetPowerNegotiationState(nint readerHandleManagementHandle, ref bool pPowerNegInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetPowerNegotiationStatus(nint readerHandleManagementHandle, ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetPowerNegotiationState(nint readerHandleManagementHandle, bool pPowerNegInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetUSBOperationMode(nint readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The debounce time is an unsigned count read back by ref and written by value in
		/// SetGPIDebounceTime. Both defaults ignore it.
		/// </summary>
		internal virtual RFIDResults GetGPIDebounceTime(nint readerHandleManagementHandle, ref uint pDebounceTime, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetGPIDebounceTime(nint readerHandleManagementHandle, uint debounceTime, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetUserLED(nint readerHandleManagementHandle, ref LedInfo ledInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetReaderInfo(nint readerHandleManagementHandle, ref ReaderInfo readerInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetReaderInfo(nint readerHandleManagementHandle, ref ReaderInfo readerInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The UserInfo struct is passed by ref, so an override may write into it. The default
		/// leaves it unchanged and returns unsupported.
		/// </summary>
		internal virtual RFIDResults ChangePassword(nint readerHandleManagementHandle, ref UserInfo changePassword)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetLLRPConnectionConfig(nint readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetLLRPConnectionConfig(nint readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The LLRP connection methods here all work on the management handle rather than the
		/// reader handle used by Connect.
		/// </summary>
		internal virtual RFIDResults InitiateLLRPConnectionFromReader(nint readerHandleManagementHandle, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Takes only a port string and returns no handle, unlike Login, which receives the
		/// management handle through its ref parameter.
		/// </summary>
		internal virtual RFIDResults ConnectToReaderManagement(string comport)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DisconnectLLRPConnectionFromReader(nint readerHandleManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults InitializeAccessSequence(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// readerHandleManagementHandle is written by ref only in an override. After this default
		/// it keeps the caller's value, so the management-side methods should not be called with it
		/// unless the result showed success.
		/// </summary>
		internal virtual RFIDResults Login(ref nint readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults Logout(nint readerHandleManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Inventory takes a post-filter plus antenna and trigger settings. StopInventory is its
		/// counterpart, and PerformZoneInventory adds a zone sequence to the same arguments.
		/// </summary>
		internal virtual RFIDResults PerformInventory(nint readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// startFrequency and endFrequency are unsigned and not checked against each other.
		/// StopRFSurvey ends the survey, and GetRFSurvey or GetRFSurveyData fetch results.
		/// </summary>
		internal virtual RFIDResults PerformRFSurvey(nint readerHandle, ushort antennaID, TriggerInfo lpRfSurveyStopTriggerInfo, uint startFrequency, uint endFrequency, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Pairs with StopTagLocationing. The tag to locate is given by its ID string.
		/// </summary>
		internal virtual RFIDResults PerformTagLocationing(nint readerHandle, string tagID, AntennaInfo antennaInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults PerformNXPEASScan(nint readerHandle, AntennaInfo antennaInfo, TriggerInfo triggerInfo, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopTagLocationing(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopNXPEASScan(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Pairs with DeregisterEventNotification. Both take the same Events.EventHandle.
		/// </summary>
		internal virtual RFIDResults RegisterEventNotification(nint readerHandle, Events.EventHandle eventInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// offSet and debugMask are passed through unchecked. The default ignores them and returns
		/// unsupported.
		/// </summary>
		internal virtual RFIDResults SetEventNotificationParams(nint readerHandle, RFID_EVENT_TYPE eventType, string debugMask, ushort offSet)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ResetConfigToFactoryDefaults(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SaveLlrpConfig(nint readerHandle, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// pSaveStatus is by ref and unchanged by the default. Read it only after a successful
		/// result from an overriding backend.
		/// </summary>
		internal virtual RFIDResults GetSaveLlrpConfigStatus(nint readerHandle, ref byte pSaveStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults Restart(nint readerHandleManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetTagStorageSettings(nint readerHandle, ref TagStorageSettings tagStorageSettings)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetTagStorageSettings(nint readerHandle, TagStorageSettings tagStorageSettings)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// SetAntennaRfConfig and GetAntennaRfConfig both take the config by value. A get can
		/// therefore only return data by changing that object in place.
		/// </summary>
		internal virtual RFIDResults SetAntennaConfig(nint readerHandle, ushort antennaID, Antennas.Config antennaConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetAntennaRfConfig(nint readerHandle, ushort antennaID, Antennas.AntennaRfConfig antennaRfConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetAntennaRfConfig(nint readerHandle, ushort antennaID, Antennas.AntennaRfConfig antennaRfConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetAntennaMode(nint readerHandleManagementHandle, ANTENNA_MODE antennaMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetGPOState(nint readerHandle, uint portNumber, byte gpoState)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The duty cycle is chosen by a ushort index, not a percentage. GetDutyCycle reads that
		/// index back by ref.
		/// </summary>
		internal virtual RFIDResults SetDutyCycle(nint m_hReaderHandle, ushort dutyCycleIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetDutyCycle(nint m_hReaderHandle, ref ushort dutyCycleIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetRadioPowerState(nint m_hReaderHandle, RADIO_POWER_STATE powerState)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetRFMode(nint readerHandle, ushort antennaID, Antennas.RFMode pRFMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetSingulationControl(nint readerHandle, ushort antennaID, Antennas.SingulationControl pSingulationControl)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetTraceLevel(nint readerHandle, uint traceLevel)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopAccessSequence(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopInventory(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopRFSurvey(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Zones are keyed by a ushort zoneId. DeleteZone takes the same id, and
		/// PerformZoneInventory uses the configured zones.
		/// </summary>
		internal virtual RFIDResults AddZone(nint readerHandle, ushort zoneId, Zones.ZoneConfig zoneConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DeleteZone(nint readerHandle, ushort zoneId)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults PerformZoneInventory(nint readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ZoneSequence zoneSequence, nint rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The firmware, config and software update methods that follow take a file name or info
		/// object. Their progress would be read through GetUpdateStatus.
		/// </summary>
		internal virtual RFIDResults UpdateRadioFirmware(nint readerHandleManagementHandle, string pFileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults UpdateRadioConfig(nint readerHandleManagementHandle, string pFileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults UpdateSoftware(nint readerHandleManagementHandle, SoftwareUpdateInfo softwareUpdateInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ExportProfileToReader(nint readerHandleManagementHandle, string pProfileName, string pProfilePath, bool activation)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// regionNameList is by ref and left as the caller passed it, possibly null.
		/// </summary>
		internal virtual RFIDResults GetSupportedRegionList(nint readerHandleManagementHandle, ref string[] regionNameList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetRegionStandardList(nint readerManagementHandle, string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetActiveRegion(nint readerManagementHandle, string regionName, string CommunicationStandardName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetActiveRegion(nint readerManagementHandle, ref ReaderRegion.ActiveRegionInfo activeRegionInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetActiveRegionStandardInfo(nint readerManagementHandle, ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// enableFrequencyHopping is a byte flag rather than a bool. channelIndexList is a plain
		/// array the default does not inspect, so null or empty lists are not rejected here.
		/// </summary>
		internal virtual RFIDResults SetFrequencySetting(nint readerManagementHandle, byte enableFrequencyHopping, int[] channelIndexList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults StopNXPBrandCheck(nint readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// brandID selects the brand to check. StopNXPBrandCheck stops the check.
		/// </summary>
		internal virtual RFIDResults PerformNXPBrandCheck(nint readerHandle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ushort brandID)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Returns the fixed value 8 without touching any event object. The wait helpers below
		/// return the same number.
		/// </summary>
		internal virtual int rfidUtils_SetEvent(nint m_hCancelAndReWaitEvent)
		{
			return 8;
		}

		/// <summary>
		/// Returns a zero handle, so no event object exists, and name, manualReset and initState
		/// are ignored.
		/// </summary>
		internal virtual nint rfidUtils_CreateEvent(nint passZero, int manualReset, int initState, string name)
		{
			return 0;
		}

		/// <summary>
		/// Returns false for any handle, including one from rfidUtils_CreateEvent.
		/// </summary>
		internal virtual bool rfidUtils_CloseHandle(nint hObject)
		{
			return false;
		}

		/// <summary>
		/// Returns 8u at once and ignores the timeout, so callers never block here.
		/// </summary>
		internal virtual uint rfidUtils_WaitForSingleObject(nint lpHandle, uint dwMilliseconds)
		{
			return 8u;
		}

		internal virtual int rfidUtils_ResetEvent(nint hEvent)
		{
			return 8;
		}

		/// <summary>
		/// None of the handles in lpHandles are examined, and nCount is not compared with the
		/// array's length.
		/// </summary>
		internal virtual uint rfidUtils_WaitForMultipleObjects(uint nCount, nint[] lpHandles, bool fWaitAll, uint dwMilliseconds)
		{
			return 8u;
		}

		/// <summary>
		/// Reports NO_EVENT_SET, so a caller that checks this sees no pending events on a backend
		/// that does not override it.
		/// </summary>
		internal virtual Zebra.NGE.API.NGE_EVENT_TYPE GetNGEEvents()
		{
			return Zebra.NGE.API.NGE_EVENT_TYPE.NO_EVENT_SET;
		}

		internal virtual RFIDResults RFID_GetPhysicalAntennaProperties(nint readerHandle, ushort antennaID, ref bool pbEnable, ref uint pAntennaGain)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// Throws OperationFailureException with getLastError false instead of returning a code.
		/// GetEventData above returns the unsupported result instead, so the two event readers fail
		/// in different ways.
		/// </summary>
		internal virtual RFIDResults RFID_GetEventData(Zebra.NGE.API.NGE_EVENT_TYPE eventType, object EventData)
		{
			throw new OperationFailureException("GetChannelsStatus", RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED, getLastError: false);
		}

		/// <summary>
		/// Public, and throws OperationFailureException with getLastError false when a
		/// subclass does not override it.
		/// </summary>
		public virtual List<string> GetChannelsStatus()
		{
			throw new OperationFailureException("GetChannelsStatus", RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED, getLastError: false);
		}

		internal virtual RFIDResults GetTemperatureStatus(nint readerHandle, ref TemperatureStatus temperatureStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetLicenseListNumber(nint readerManagementHandle, uint numLicense)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults OnlineActivate(nint readerManagementHandle, string licenseServerURL, string activationID, bool installApp)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// installApp is by ref here but by value in OnlineActivate, so only the offline form can
		/// hand a value back. The default leaves it unchanged.
		/// </summary>
		internal virtual RFIDResults OfflineActivate(nint readerManagementHandle, string licenseBinFileLocation, ref bool installApp)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ReturnLicense(nint readerManagementHandle, string licenseServerURL, string activationID)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The array is passed by value as in ListUserApps. Size it first, for example from
		/// GetLicenseCount.
		/// </summary>
		internal virtual RFIDResults GetLicenseList(nint readerManagementHandle, LicenseInfo[] licenseList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetLicenseCount(nint readerManagementHandle, ref uint pNumLicenses)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// The cloud methods that follow work on the management handle. IsConnectedToCloud reports
		/// only through its result code, while IsEnrolledToCloud uses a ref bool.
		/// </summary>
		internal virtual RFIDResults EnrollToCloud(nint readerManagementHandle, bool autoConnect, string claimCode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DisEnrollFromCloud(nint readerManagementHandle, string claimCode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults IsEnrolledToCloud(nint readerManagementHandle, ref bool Status)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults ConnectToCloud(nint readerManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults DisconnectFromCloud(nint readerManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults IsConnectedToCloud(nint readerManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults AcquireLicenseOffLine(nint readerManagementHandle, string licenseBinFileName, bool installApp)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetNetworkInterfaceSettings(nint readerManagementHandle, ref NetworkInfo networkInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetNetworkInterfaceSettings(nint readerManagementHandle, NetworkInfo networkInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults GetBTConfig(nint readerManagementHandle, ref BluetoothInfo bluetoothInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults SetBTConfig(nint readerManagementHandle, BluetoothInfo bluetoothInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// networkInfo is by ref here but by value in SetNetworkInterfaceSettings. The default does
		/// not write it back.
		/// </summary>
		internal virtual RFIDResults SetDHCPConfig(nint readerManagementHandle, ref NetworkInfo networkInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		internal virtual RFIDResults FactoryReset(nint readerManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

        /// <summary>
        /// Abstract with get and set, like RfidConnectionState, so each subclass must provide it.
        /// The base never reads it.
        /// </summary>
        internal abstract ReaderController nGEAdapter { get; set; }
        internal abstract bool IsConnectFromRM { get; set; }
    }
}
