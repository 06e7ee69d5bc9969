/*
 * Declares the native entry points of rfidapi32pc.dll for driving an RFID reader; every method is
 * extern, so all behaviour comes from the library and from the marshalling attributes. Most calls
 * take an IntPtr reader handle first and return an RFIDResults code, and RFID_Connect,
 * RFID_AcceptConnection and RFID_Login write the handle itself through a ref parameter. Structures
 * go by ref so the library can read or fill them in place. Tag IDs, filters, antenna and trigger
 * info travel as raw IntPtr values whose memory the caller prepares and keeps alive. Long-running
 * operations come as perform or start calls paired with stop calls, and their output is collected
 * through event handles and get calls.
 */
using System;
using System.Runtime.InteropServices;
using rfid.api;

internal partial class RfidNativeMethods
{
	private const int MaxPathLength = 260;

	private const int SlotCount = 5;

	/// <summary>
	/// Each DllImport below repeats this same file name as a literal; all of them must name the
	/// same file for every entry point to bind against one loaded library.
	/// </summary>
	private const string LibraryName = "rfidapi32pc.dll";

	/// <summary>
	/// A ref IntPtr is blittable, so the marshaller passes the address of the caller's variable and
	/// the library writes the new handle straight into it; the [In] attribute does not stop that
	/// write. CharSet.Auto sends hostName as a null-terminated UTF-16 string on Windows.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_Connect")]
	internal static extern RFIDResults RFID_Connect([In] ref IntPtr readerHandle, [In] string hostName, [In] uint port, [In] uint timeoutMs, [In] IntPtr connectionInfo);

	/// <summary>
	/// The handle goes by value, so this call works on an existing handle and cannot hand back a
	/// new one.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_Reconnect")]
	internal static extern RFIDResults RFID_Reconnect([In] IntPtr readerHandle);

	/// <summary>
	/// connection is a ulong, so it is 64 bits wide on every platform; the new handle comes back
	/// through readerHandle as with RFID_Connect.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_AcceptConnection")]
	internal static extern RFIDResults RFID_AcceptConnection([In] ref IntPtr readerHandle, [In] ulong connection, [In] IntPtr connectionInfo, [In] IntPtr reserved);

	/// <summary>
	/// The handle is passed by value, so the caller's variable still holds the old value after this
	/// returns; clearing it is the caller's job.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Disconnect")]
	internal static extern RFIDResults RFID_Disconnect([In] IntPtr readerHandle);

	/// <summary>
	/// Takes no reader handle, so it can be called before any connection exists.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetDllVersionInfo")]
	internal static extern RFIDResults RFID_GetDllVersionInfo([In][Out] ref DllVersionInfo versionInfo);

	/// <summary>
	/// With [In][Out] on a ref struct, the fields are copied to native memory before the call and
	/// back afterwards when the struct is not blittable, and pinned in place when it is; either way
	/// the managed layout must match the native one field for field.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetReaderCaps")]
	internal static extern RFIDResults RFID_GetReaderCaps([In] IntPtr readerHandle, [In][Out] ref ReaderCapsNative capabilities);

	/// <summary>
	/// Statistics are requested per antenna through antennaId, while RFID_ClearReaderStats takes
	/// only the handle.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetReaderStats")]
	internal static extern RFIDResults RFID_GetReaderStats([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref ReaderStatsNative statistics);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_ClearReaderStats")]
	internal static extern RFIDResults RFID_ClearReaderStats([In] IntPtr readerHandle);

	/// <summary>
	/// The three ushort values are indexes read back through pointers to the caller's variables;
	/// RFID_SetAntennaConfig takes the same three indexes by value in the same order.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetAntennaConfig")]
	internal static extern RFIDResults RFID_GetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref ushort receiveSensitivityIndex, [In][Out] ref ushort transmitPowerIndex, [In][Out] ref ushort transmitFrequencyIndex);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetAntennaConfig")]
	internal static extern RFIDResults RFID_SetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaId, [In] ushort receiveSensitivityIndex, [In] ushort transmitPowerIndex, [In] ushort transmitFrequencyIndex);

	/// <summary>
	/// The struct goes by reference with only [In], so if it needs copying, anything the library
	/// writes into it is not copied back; the Get counterpart takes the same struct with [In][Out].
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetAntennaRfConfig")]
	internal static extern RFIDResults RFID_SetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaId, [In] ref AntennaRfConfigNative rfConfig);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetAntennaRfConfig")]
	internal static extern RFIDResults RFID_GetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref AntennaRfConfigNative rfConfig);

	/// <summary>
	/// The library must write all four bytes of isConnected, and any nonzero value reads back as
	/// true; antennaGain is a plain uint filled through a pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetPhysicalAntennaProperties")]
	internal static extern RFIDResults RFID_GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref bool isConnected, [In][Out] ref uint antennaGain);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_ResetConfigToFactoryDefaults")]
	internal static extern RFIDResults RFID_ResetConfigToFactoryDefaults([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SaveLlrpConfig")]
	internal static extern RFIDResults RFID_SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr reserved);

	/// <summary>
	/// status is a single byte written through a pointer to the caller's variable; its values are
	/// not interpreted in these declarations.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetSaveLlrpConfigStatus")]
	internal static extern RFIDResults RFID_GetSaveLlrpConfigStatus([In] IntPtr readerHandle, [In][Out] ref byte status);

	/// <summary>
	/// GPO state and the GPI enable flag are bytes, not bool, so they cross as exactly one byte
	/// rather than the four-byte BOOL used for bool parameters.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetGPOState")]
	internal static extern RFIDResults RFID_SetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In] byte state);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetGPOState")]
	internal static extern RFIDResults RFID_GetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In][Out] ref byte state);

	/// <summary>
	/// enabled comes back as a byte and state as a GPI_PORT_STATE enum, both written through
	/// pointers; the enum is marshalled as its underlying integer type, so that size must match the
	/// native field.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetGPIState")]
	internal static extern RFIDResults RFID_GetGPIState([In] IntPtr readerHandle, [In] uint portNumber, [In][Out] ref byte enabled, [In][Out] ref GPI_PORT_STATE state);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_EnableGPIPort")]
	internal static extern RFIDResults RFID_EnableGPIPort([In] IntPtr readerHandle, [In] uint portNumber, [In] byte enable);

	/// <summary>
	/// Singulation control is read and written per antenna; the setter takes the same struct with
	/// [In] only, so only the getter copies values back.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetSingulationControl")]
	internal static extern RFIDResults RFID_GetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref SingulationControlNative singulationControl);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetSingulationControl")]
	internal static extern RFIDResults RFID_SetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaId, [In] ref SingulationControlNative singulationControl);

	/// <summary>
	/// modeTableIndex and tari are separate uint outputs; RFID_SetRFMode takes the same pair by
	/// value in the same order.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetRFMode")]
	internal static extern RFIDResults RFID_GetRFMode([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref uint modeTableIndex, [In][Out] ref uint tari);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetRFMode")]
	internal static extern RFIDResults RFID_SetRFMode([In] IntPtr readerHandle, [In] ushort antennaId, [In] uint modeTableIndex, [In] uint tari);

	/// <summary>
	/// eventHandle is a raw native handle of the same IntPtr type that rfidUtils_CreateEvent
	/// returns below; RFID_DeregisterEventNotification takes the same handle and event type.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_RegisterEventNotification")]
	internal static extern RFIDResults RFID_RegisterEventNotification([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, [In] IntPtr eventHandle);

	/// <summary>
	/// eventParams is an untyped pointer, so the caller must lay out the memory to suit the given
	/// eventType; the marshaller checks nothing behind it.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetEventNotificationParams")]
	internal static extern RFIDResults RFID_SetEventNotificationParams([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, [In] IntPtr eventParams);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeregisterEventNotification")]
	internal static extern RFIDResults RFID_DeregisterEventNotification([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType);

	/// <summary>
	/// eventData is a pointer passed by value, so [Out] has no effect on it; the library can only
	/// write into the memory it points to, which the caller must size for eventType.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetEventData")]
	internal static extern RFIDResults RFID_GetEventData([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, [Out] IntPtr eventData);

	/// <summary>
	/// The library returns the new filter's index through filterIndex; RFID_DeletePreFilter takes
	/// that index by value together with an antenna ID.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_AddPreFilter")]
	internal static extern RFIDResults RFID_AddPreFilter([In] IntPtr readerHandle, [In] ushort antennaId, [In] IntPtr preFilter, [In][Out] ref uint filterIndex);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeletePreFilter")]
	internal static extern RFIDResults RFID_DeletePreFilter([In] IntPtr readerHandle, [In] ushort antennaId, [In] uint filterIndex);

	/// <summary>
	/// The settings struct goes in with [In] only on this setter and is copied both ways on the
	/// getter that follows.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetTagStorageSettings")]
	internal static extern RFIDResults RFID_SetTagStorageSettings([In] IntPtr readerHandle, [In] ref TagStorageSettingsNative settings);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetTagStorageSettings")]
	internal static extern RFIDResults RFID_GetTagStorageSettings([In] IntPtr readerHandle, [In][Out] ref TagStorageSettingsNative settings);

	/// <summary>
	/// Returns a bare pointer rather than an RFIDResults code, so there is no result code to check;
	/// RFID_DeallocateTag takes such a pointer back together with a reader handle.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_AllocateTag")]
	internal static extern IntPtr RFID_AllocateTag([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_AllocateRFSurvey")]
	internal static extern IntPtr RFID_AllocateRFSurvey([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeallocateTag")]
	internal static extern RFIDResults RFID_DeallocateTag([In] IntPtr readerHandle, [In] IntPtr tagData);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeallocateRFSurvey")]
	internal static extern RFIDResults RFID_DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr surveyData);

	/// <summary>
	/// Post filter, antenna info and trigger info go as raw pointers with nothing copied, so the
	/// memory behind them must be laid out by the caller and stay valid and unmoved until the call
	/// returns.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PerformInventory")]
	internal static extern RFIDResults RFID_PerformInventory([In] IntPtr readerHandle, [In] IntPtr postFilter, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StopInventory")]
	internal static extern RFIDResults RFID_StopInventory([In] IntPtr readerHandle);

	/// <summary>
	/// tagData is a by-value pointer, so the library can only fill memory the caller already holds;
	/// [Out] changes nothing for a pointer passed this way.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetReadTag")]
	internal static extern RFIDResults RFID_GetReadTag([In] IntPtr readerHandle, [Out] IntPtr tagData);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetRFSurvey")]
	internal static extern RFIDResults RFID_GetRFSurvey([In] IntPtr readerHandle, [Out] IntPtr surveyData);

	/// <summary>
	/// The IntPtr array is blittable, so it is pinned and passed as a pointer to its first element;
	/// its Length is the real capacity, so maxCount must not exceed it. count goes in and out
	/// through a pointer to the caller's uint.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfid_GetReadTags")]
	internal static extern RFIDResults rfid_GetReadTags([In] IntPtr readerHandle, [In] uint maxCount, [Out] IntPtr[] tagData, [In][Out] ref uint count);

	[DllImport("rfidapi32pc.dll", EntryPoint = "rfid_GetRfSurveyData")]
	internal static extern RFIDResults rfid_GetRfSurveyData([In] IntPtr readerHandle, [In] uint maxCount, [Out] IntPtr[] surveyData, [In][Out] ref uint count);

	/// <summary>
	/// count tells the library how many elements of the pinned array to read, so it must not exceed
	/// the array's Length.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfid_DeallocateTags")]
	internal static extern RFIDResults rfid_DeallocateTags([In] IntPtr readerHandle, [In] IntPtr[] tagData, [In] uint count);

	[DllImport("rfidapi32pc.dll", EntryPoint = "rfid_DeallocateRfSurveyData")]
	internal static extern RFIDResults rfid_DeallocateRfSurveyData([In] IntPtr readerHandle, [In] IntPtr[] surveyData, [In] uint count);

	/// <summary>
	/// startFrequency and endFrequency bound the survey range. Stop the survey with RFID_StopRFSurvey.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StartRFSurvey")]
	internal static extern RFIDResults RFID_StartRFSurvey([In] IntPtr readerHandle, [In] ushort antennaId, [In] IntPtr stopTriggerInfo, [In] uint startFrequency, [In] uint endFrequency, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StopRFSurvey")]
	internal static extern RFIDResults RFID_StopRFSurvey([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PurgeTags")]
	internal static extern RFIDResults RFID_PurgeTags([In] IntPtr readerHandle, [In] IntPtr reserved);

	/// <summary>
	/// tagId and tagIdLength describe one raw buffer, so the length must match the bytes actually
	/// behind tagId. readParams is an [In] ref struct, and tagData is caller memory passed by
	/// value.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Read")]
	internal static extern RFIDResults RFID_Read([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref ReadAccess readParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [Out] IntPtr tagData, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Write")]
	internal static extern RFIDResults RFID_Write([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref WriteAccess writeParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// Unlike RFID_Write, this export and the two password writes below take no accessFilter;
	/// arguments are matched by position, so the order must stay as declared.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_WriteTagID")]
	internal static extern RFIDResults RFID_WriteTagID([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref WriteDataAccess writeParams, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_WriteKillPassword")]
	internal static extern RFIDResults RFID_WriteKillPassword([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref WriteDataAccess writeParams, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_WriteAccessPassword")]
	internal static extern RFIDResults RFID_WriteAccessPassword([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref WriteDataAccess writeParams, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// Kill and Lock share the tag-access layout of RFID_Write: tag ID pointer and length, a
	/// parameter struct by ref, then access filter, antenna info and reserved pointers.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Kill")]
	internal static extern RFIDResults RFID_Kill([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref KillAccess killParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Lock")]
	internal static extern RFIDResults RFID_Lock([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref LockAccess lockParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// Same parameter list and WriteAccess struct as RFID_Write, but a distinct export.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_BlockWrite")]
	internal static extern RFIDResults RFID_BlockWrite([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref WriteAccess writeParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_BlockErase")]
	internal static extern RFIDResults RFID_BlockErase([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref BlockEraseAccess eraseParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Recommission")]
	internal static extern RFIDResults RFID_Recommission([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref RecommissionOperation recommissionParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// Like RFID_Read, this call takes a tagData pointer before reserved, so it has one more
	/// argument than the lock and write calls.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_BlockPermalock")]
	internal static extern RFIDResults RFID_BlockPermalock([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref BlockPermalockAccess permalockParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [Out] IntPtr tagData, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_InitializeAccessSequence")]
	internal static extern RFIDResults RFID_InitializeAccessSequence([In] IntPtr readerHandle);

	/// <summary>
	/// operation is [In] only; the library reports the index of the added operation through
	/// operationIndex, and RFID_DeleteOperationFromAccessSequence takes that value by value.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_AddOperationToAccessSequence")]
	internal static extern RFIDResults RFID_AddOperationToAccessSequence([In] IntPtr readerHandle, [In] ref OpCodeParams operation, [In][Out] ref uint operationIndex);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeleteOperationFromAccessSequence")]
	internal static extern RFIDResults RFID_DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] uint operationIndex);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeinitializeAccessSequence")]
	internal static extern RFIDResults RFID_DeinitializeAccessSequence([In] IntPtr readerHandle);

	/// <summary>
	/// Takes access filter, antenna info and trigger info like RFID_PerformInventory, but no post
	/// filter.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PerformAccessSequence")]
	internal static extern RFIDResults RFID_PerformAccessSequence([In] IntPtr readerHandle, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StopAccessSequence")]
	internal static extern RFIDResults RFID_StopAccessSequence([In] IntPtr readerHandle);

	/// <summary>
	/// successCount and failureCount are both written through pointers to the caller's uint
	/// variables.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetLastAccessResult")]
	internal static extern RFIDResults RFID_GetLastAccessResult([In] IntPtr readerHandle, [In][Out] ref uint successCount, [In][Out] ref uint failureCount);

	/// <summary>
	/// The handle is passed by ref so the native call can fill it in on a successful login. A C#
	/// bool is marshalled as a 4-byte Win32 BOOL by default, so secureMode is sent as 0 or 1 in 32
	/// bits.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_Login")]
	internal static extern RFIDResults RFID_Login([In][Out] ref IntPtr readerHandle, [In] IntPtr loginInfo, [In] READER_TYPE readerType, [In] bool secureMode, [In] IntPtr reserved);

	/// <summary>
	/// Takes the handle by value, like RFID_Disconnect, so the caller's variable is left unchanged.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Logout")]
	internal static extern RFIDResults RFID_Logout([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_EnableReadPoint")]
	internal static extern RFIDResults RFID_EnableReadPoint([In] IntPtr readerHandle, [In] ushort antennaId, [In] bool enable);

	/// <summary>
	/// enabled is read back per antenna through a pointer to the caller's bool.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetReadPointStatus")]
	internal static extern RFIDResults RFID_GetReadPointStatus([In] IntPtr readerHandle, [In] ushort antennaId, [In][Out] ref bool enabled);

	/// <summary>
	/// ANTENNA_MODE is marshalled as its underlying integer type, by value here and through a
	/// pointer in RFID_GetAntennaMode.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetAntennaMode")]
	internal static extern RFIDResults RFID_SetAntennaMode([In] IntPtr readerHandle, [In] ANTENNA_MODE antennaMode);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetAntennaMode")]
	internal static extern RFIDResults RFID_GetAntennaMode([In] IntPtr readerHandle, [In][Out] ref ANTENNA_MODE antennaMode);

	/// <summary>
	/// idleTimeout is a signed int here and in RFID_GetRadioIdleTimeout, while most other numeric
	/// arguments in this class are unsigned.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_TurnOffRadioWhenIdle")]
	internal static extern RFIDResults RFID_TurnOffRadioWhenIdle([In] IntPtr readerHandle, [In] int idleTimeout);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetRadioIdleTimeout")]
	internal static extern RFIDResults RFID_GetRadioIdleTimeout([In] IntPtr readerHandle, [In][Out] ref int idleTimeout);

	/// <summary>
	/// With CharSet.Auto, packagePath and the app names below are passed as null-terminated UTF-16
	/// strings on Windows; a null string reaches the library as a null pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_InstallUserApp")]
	internal static extern RFIDResults RFID_InstallUserApp([In] IntPtr readerHandle, [In] string packagePath);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_UninstallUserApp")]
	internal static extern RFIDResults RFID_UninstallUserApp([In] IntPtr readerHandle, [In] string appName);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_StartUserApp")]
	internal static extern RFIDResults RFID_StartUserApp([In] IntPtr readerHandle, [In] string appName);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_StopUserApp")]
	internal static extern RFIDResults RFID_StopUserApp([In] IntPtr readerHandle, [In] string appName);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetUserAppAutoStart")]
	internal static extern RFIDResults RFID_SetUserAppAutoStart([In] IntPtr readerHandle, [In] string appName, [In] bool autoStart);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetUserAppRunStatus")]
	internal static extern RFIDResults RFID_GetUserAppRunStatus([In] IntPtr readerHandle, [In] string appName, [In][Out] ref bool isRunning);

	/// <summary>
	/// UserAppList goes by reference and is copied both ways; rfid_GetNumInstalledApps reads only a
	/// count through a uint pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ListUserApps")]
	internal static extern RFIDResults RFID_ListUserApps([In] IntPtr readerHandle, [In][Out] ref UserAppList appList);

	[DllImport("rfidapi32pc.dll", EntryPoint = "rfid_GetNumInstalledApps")]
	internal static extern RFIDResults rfid_GetNumInstalledApps([In] IntPtr readerHandle, [In][Out] ref uint appCount);

	/// <summary>
	/// profileName and profilePath are UTF-16 strings on Windows, and activate follows them as a
	/// bool by value.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ExportProfileToReader")]
	internal static extern RFIDResults RFID_ExportProfileToReader([In] IntPtr readerHandle, [In] string profileName, [In] string profilePath, [In] bool activate);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ImportProfileFromReader")]
	internal static extern RFIDResults RFID_ImportProfileFromReader([In] IntPtr readerHandle, [In] string profileName, [In] string profilePath);

	/// <summary>
	/// The export name begins with lower-case rfid_, unlike its neighbours, and EntryPoint must
	/// keep it exactly as written.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "rfid_GetProfileList")]
	internal static extern RFIDResults rfid_GetProfileList([In] IntPtr readerHandle, [In][Out] ref ProfileList profileList);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetActiveProfile")]
	internal static extern RFIDResults RFID_SetActiveProfile([In] IntPtr readerHandle, [In] string profileName);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_DeleteProfile")]
	internal static extern RFIDResults RFID_DeleteProfile([In] IntPtr readerHandle, [In] string profileName);

	/// <summary>
	/// LoginCredentials goes with [In] only, so the library reads it but nothing it writes is
	/// copied back if the struct needs marshalling.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_UpdateSoftware")]
	internal static extern RFIDResults RFID_UpdateSoftware([In] IntPtr readerHandle, [In] ref LoginCredentials updateInfo);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_UpdateRadioFirmware")]
	internal static extern RFIDResults RFID_UpdateRadioFirmware([In] IntPtr readerHandle, [In] string filePath);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_UpdateRadioConfig")]
	internal static extern RFIDResults RFID_UpdateRadioConfig([In] IntPtr readerHandle, [In] string filePath);

	/// <summary>
	/// UpdateProgress is copied both ways, so each call overwrites the caller's struct with what
	/// the library writes.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetUpdateStatus")]
	internal static extern RFIDResults RFID_GetUpdateStatus([In] IntPtr readerHandle, [In][Out] ref UpdateProgress updateStatus);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_Restart")]
	internal static extern RFIDResults RFID_Restart([In] IntPtr readerHandle);

	/// <summary>
	/// SystemTime is copied both ways on this getter and only inward on RFID_SetLocalTime.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetLocalTime")]
	internal static extern RFIDResults RFID_GetLocalTime([In] IntPtr readerHandle, [In][Out] ref SystemTime localTime);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetLocalTime")]
	internal static extern RFIDResults RFID_SetLocalTime([In] IntPtr readerHandle, [In] ref SystemTime localTime);

	/// <summary>
	/// One TimeZoneInfoNative struct is filled per call; RFID_SetTimeZone takes a ushort index
	/// instead of a struct.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetTimeZoneList")]
	internal static extern RFIDResults RFID_GetTimeZoneList([In] IntPtr readerHandle, [In][Out] ref TimeZoneInfoNative timeZoneList);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetTimeZone")]
	internal static extern RFIDResults RFID_SetTimeZone([In] IntPtr readerHandle, [In] ushort timeZoneIndex);

	/// <summary>
	/// The USB mode struct is [In][Out] on both this getter and RFID_SetUSBOperationMode, so the
	/// setter can also write values back into the caller's struct.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetUSBOperationMode")]
	internal static extern RFIDResults RFID_GetUSBOperationMode([In] IntPtr readerHandle, [In][Out] ref UsbModeNative usbMode);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetPowerNegotiationState")]
	internal static extern RFIDResults RFID_GetPowerNegotiationState([In] IntPtr readerHandle, [In][Out] ref bool enabled);

	/// <summary>
	/// POWER_NEGOTIATION_STATUS is an enum written through a pointer and marshalled as its
	/// underlying integer type.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetPowerNegotiationStatus")]
	internal static extern RFIDResults RFID_GetPowerNegotiationStatus([In] IntPtr readerHandle, [In][Out] ref POWER_NEGOTIATION_STATUS status);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetTemperatureStatus")]
	internal static extern RFIDResults RFID_GetTemperatureStatus([In] IntPtr readerHandle, [In][Out] ref TemperatureReading temperature);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetPowerNegotiationState")]
	internal static extern RFIDResults RFID_SetPowerNegotiationState([In] IntPtr readerHandle, [In] bool enable);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetUSBOperationMode")]
	internal static extern RFIDResults RFID_SetUSBOperationMode([In] IntPtr readerHandle, [In][Out] ref UsbModeNative usbMode);

	/// <summary>
	/// debounceTime is a uint read through a pointer, and RFID_SetGPIDebounceTime takes the same
	/// uint by value; both pass reserved through unchanged.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetGPIDebounceTime")]
	internal static extern RFIDResults RFID_GetGPIDebounceTime([In] IntPtr readerHandle, [In][Out] ref uint debounceTime, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetGPIDebounceTime")]
	internal static extern RFIDResults RFID_SetGPIDebounceTime([In] IntPtr readerHandle, [In] uint debounceTime, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetUserLED")]
	internal static extern RFIDResults RFID_SetUserLED([In] IntPtr readerHandle, [In] ref LedInfoNative ledInfo);

	/// <summary>
	/// CharSet.Auto on a DllImport governs only string parameters and name lookup; text fields
	/// inside ReaderInfoNative follow the CharSet of that struct's own layout.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetReaderInfo")]
	internal static extern RFIDResults RFID_GetReaderInfo([In] IntPtr readerHandle, [In][Out] ref ReaderInfoNative readerInfo);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetReaderInfo")]
	internal static extern RFIDResults RFID_SetReaderInfo([In] IntPtr readerHandle, [In] ref ReaderInfoNative readerInfo);

	/// <summary>
	/// powerOn comes back through a pointer to the caller's bool, and the setter takes the same
	/// flag by value.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetRadioPowerState")]
	internal static extern RFIDResults RFID_GetRadioPowerState([In] IntPtr readerHandle, [In][Out] ref bool powerOn);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetRadioPowerState")]
	internal static extern RFIDResults RFID_SetRadioPowerState([In] IntPtr readerHandle, [In] bool powerOn);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetSledBatteryStatus")]
	internal static extern RFIDResults RFID_GetSledBatteryStatus([In] IntPtr readerHandle, [In][Out] ref SledBatteryInfo batteryInfo);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetSystemInfo")]
	internal static extern RFIDResults RFID_GetSystemInfo([In] IntPtr readerHandle, [In][Out] ref ReaderSystemInfoNative systemInfo);

	/// <summary>
	/// serviceId is an enum passed by value, and healthStatus is an enum written through a pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetHealthStatus")]
	internal static extern RFIDResults RFID_GetHealthStatus([In] IntPtr readerHandle, [In] SERVICE_ID serviceId, [In][Out] ref HEALTH_STATUS healthStatus, [In] IntPtr reserved);

	/// <summary>
	/// The LLRP connection config is copied both ways on this getter and only inward on the setter.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetLLRPConnectionConfig")]
	internal static extern RFIDResults RFID_GetLLRPConnectionConfig([In] IntPtr readerHandle, [In][Out] ref LlrpConnectionConfigNative connectionConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetLLRPConnectionConfig")]
	internal static extern RFIDResults RFID_SetLLRPConnectionConfig([In] IntPtr readerHandle, [In] ref LlrpConnectionConfigNative connectionConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_InitiateLLRPConnectionFromReader")]
	internal static extern RFIDResults RFID_InitiateLLRPConnectionFromReader([In] IntPtr readerHandle, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_DisconnectLLRPConnectionFromReader")]
	internal static extern RFIDResults RFID_DisconnectLLRPConnectionFromReader([In] IntPtr readerHandle);

	/// <summary>
	/// traceLevel is a plain uint; its values are not defined in these declarations.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetTraceLevel")]
	internal static extern RFIDResults RFID_SetTraceLevel([In] IntPtr readerHandle, [In] uint traceLevel);

	/// <summary>
	/// The returned native text is copied into a managed string, and the marshaller then frees the
	/// returned pointer with CoTaskMemFree, so the library must hand back memory that call can
	/// release.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetErrorDescription")]
	internal static extern string RFID_GetErrorDescription([In] RFIDResults errorCode);

	/// <summary>
	/// This export differs from the one above only in the case of its name. Entry-point lookup is
	/// case-sensitive, so both names must be kept exactly as they are. description is a formatted
	/// class, so it goes as a pointer to its layout and [In][Out] copies the filled text back.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "rfid_GetErrorDescription")]
	internal static extern RFIDResults rfid_GetErrorDescription([In] RFIDResults errorCode, [In][Out] ErrorDescription description);

	/// <summary>
	/// ErrorInfo is read per reader handle, while the two error-description calls above take only a
	/// result code.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetLastErrorInfo")]
	internal static extern RFIDResults RFID_GetLastErrorInfo([In] IntPtr readerHandle, [In][Out] ref ErrorInfo errorInfo);

	/// <summary>
	/// The NXP tag calls follow the tag-access layout of RFID_Write: tag ID pointer and length, a
	/// parameter struct passed [In] by reference, then filter, antenna and reserved pointers.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPSetEAS")]
	internal static extern RFIDResults RFID_NXPSetEAS([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref EasStateAccess easParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPReadProtect")]
	internal static extern RFIDResults RFID_NXPReadProtect([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref NxpReadProtectAccess readProtectParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// This reset takes no tag ID, length or access filter, only the parameter struct, antenna info
	/// and reserved.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPResetReadProtect")]
	internal static extern RFIDResults RFID_NXPResetReadProtect([In] IntPtr readerHandle, [In] ref NxpResetReadProtectAccess resetParams, [In] IntPtr antennaInfo, [In] IntPtr reserved);

	/// <summary>
	/// tagData is caller-supplied memory for the outcome of the configuration change.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPChangeConfig")]
	internal static extern RFIDResults RFID_NXPChangeConfig([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] ref ChangeConfigAccess changeConfigParams, [In] IntPtr accessFilter, [In] IntPtr antennaInfo, [In] IntPtr tagData, [In] IntPtr reserved);

	/// <summary>
	/// The duty cycle is an index into the reader's duty cycle values, held in a ushort.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetDutyCycle")]
	internal static extern RFIDResults RFID_GetDutyCycle([In] IntPtr readerHandle, [In][Out] ref ushort dutyCycleIndex, [In] IntPtr reserved);

	/// <summary>
	/// Takes the same ushort index by value that RFID_GetDutyCycle reads back.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetDutyCycle")]
	internal static extern RFIDResults RFID_SetDutyCycle([In] IntPtr readerHandle, [In] ushort dutyCycleIndex, [In] IntPtr reserved);

	/// <summary>
	/// Takes a tag ID and its length but no parameter struct or access filter; the bytes behind
	/// tagId must stay valid for the call.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PerformTagLocationing")]
	internal static extern RFIDResults RFID_PerformTagLocationing([In] IntPtr readerHandle, [In] IntPtr tagId, [In] uint tagIdLength, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StopTagLocationing")]
	internal static extern RFIDResults RFID_StopTagLocationing([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PerformNXPEASScan")]
	internal static extern RFIDResults RFID_PerformNXPEASScan([In] IntPtr readerHandle, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_StopNXPEASScan")]
	internal static extern RFIDResults RFID_StopNXPEASScan([In] IntPtr readerHandle);

	/// <summary>
	/// The Fujitsu and Impinj calls carry no direction attributes, so each ref struct is marshalled
	/// in and out by default, unlike the [In] ref parameter structs of the other access calls.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuChangeWordLock")]
	internal static extern RFIDResults RFID_FujitsuChangeWordLock(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuChangeWordLockAccess lockParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuChangeBlockLock")]
	internal static extern RFIDResults RFID_FujitsuChangeBlockLock(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuChangeBlockLockAccess lockParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	/// <summary>
	/// tagData points to caller-owned memory that the native side fills with the lock state.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuReadBlockLock")]
	internal static extern RFIDResults RFID_FujitsuReadBlockLock(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuReadBlockLockAccess readParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr tagData, IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuChangeBlockOrAreaGroupPassword")]
	internal static extern RFIDResults RFID_FujitsuChangeBlockOrAreaGroupPassword(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref ChangePasswordAccess passwordParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	/// <summary>
	/// As with the read-lock call above, tagData must point to memory the caller supplies.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuBurstWrite")]
	internal static extern RFIDResults RFID_FujitsuBurstWrite(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref BurstWriteAccess writeParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr tagData, IntPtr reserved);

	/// <summary>
	/// Like the burst write, this call takes a tagData pointer before reserved.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuBurstErase")]
	internal static extern RFIDResults RFID_FujitsuBurstErase(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref BurstEraseAccess eraseParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr tagData, IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuAreaReadLock")]
	internal static extern RFIDResults RFID_FujitsuAreaReadLock(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuAreaReadLockAccess lockParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuAreaWriteLock")]
	internal static extern RFIDResults RFID_FujitsuAreaWriteLock(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuAreaWriteLockAccess lockParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_FujitsuAreaWriteLockWOPassword")]
	internal static extern RFIDResults RFID_FujitsuAreaWriteLockWOPassword(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref FujitsuAreaWriteLockWoPasswordAccess lockParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	/// <summary>
	/// tagData receives the output of the read, in caller-supplied memory.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_ImpinjQTRead")]
	internal static extern RFIDResults RFID_ImpinjQTRead(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref QtReadAccess readParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr tagData, IntPtr reserved);

	/// <summary>
	/// Unlike RFID_ImpinjQTRead, this write takes no tagData pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_ImpinjQTWrite")]
	internal static extern RFIDResults RFID_ImpinjQTWrite(IntPtr readerHandle, IntPtr tagId, uint tagIdLength, ref QtWriteAccess writeParams, IntPtr accessFilter, IntPtr antennaInfo, IntPtr reserved);

	/// <summary>
	/// zoneConfig is [In] only; RFID_DeleteZone takes the same ushort zoneId.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_AddZone")]
	internal static extern RFIDResults RFID_AddZone([In] IntPtr readerHandle, [In] ushort zoneId, [In] ref ZoneConfigNative zoneConfig, [In] IntPtr reserved);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_DeleteZone")]
	internal static extern RFIDResults RFID_DeleteZone([In] IntPtr readerHandle, [In] ushort zoneId, [In] IntPtr reserved);

	/// <summary>
	/// Adds a zoneSequence pointer between trigger info and reserved, otherwise matching the
	/// argument order of RFID_PerformInventory.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_PerformZoneInventory")]
	internal static extern RFIDResults RFID_PerformZoneInventory([In] IntPtr readerHandle, [In] IntPtr postFilter, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] IntPtr zoneSequence, [In] IntPtr reserved);

	/// <summary>
	/// handles is pinned and passed as a pointer to its first element, so count must not exceed its
	/// Length; waitAll crosses as a four-byte BOOL and the uint result is returned without
	/// interpretation.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_WaitForMultipleObjects")]
	internal static extern uint rfidUtils_WaitForMultipleObjects(uint count, IntPtr[] handles, bool waitAll, uint timeoutMs);

	/// <summary>
	/// No CharSet is set here, so name is marshalled with the default Ansi character set, unlike
	/// the CharSet.Auto strings elsewhere in this class; manualReset and initialState are plain
	/// ints rather than bool.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_CreateEvent")]
	internal static extern IntPtr rfidUtils_CreateEvent(IntPtr eventAttributes, int manualReset, int initialState, string name);

	/// <summary>
	/// Returns the raw int, unlike rfidUtils_CloseHandle, whose result is converted to bool.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_SetEvent")]
	internal static extern int rfidUtils_SetEvent(IntPtr eventHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_ResetEvent")]
	internal static extern int rfidUtils_ResetEvent(IntPtr eventHandle);

	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_WaitForSingleObject")]
	internal static extern uint rfidUtils_WaitForSingleObject(IntPtr eventHandle, uint timeoutMs);

	/// <summary>
	/// The bool return is read as a four-byte BOOL, so any nonzero result becomes true.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "rfidUtils_CloseHandle")]
	internal static extern bool rfidUtils_CloseHandle(IntPtr handle);

	/// <summary>
	/// compensation goes as a raw pointer with nothing copied, and antennaCount is passed alongside
	/// it as a ushort; the caller lays out the memory behind the pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetCableLossCompensation")]
	internal static extern RFIDResults RFID_SetCableLossCompensation(IntPtr readerHandle, ushort antennaCount, IntPtr compensation);

	/// <summary>
	/// With no direction attributes the ref struct is copied in and out; the getter takes one
	/// CABLE_LOSS_COMPENSATION struct where the setter takes a pointer and a count.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_GetCableLossCompensation")]
	internal static extern RFIDResults RFID_GetCableLossCompensation(IntPtr readerHandle, ref CABLE_LOSS_COMPENSATION compensation);

	/// <summary>
	/// The region list is copied both ways; RFID_GetRegionStandardList also needs a region name,
	/// and RFID_SetActiveRegion takes both a region and a standard name.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetSupportedRegionList")]
	internal static extern RFIDResults RFID_GetSupportedRegionList([In] IntPtr readerHandle, [In][Out] ref NativeRegionList regionList);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetRegionStandardList")]
	internal static extern RFIDResults RFID_GetRegionStandardList([In] IntPtr readerHandle, [In] string regionName, [In][Out] ref NativeStandardList standardList);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetActiveRegion")]
	internal static extern RFIDResults RFID_SetActiveRegion([In] IntPtr readerHandle, [In] string regionName, [In] string standardName);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetActiveRegionInfo")]
	internal static extern RFIDResults RFID_GetActiveRegionInfo([In] IntPtr readerHandle, [In][Out] ref ActiveRegionInfoNative regionInfo);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetActiveRegionStandardInfo")]
	internal static extern RFIDResults RFID_GetActiveRegionStandardInfo([In] IntPtr readerHandle, [In][Out] ref CommunicationStandardInfoNative standardInfo);

	/// <summary>
	/// PasswordChangeInfo goes with [In] only, so nothing the library writes into it is copied
	/// back.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ChangePassword")]
	internal static extern RFIDResults RFID_ChangePassword([In] IntPtr readerHandle, [In] ref PasswordChangeInfo passwordInfo);

	/// <summary>
	/// The hopping flag is a byte, so it crosses as exactly one byte; channelList is a raw pointer
	/// the caller lays out.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_SetFrequencySetting")]
	internal static extern RFIDResults RFID_SetFrequencySetting([In] IntPtr readerHandle, [In] byte enableFrequencyHopping, [In] IntPtr channelList);

	/// <summary>
	/// brandId is the last parameter, after the trigger info. Keep the argument order exactly as the
	/// native export declares it.
	/// </summary>
	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPBrandCheck")]
	internal static extern RFIDResults RFID_NXPBrandCheck([In] IntPtr readerHandle, [In] IntPtr postFilter, [In] IntPtr antennaInfo, [In] IntPtr triggerInfo, [In] ushort brandId);

	[DllImport("rfidapi32pc.dll", EntryPoint = "RFID_NXPStopBrandCheck")]
	internal static extern RFIDResults RFID_NXPStopBrandCheck([In] IntPtr readerHandle);

	/// <summary>
	/// activationId and serverUrl are UTF-16 strings on Windows, followed by commit as a bool by
	/// value.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_AcquireLicenseOnLine")]
	internal static extern RFIDResults RFID_AcquireLicenseOnLine([In] IntPtr readerHandle, [In] string activationId, [In] string serverUrl, [In] bool commit);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_AcquireLicenseOffLine")]
	internal static extern RFIDResults RFID_AcquireLicenseOffLine([In] IntPtr readerHandle, [In] string licenseFilePath, [In] bool commit);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ReturnLicense")]
	internal static extern RFIDResults RFID_ReturnLicense([In] IntPtr readerHandle, [In] string activationId, [In] string serverUrl);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetAvailableLicenses")]
	internal static extern RFIDResults RFID_GetAvailableLicenses([In] IntPtr readerHandle, [In][Out] ref AvailableLicenses licenses);

	/// <summary>
	/// useDefault comes before cloudConfig; a null cloudConfig reaches the library as a null
	/// pointer.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_EnrollToCloud")]
	internal static extern RFIDResults RFID_EnrollToCloud([In] IntPtr readerHandle, [In] bool useDefault, [In] string cloudConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_DisEnrollFromCloud")]
	internal static extern RFIDResults RFID_DisEnrollFromCloud([In] IntPtr readerHandle, [In] string cloudConfig);

	/// <summary>
	/// isEnrolled here and isConnected below are read back through pointers to the caller's bool.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_IsEnrolledToCloud")]
	internal static extern RFIDResults RFID_IsEnrolledToCloud([In] IntPtr readerHandle, [In][Out] ref bool isEnrolled);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_ConnectToCloud")]
	internal static extern RFIDResults RFID_ConnectToCloud([In] IntPtr readerHandle);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_IsConnectedToCloud")]
	internal static extern RFIDResults RFID_IsConnectedToCloud([In] IntPtr readerHandle, [In][Out] ref bool isConnected);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_DisconnectFromCloud")]
	internal static extern RFIDResults RFID_DisconnectFromCloud([In] IntPtr readerHandle);

	/// <summary>
	/// This getter, the setter and RFID_SetDHCPConfig all take the same NetworkConfig struct with
	/// [In][Out], so each can write values back.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetNetworkInterfaceSettings")]
	internal static extern RFIDResults RFID_GetNetworkInterfaceSettings([In] IntPtr readerHandle, [In][Out] ref NetworkConfig networkConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetNetworkInterfaceSettings")]
	internal static extern RFIDResults RFID_SetNetworkInterfaceSettings([In] IntPtr readerHandle, [In][Out] ref NetworkConfig networkConfig);

	/// <summary>
	/// BluetoothSettings is copied both ways on this getter and only inward on RFID_SetBTConfig.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetBTConfig")]
	internal static extern RFIDResults RFID_GetBTConfig([In] IntPtr readerHandle, [In][Out] ref BluetoothSettings bluetoothConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetBTConfig")]
	internal static extern RFIDResults RFID_SetBTConfig([In] IntPtr readerHandle, [In] ref BluetoothSettings bluetoothConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetDHCPConfig")]
	internal static extern RFIDResults RFID_SetDHCPConfig([In] IntPtr readerHandle, [In][Out] ref NetworkConfig networkConfig);

	/// <summary>
	/// queryDefault is a trailing bool by value; serialConfig is copied both ways, here and on
	/// RFID_SetSerialConfig.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetSerialConfig")]
	internal static extern RFIDResults RFID_GetSerialConfig([In] IntPtr readerHandle, [In][Out] ref SerialPortConfigNative serialConfig, [In] bool queryDefault);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetSerialConfig")]
	internal static extern RFIDResults RFID_SetSerialConfig([In] IntPtr readerHandle, [In][Out] ref SerialPortConfigNative serialConfig);

	/// <summary>
	/// The managed name drops the RFID_ prefix while EntryPoint keeps it; binding uses only the
	/// EntryPoint string, so the method can be renamed freely but the string cannot.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetWirelessList")]
	internal static extern RFIDResults GetWirelessList([In] IntPtr readerHandle, [In][Out] ref WifiScanResult scanResult);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetWirelessProperties")]
	internal static extern RFIDResults GetWirelessProperties([In] IntPtr readerHandle, [In][Out] ref WifiConnectionStatus connectionStatus);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetWirelessConfigParameters")]
	internal static extern RFIDResults GetWirelessConfigParameters([In] IntPtr readerHandle, [In][Out] ref WirelessConfigInfo wirelessConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetWirelessNetwork")]
	internal static extern RFIDResults RFID_SetWirelessNetwork([In] IntPtr readerHandle, [In][Out] ref WirelessConfigInfo wirelessConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_DisconnectWireless")]
	internal static extern RFIDResults RFID_DisconnectWireless([In] IntPtr readerHandle);

	/// <summary>
	/// The export is spelled Uncommited while the managed name says Uncommitted; only the
	/// EntryPoint spelling has to match the library.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetUncommitedConfigChangesDescription")]
	internal static extern RFIDResults GetUncommittedConfigChangesDescription([In] IntPtr readerHandle, [In][Out] ref PendingChangesInfo pendingChanges);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetLLRPConnectionStatus")]
	internal static extern RFIDResults RFID_GetLLRPConnectionStatus([In] IntPtr readerHandle, [In][Out] ref ClientConnectionStatus connectionStatus);

	/// <summary>
	/// Two structs are filled in one call, while RFID_SetFXConnectConfig takes only the first of
	/// them.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetFXConnectConfig")]
	internal static extern RFIDResults GetFxConnectConfig([In] IntPtr readerHandle, [In][Out] ref ReaderOutputConfig outputConfig, [In][Out] ref PowerValueTable powerTable);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_SetFXConnectConfig")]
	internal static extern RFIDResults RFID_SetFXConnectConfig([In] IntPtr readerHandle, [In][Out] ref ReaderOutputConfig outputConfig);

	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_GetDeviceInfo")]
	internal static extern RFIDResults RFID_GetDeviceInfo([In] IntPtr readerHandle, [In][Out] ref ReaderDeviceInfo deviceInfo);

	/// <summary>
	/// A separate export from RFID_ResetConfigToFactoryDefaults, taking only the handle.
	/// </summary>
	[DllImport("rfidapi32pc.dll", CharSet = CharSet.Auto, EntryPoint = "RFID_FactoryReset")]
	internal static extern RFIDResults RFID_FactoryReset([In] IntPtr readerHandle);
}
