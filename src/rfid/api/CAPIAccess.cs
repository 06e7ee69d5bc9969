/*
 * Declares the managed entry points into the native reader library rfidapi32pc.dll through
 * P/Invoke, covering connection, reader configuration, GPIO, event notification, inventory and RF
 * survey, tag access, access sequences, reader management, vendor-specific tag commands, zone
 * inventory and wait-handle helpers. Most calls report success or failure through a returned
 * RFIDResults value rather than by throwing, so every caller has to check that value itself. Calls
 * whose first parameter is named readerHandle work on a handle that comes back through
 * RFID_Connect or RFID_AcceptConnection, while calls taking readerManagementHandle work on the
 * handle written by RFID_Login. Buffers passed as IntPtr are native memory the marshaler neither
 * allocates nor frees, whereas ref structs are copied or pinned by the runtime according to their
 * In and Out attributes.
 */
using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    // P/Invoke class declarations
    internal class CAPIAccess
    {
        /// <summary>
        ///  MAX_PATH Constant
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// NUM_LOCK_DATA_FIELDS Constant
        /// </summary>
        private const int NUM_LOCK_DATA_FIELDS = 5;

        // constant for the RFID Library name
        private const string RFIDLibraryName = "rfidapi32pc.dll";

        /// <summary>
        /// pReaderHandle is a ref to a blittable IntPtr, so the runtime passes the caller's
        /// variable's address directly and any handle the library writes lands there even though
        /// the parameter is marked only [In]. pHostName is marshaled with the CharSet.Auto
        /// encoding, and lpConnectInfo crosses as a raw pointer that the caller prepares.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_Connect([In] ref IntPtr pReaderHandle,
                                                        [In] string pHostName,
                                                        [In] uint port,
                                                        [In] uint timeOut,
                                                        [In] IntPtr lpConnectInfo);

        /// <summary>
        /// The handle goes in by value, so no new handle can come back through this call; the
        /// outcome is reported only by the RFIDResults value.
        /// </summary>
        [DllImport(RFIDLibraryName, EntryPoint = "RFID_Reconnect", CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_Reconnect([In] IntPtr readerHandle);
        
        /// <summary>
        /// As with RFID_Connect, the resulting handle arrives through the ref IntPtr. readerSocket
        /// is fixed at 64 bits whatever the process bitness, unlike the pointer-sized IntPtr
        /// arguments, and lpServerInfo and rsvd pass through unchanged.
        /// </summary>
        [DllImport(RFIDLibraryName, EntryPoint = "RFID_AcceptConnection", CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_AcceptConnection([In] ref IntPtr pReaderHandle,
                                                                 [In] UInt64 readerSocket,
                                                                 [In] IntPtr lpServerInfo,
                                                                 [In] IntPtr rsvd);
        
        /// <summary>
        /// The handle is passed by value, so the caller's variable keeps its old value after this
        /// returns and clearing it is left to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Disconnect([In] IntPtr readerHandle);

        /* device param commands */
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetDllVersionInfo([In, Out] ref VERSION_INFO versionInfo);

        /// <summary>
        /// [In, Out] ref lets the caller pre-set fields of READER_CAPS and get the filled structure
        /// back; for a struct that needs marshaling the runtime copies it out to native memory and
        /// back again around the call.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderCaps([In] IntPtr readerHandle,
                                                              [In, Out] ref READER_CAPS readerCaps);
        
        /// <summary>
        /// antennaID is a 16-bit unsigned value that selects what the statistics refer to; results
        /// are written back into the READER_STATS instance the caller passed.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderStats([In] IntPtr readerHandle,
                                                               [In] ushort antennaID,
                                                               [In, Out] ref READER_STATS readerStats);

        /// <summary>
        /// Takes only the handle, so unlike RFID_GetReaderStats there is no antenna argument to
        /// narrow what is cleared.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ClearReaderStats([In] IntPtr readerHandle);

        /// <summary>
        /// The three ushort outputs are passed as pointers to the caller's variables and are
        /// written in place, in the order receive sensitivity, transmit power, transmit frequency.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetAntennaConfig([In] IntPtr readerHandle,
                                                                 [In] ushort antennaID,
                                                                 [In, Out] ref ushort pReceiveSensitivityIndex,
                                                                 [In, Out] ref ushort pTransmitPowerIndex,
                                                                 [In, Out] ref ushort pTransmitFrequencyIndex);
        
        /// <summary>
        /// Takes the same three ushort values in the same order as RFID_GetAntennaConfig, but by
        /// value, so values read with the getter can be passed back unchanged or edited one at a
        /// time.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetAntennaConfig([In] IntPtr readerHandle,
                                                                 [In] ushort antennaID,
                                                                 [In] ushort receiveSensitivityIndex,
                                                                 [In] ushort transmitPowerIndex,
                                                                 [In] ushort transmitFrequencyIndex);

        /// <summary>
        /// ANTENNA_RF_CONFIG is passed [In] by reference: its address crosses, but for a struct
        /// needing marshaling nothing the library writes is copied back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetAntennaRfConfig([In] IntPtr readerHandle,
                                                    [In] ushort antennaID,
                                                    [In] ref ANTENNA_RF_CONFIG antennaRfConfig);

        /// <summary>
        /// Uses the same struct and antennaID key as RFID_SetAntennaRfConfig but marked [In, Out],
        /// so the filled values are copied back into the caller's instance.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetAntennaRfConfig([In] IntPtr readerHandle,
                                                                   [In] ushort antennaID,
                                                                   [In, Out] ref ANTENNA_RF_CONFIG antennaRfConfig);
        /// <summary>
        /// pbEnable is a C# bool, which by default marshals as a 4-byte Win32 BOOL, so any nonzero
        /// value written by the library reads back as true. pAntennaGain is a uint written in
        /// place.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetPhysicalAntennaProperties([In] IntPtr readerHandle,
                                                                             [In] ushort antennaID,
                                                                             [In, Out] ref bool pbEnable,
                                                                             [In, Out] ref uint pAntennaGain);
        /// <summary>
        /// Only the handle crosses; the call returns a status and hands back no configuration data.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ResetConfigToFactoryDefaults([In] IntPtr readerHandle);

        /// <summary>
        /// rsvd is an untyped pointer-sized slot carried through exactly as the caller supplies it.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr rsvd);

        /// <summary>
        /// pSaveStatus is a single byte written in place; it is returned as a raw byte and is not
        /// mapped to any enum in this declaration.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetSaveLlrpConfigStatus([In] IntPtr readerHandle,
                                                                        [In, Out] ref byte pSaveStatus);

        /// <summary>
        /// gpoState is a byte rather than a bool, so it crosses as exactly one byte with no
        /// widening to a 4-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetGPOState([In] IntPtr readerHandle,
                                                            [In] uint portNumber,
                                                            [In] byte gpoState);

        /// <summary>
        /// Reads the state back into a byte by reference, matching the one-byte form that
        /// RFID_SetGPOState takes.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPOState([In] IntPtr readerHandle,
                                                            [In] uint portNumber,
                                                            [In, Out] ref byte pGPOState);

        /// <summary>
        /// Two outputs per call for the given port: a raw state byte and a GPI_PORT_STATE value,
        /// both written into the caller's variables.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPIState([In] IntPtr readerHandle,
                                                            [In] uint portNumber,
                                                            [In, Out] ref byte pGPIState,
                                                            [In, Out] ref GPI_PORT_STATE pState);

        /// <summary>
        /// gpiEnable follows the same one-byte convention as the GPO calls, so it is not subject to
        /// bool marshaling.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_EnableGPIPort([In] IntPtr readerHandle,
                                                              [In] uint portNumber,
                                                              [In] byte gpiEnable);
        /// <summary>
        /// The SINGULATION_CONTROL instance for the given antennaID is filled by the library and
        /// copied back to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetSingulationControl([In] IntPtr readerHandle, 
            [In] ushort antennaID,
            [In, Out] ref SINGULATION_CONTROL pSingulationControl);

        /// <summary>
        /// Takes the same struct type as RFID_GetSingulationControl but [In] only, so an instance
        /// read with the getter can be edited and passed back for the same antennaID; nothing is
        /// copied back here.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetSingulationControl([In] IntPtr readerHandle,
            [In] ushort antennaID,
            [In] ref SINGULATION_CONTROL pSingulationControl);
        
        /* Get RF Paramaters for a antenna port */
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRFMode([In] IntPtr readerHandle,
            [In] ushort antennaID,
            [In, Out] ref uint pRfModeTableIndex,
            [In, Out] ref uint pTari);

        /* Set RF Mode params for the antenna port */
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetRFMode([In] IntPtr readerHandle, 
            [In] ushort antennaID,
            [In] uint rfModeTableIndex, 
            [In] uint tari);

        /// <summary>
        /// notifyObject crosses as a raw pointer-sized value; the marshaler does not track or keep
        /// alive anything it refers to, so its lifetime is entirely the caller's responsibility.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_RegisterEventNotification([In] IntPtr readerHandle,
                                                                           [In] RFID_EVENT_TYPE eventType,
                                                                           [In] IntPtr notifyObject);

        /// <summary>
        /// The layout behind pEventParams is not described by this declaration; the eventType
        /// argument is the only thing that tells the library which kind of parameters the pointer
        /// refers to.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetEventNotificationParams([In] IntPtr readerHandle,
                                                                           [In] RFID_EVENT_TYPE eventType,
                                                                           [In] IntPtr pEventParams);

        /// <summary>
        /// Keyed only by the handle and eventType, so no notify object is passed back in; one call
        /// covers that event type on that handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeregisterEventNotification([In] IntPtr readerHandle,
                                                                             [In] RFID_EVENT_TYPE eventType);

        /// <summary>
        /// pEventData is passed by value, so the [Out] marking cannot change the pointer itself;
        /// any event data lands in the memory it points to, which the caller must supply
        /// beforehand.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetEventData([In] IntPtr readerHandle,
                                                              [In] RFID_EVENT_TYPE eventType,
                                                              [Out] IntPtr pEventData);

        /// <summary>
        /// lpPreFilter is a pointer to a caller-built native filter. pFilterIndex is a uint written
        /// in place, the same type as the filterIndex that RFID_DeletePreFilter accepts.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_AddPreFilter([In] IntPtr readerHandle,
                                                             [In] ushort antennaID,
                                                             [In] IntPtr lpPreFilter,
                                                             [In, Out] ref uint pFilterIndex);
        
        /// <summary>
        /// Needs both antennaID and filterIndex; neither value is range-checked on the managed side
        /// before it crosses.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeletePreFilter([In] IntPtr readerHandle, 
                                                                [In] ushort antennaID,
                                                                [In] uint filterIndex);

        /// <summary>
        /// [In] ref passes the address of TAG_STORAGE_SETTINGS; values written by the library are
        /// not copied back into a struct that needs marshaling.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTagStorageSettings([In] IntPtr readerHandle,
                                                                      [In] ref TAG_STORAGE_SETTINGS lpTagStorageSettings);

        /// <summary>
        /// Same struct as the setter but [In, Out], so one instance can serve a read-modify-write
        /// round trip with RFID_SetTagStorageSettings.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetTagStorageSettings([In] IntPtr readerHandle,
                                                                      [In, Out] ref TAG_STORAGE_SETTINGS lpTagStorageSettings);
        
        /// <summary>
        /// Returns a raw native pointer instead of an RFIDResults status, so the returned value
        /// itself is the only sign of the outcome. The marshaler hands the pointer back untouched
        /// and nothing on the managed side frees it.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern IntPtr RFID_AllocateTag([In] IntPtr readerHandle);

        /// <summary>
        /// Same shape as RFID_AllocateTag: a raw pointer with no status code and no managed
        /// ownership of the memory behind it.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern IntPtr RFID_AllocateRFSurvey([In] IntPtr readerHandle);

        /// <summary>
        /// Takes the reader handle together with the buffer pointer; nothing here checks where that
        /// pointer came from.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpTagData);

        /// <summary>
        /// Same pattern as RFID_DeallocateTag, taking the reader handle and a survey buffer
        /// pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr pRFSurveyData);

        /// <summary>
        /// The post-filter, antenna, trigger and reserved arguments are all raw pointers that cross
        /// unchanged, so building the native structures they point to is left to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformInventory([In] IntPtr readerHandle,
                                                                 [In] IntPtr lpPostFilter,
                                                                 [In] IntPtr lpAntennaInfo,
                                                                 [In] IntPtr lpTriggerInfo,
                                                                 [In] IntPtr rsvd);

        /// <summary>
        /// Takes only the handle; the result of stopping is reported only through RFIDResults.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopInventory([In] IntPtr readerHandle);

        /// <summary>
        /// lpTagData is passed by value, so results land in the buffer it points to rather than in
        /// the IntPtr; the [Out] marking does not change that.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetReadTag([In] IntPtr readerHandle, [Out] IntPtr lpTagData);

        /// <summary>
        /// Same by-value pointer rule as RFID_GetReadTag: survey data is written into the
        /// caller-supplied buffer behind lpRFSurveyData.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRFSurvey([In] IntPtr readerHandle, [Out] IntPtr lpRFSurveyData);
        
        /// <summary>
        /// An IntPtr array is blittable, so it is pinned and passed as a pointer to its first
        /// element with no length of its own; tagCountRequested is the only size the library sees,
        /// so it must not exceed the array length. tagCountReturned is written in place: requesting
        /// 10 with a 10-slot array might return 3, and then only entries 0 to 2 carry results.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_GetReadTags([In] IntPtr readerHandle, 
                                                            [In] uint tagCountRequested,
                                                            [Out] IntPtr[] lpTagDataArray,
                                                            [In, Out] ref uint tagCountReturned);
        
        /// <summary>
        /// Same batch pattern as rfid_GetReadTags: the pinned array carries no length,
        /// dataCountRequested is the only size passed, and dataCountReturned reports how many
        /// entries were filled.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_GetRfSurveyData([In] IntPtr readerHandle,
                                                                [In] uint dataCountRequested,
                                                                [Out] IntPtr[] lpRfSurveyDataArray,
                                                                [In, Out] ref uint dataCountReturned);

        /// <summary>
        /// The array is pinned and tagCount, not the array length, decides how many entries are
        /// handed over, so passing the tagCountReturned from rfid_GetReadTags keeps the count in
        /// step with the filled entries.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_DeallocateTags([In] IntPtr readerHandle,
                                                               [In] IntPtr[] lpTagDataArray,
                                                               [In] uint tagCount);

        /// <summary>
        /// Same count-driven array rule as rfid_DeallocateTags, with dataCount telling the library
        /// how many pinned entries to take.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_DeallocateRfSurveyData([In] IntPtr readerHandle,
                                                               [In] IntPtr[] pRFSurveyData,
                                                               [In] uint dataCount);
        
        /// <summary>
        /// startFrequency and endFrequency are plain uints passed by value; their units and their
        /// relative order are not checked on the managed side. The stop trigger is a raw pointer
        /// like the other trigger arguments.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StartRFSurvey([In] IntPtr readerHandle,
                                                              [In] ushort antennaID,
                                                              [In] IntPtr lpRfSurveyStopTriggerInfo,
                                                              [In] uint startFrequency,
                                                              [In] uint endFrequency,
                                                              [In] IntPtr rsvd);

        /// <summary>
        /// Takes only the handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopRFSurvey([In] IntPtr readerHandle);

        /// <summary>
        /// rsvd is a pointer-sized slot carried through untouched.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PurgeTags([In] IntPtr readerHandle, [In] IntPtr rsvd);

        /// <summary>
        /// pTagID and tagIDLength travel separately: the pointer carries no length, so tagIDLength
        /// is the only size the library has for the ID bytes. READ_ACCESS_PARAMS goes in by
        /// reference, and the read result lands in the buffer lpTagData points to because that
        /// IntPtr is itself passed by value.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Read([In] IntPtr readerHandle,
                                                     [In] IntPtr pTagID,
                                                     [In] uint tagIDLength,
                                                     [In] ref READ_ACCESS_PARAMS lpReadAccessParams,
                                                     [In] IntPtr lpAccessFilter,
                                                     [In] IntPtr lpAntennaInfo,
                                                     [Out] IntPtr lpTagData,
                                                     [In] IntPtr rsvd);
        
        /// <summary>
        /// Same tag ID, access filter and antenna argument order as RFID_Read, but with no tag data
        /// buffer, so only the RFIDResults value reports the outcome.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Write([In] IntPtr readerHandle,
                                                      [In] IntPtr pTagID,
                                                      [In] uint tagIDLength,
                                                      [In] ref WRITE_ACCESS_PARAMS lpWriteAccessParams,
                                                      [In] IntPtr lpAccessFilter,
                                                      [In] IntPtr lpAntennaInfo,
                                                      [In] IntPtr rsvd);

        /// <summary>
        /// Unlike RFID_Write it takes WRITE_SPECIFIC_FIELD_ACCESS_PARAMS and has no lpAccessFilter
        /// argument, so only the tag ID and antenna info narrow which tag is targeted.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteTagID([In] IntPtr readerHandle, 
                                                       [In] IntPtr pTagID, 
                                                       [In] uint tagIDLength, 
                                                       [In] ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS 
                                                       lpWriteSpecificFieldAccessParams,
                                                       [In] IntPtr lpAntennaInfo, 
                                                       [In] IntPtr rsvd);

        /* Write kill password */
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteKillPassword([In] IntPtr readerHandle, 
                                                                    [In] IntPtr pTagID, 
                                                                    [In] uint tagIDLength, 
                                                                    [In] ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS 
                                                                    lpWriteSpecificFieldAccessParams,
                                                                    [In] IntPtr lpAntennaInfo, 
                                                                    [In] IntPtr rsvd);
        
        /* Write access password */
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteAccessPassword([In] IntPtr readerHandle, 
                                                                    [In] IntPtr pTagID, 
                                                                    [In] uint tagIDLength, 
                                                                    [In] ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS 
                                                                    lpWriteSpecificFieldAccessParams,
                                                                    [In] IntPtr lpAntennaInfo, 
                                                                    [In] IntPtr rsvd);

        /// <summary>
        /// Argument list matches RFID_Write apart from the parameter struct, which here is
        /// KILL_ACCESS_PARAMS passed in by reference.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Kill([In] IntPtr readerHandle,
                                                     [In] IntPtr pTagID,
                                                     [In] uint tagIDLength,
                                                     [In] ref KILL_ACCESS_PARAMS lpKillParams,
                                                     [In] IntPtr lpAccessFilter,
                                                     [In] IntPtr lpAntennaInfo,
                                                     [In] IntPtr rsvd);

        /// <summary>
        /// Same argument order as RFID_Kill, with LOCK_ACCESS_PARAMS in place of the kill
        /// parameters and no tag data buffer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Lock([In] IntPtr readerHandle,
                                                     [In] IntPtr pTagID,
                                                     [In] uint tagIDLength,
                                                     [In] ref LOCK_ACCESS_PARAMS lpLockAccessParams,
                                                     [In] IntPtr lpAccessFilter,
                                                     [In] IntPtr lpAntennaInfo,
                                                     [In] IntPtr rsvd);

        /// <summary>
        /// Shares WRITE_ACCESS_PARAMS and the full argument list with RFID_Write, so one parameter
        /// instance can be used with either call.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockWrite([In] IntPtr readerHandle,
                                                           [In] IntPtr pTagID,
                                                           [In] uint tagIDLength,
                                                           [In] ref WRITE_ACCESS_PARAMS lpWriteAccessParams,
                                                           [In] IntPtr lpAccessFilter,
                                                           [In] IntPtr lpAntennaInfo,
                                                           [In] IntPtr rsvd);

        /// <summary>
        /// Same argument order as RFID_BlockWrite, with BLOCK_ERASE_ACCESS_PARAMS supplying the
        /// erase settings.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockErase([In] IntPtr readerHandle,
                                                           [In] IntPtr pTagID,
                                                           [In] uint tagIDLength,
                                                           [In] ref BLOCK_ERASE_ACCESS_PARAMS lpBlkEraseAccessParams,
                                                           [In] IntPtr lpAccessFilter,
                                                           [In] IntPtr lpAntennaInfo,
                                                           [In] IntPtr rsvd);

        /// <summary>
        /// Follows the same tag ID, params, filter, antenna and reserved order as the other access
        /// calls, using RECOMMISSION_ACCESS_PARAMS.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Recommission([In] IntPtr readerHandle,
                                                             [In] IntPtr pTagID,
                                                             [In] uint tagIDLength,
                                                             [In] ref RECOMMISSION_ACCESS_PARAMS lpRecommisionAccessParams,
                                                             [In] IntPtr lpAccessFilter,
                                                             [In] IntPtr lpAntennaInfo,
                                                             [In] IntPtr rsvd);

        /// <summary>
        /// Unlike RFID_Lock this also takes lpTagData, so besides the status the library can write
        /// data into the caller's buffer behind that pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockPermalock([In] IntPtr readerHandle,
                                                               [In] IntPtr pTagID,
                                                               [In] uint tagIDLength,
                                                               [In] ref BLOCK_PERMALOCK_ACCESS_PARAMS lpBlockPermalockAccessParams,
                                                               [In] IntPtr lpAccessFilter,
                                                               [In] IntPtr lpAntennaInfo,
                                                               [Out] IntPtr lpTagData,
                                                               [In] IntPtr rsvd);

        /// <summary>
        /// No managed state is kept for access sequences; the initialize, add, delete, perform,
        /// stop and deinitialize calls share nothing but the handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_InitializeAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// OP_CODE_PARAMS goes in by reference, and opIndex is a uint written in place, the same
        /// type RFID_DeleteOperationFromAccessSequence takes as opCodeIndex.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_AddOperationToAccessSequence([In] IntPtr readerHandle,
                                                                             [In] ref OP_CODE_PARAMS lpOpCodeParams,
                                                                             [In, Out] ref uint opIndex);

        /// <summary>
        /// opCodeIndex is passed by value and is not validated on the managed side.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeleteOperationFromAccessSequence([In] IntPtr readerHandle,
                                                                                  [In] uint opCodeIndex);

        /// <summary>
        /// Takes only the handle, like RFID_InitializeAccessSequence.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeinitializeAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// Takes access filter, antenna and trigger pointers in the same positions as
        /// RFID_PerformInventory; the operations to run are not passed here but come only through
        /// the same handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformAccessSequence([In] IntPtr readerHandle,
                                                                      [In] IntPtr lpAccessFilter,
                                                                      [In] IntPtr lpAntennaInfo,
                                                                      [In] IntPtr lpTriggerInfo,
                                                                      [In] IntPtr rsvd);

        /// <summary>
        /// Takes only the handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// Both counters are uints written into the caller's variables in one call, so a single
        /// read returns a matched pair, for example 5 successes and 1 failure.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetLastAccessResult([In] IntPtr readerHandle,
                                                                    [In, Out] ref uint pSuccessCount,
                                                                    [In, Out] ref uint pFailureCount);

        /// <summary>
        /// Here the handle parameter is explicitly [In, Out] ref, so it is both passed in and
        /// written back. secureMode crosses as a 4-byte BOOL, readerType as its enum's underlying
        /// integer, and lpLoginInfo as a raw pointer.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_Login([In, Out] ref IntPtr readerManagementHandle,
                                                      [In] IntPtr lpLoginInfo,
                                                      [In] READER_TYPE readerType,
                                                      [In] bool secureMode,
                                                      [In] IntPtr rsvd);
        
        /// <summary>
        /// The management handle is passed by value, so the caller's copy keeps its old value after
        /// logout.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Logout([In] IntPtr readerManagementHandle);

        /// <summary>
        /// status marshals as a 4-byte BOOL, so true crosses as 1 and false as 0 for the chosen
        /// antennaID.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_EnableReadPoint([In] IntPtr readerManagementHandle,
                                                                [In] ushort antennaID,
                                                                [In] bool status);

        /// <summary>
        /// pStatus reads back as a 4-byte BOOL, where any nonzero value becomes true.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetReadPointStatus([In] IntPtr readerManagementHandle,
                                                                   [In] ushort antennaID,
                                                                   [In, Out] ref bool pStatus);

        /// <summary>
        /// antennaMode is an enum passed by value, so it crosses as its underlying integer with no
        /// range check.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetAntennaMode([In] IntPtr readerManagementHandle,
                                                                      [In] ANTENNA_MODE antennaMode);

        /// <summary>
        /// The mode comes back in place through a ref to the same enum type used by
        /// RFID_SetAntennaMode.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetAntennaMode([In] IntPtr readerManagementHandle,
                                                                      [In, Out] ref ANTENNA_MODE pAntennaMode);
        /// <summary>
        /// Timeout is a signed int, so negative values can be passed and are not rejected on the
        /// managed side.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_TurnOffRadioWhenIdle([In] IntPtr readerManagementHandle,
                                                                      [In] int Timeout);

        /// <summary>
        /// Reads back the same signed int form that RFID_TurnOffRadioWhenIdle takes.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRadioIdleTimeout([In] IntPtr readerManagementHandle,
                                                                      [In, Out] ref int Timeout);

        /// <summary>
        /// pathToPackage is marshaled with the CharSet.Auto encoding, and a null string crosses as
        /// a null pointer.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_InstallUserApp([In] IntPtr readerManagementHandle,
                                                                [In] string pathToPackage);

        /// <summary>
        /// appName is marshaled the same way as the package path in RFID_InstallUserApp.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UninstallUserApp([In] IntPtr readerManagementHandle,
                                                                [In] string appName);

        /// <summary>
        /// Takes the application by name only; its outcome is reported only through RFIDResults.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_StartUserApp([In] IntPtr readerManagementHandle,
                                                                [In] string appName);
        /// <summary>
        /// Same name-only shape as RFID_StartUserApp.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_StopUserApp([In] IntPtr readerManagementHandle,
                                                            [In] string appName);
        /// <summary>
        /// autoStart crosses by value as a 4-byte BOOL alongside the application name.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetUserAppAutoStart([In] IntPtr readerManagementHandle,
                                                                    [In] string appName,
                                                                    [In] bool autoStart);
        
        /// <summary>
        /// The result is written into the bool parameter named autoStart, read back as a 4-byte
        /// BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetUserAppRunStatus([In] IntPtr readerManagementHandle,
                                                                    [In] string appName,
                                                                    [In, Out] ref bool autoStart);
        
        /// <summary>
        /// USER_APP_LIST is passed [In, Out] by reference, so the library fills it and the runtime
        /// copies it back into the caller's instance.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ListUserApps([In] IntPtr readerManagementHandle,
                                                            [In, Out] ref USER_APP_LIST ppUserAppList);

        /// <summary>
        /// pNumApps is a uint written in place; it is a separate call from RFID_ListUserApps.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_GetNumInstalledApps([In] IntPtr readerManagementHandle,
                                                                    [In, Out] ref uint pNumApps);

        /// <summary>
        /// Two strings and a bool cross together: both strings use the CharSet.Auto encoding and
        /// activation goes as a 4-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ExportProfileToReader([In] IntPtr readerManagementHandle,
                                                                        [In] string pProfileName,
                                                                        [In] string pProfilePath,
                                                                        [In] bool activation);

        /// <summary>
        /// Same two-string form as RFID_ExportProfileToReader but without the activation flag.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ImportProfileFromReader([In] IntPtr readerManagementHandle,
                                                                        [In] string pProfileName,
                                                                        [In] string pProfilePath);

        /// <summary>
        /// PROFILE_LIST_PRIVATE is filled by the library and copied back through the [In, Out] ref.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults rfid_GetProfileList([In] IntPtr readerManagementHandle,
                                                               [In, Out] ref PROFILE_LIST_PRIVATE pProfileListPrivate);

        /// <summary>
        /// The profile is identified only by its name string.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetActiveProfile([In] IntPtr readerManagementHandle, 
                                                                 [In] string pProfileName);

        /// <summary>
        /// Same name-only shape as RFID_SetActiveProfile.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_DeleteProfile([In] IntPtr readerManagementHandle, 
                                                               [In] string pProfileName);

        /// <summary>
        /// LOGIN_INFO goes in by reference and [In] only, so nothing the library writes into it is
        /// copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateSoftware([In] IntPtr readerManagementHandle,
                                                                [In] ref LOGIN_INFO pLoginInfo);

        /// <summary>
        /// pFileName is a string marshaled with the CharSet.Auto encoding.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateRadioFirmware([In] IntPtr readerManagementHandle,
                                                                    [In] string pFileName);
        /// <summary>
        /// Same single file name form as RFID_UpdateRadioFirmware.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateRadioConfig([In] IntPtr readerManagementHandle,
                                                                [In] string pFileName);

        /// <summary>
        /// UPDATE_STATUS is filled and copied back through the [In, Out] ref, so repeated calls
        /// reuse one caller instance.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetUpdateStatus([In] IntPtr readerManagementHandle,
                                                                [In, Out] ref UPDATE_STATUS lpStatus);

        /// <summary>
        /// Takes only the management handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Restart([In] IntPtr readerManagementHandle);

        /// <summary>
        /// SYSTEMTIME is passed [In, Out] by reference and filled by the library.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLocalTime([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// The same SYSTEMTIME struct goes in [In] only, so a value read with RFID_GetLocalTime can
        /// be edited and passed back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetLocalTime([In] IntPtr readerManagementHandle,
                                                              [In] ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// TIME_ZONE_LIST_PRIVATE is filled by the library and copied back to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetTimeZoneList([In] IntPtr readerManagementHandle,
                                                                 [In, Out] ref TIME_ZONE_LIST_PRIVATE lpTimeZoneList);

        /// <summary>
        /// timeZoneIndex is a ushort passed by value and is not range-checked on the managed side.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTimeZone([In] IntPtr readerManagementHandle,
                                                             [In] ushort timeZoneIndex);

        /// <summary>
        /// USB_OPERATION_INFO is [In, Out], so the caller can pre-set fields and receive the filled
        /// struct.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetUSBOperationMode([In] IntPtr readerManagementHandle,
                                                                     [In, Out] ref USB_OPERATION_INFO pUSBOperationInfo);
        /// <summary>
        /// pPowerNegInfo reads back as a 4-byte BOOL despite its pointer-style name.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetPowerNegotiationState([In] IntPtr readerManagementHandle,
                                                                         [In, Out] ref bool pPowerNegInfo);
        /// <summary>
        /// POWER_NEGOTIATION_STATUS is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetPowerNegotiationStatus([In] IntPtr readerManagementHandle,
                                                                         [In, Out] ref POWER_NEGOTIATION_STATUS
                                                                         pPowerNegotiationStatus);
        /// <summary>
        /// TEMPERATURE_STATUS is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetTemperatureStatus([In] IntPtr readerManagementHandle,
                                                               [In, Out] ref TEMPERATURE_STATUS TemperatureStatus);
        /// <summary>
        /// Although named like a pointer, pPowerNegInfo is a bool passed by value as a 4-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetPowerNegotiationState([In] IntPtr readerManagementHandle,
                                                                         [In] bool pPowerNegInfo);

        /// <summary>
        /// Even as a setter, USB_OPERATION_INFO is [In, Out], so any change the library makes to
        /// the struct is copied back into the caller's instance.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetUSBOperationMode([In] IntPtr readerManagementHandle,
                                                                     [In, Out] ref USB_OPERATION_INFO pUSBOperationInfo);
         /// <summary>
         /// pDebounceTime is a uint written in place; rsvd is an extra pointer slot carried
         /// through.
         /// </summary>
         [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPIDebounceTime([In] IntPtr readerManagementHandle,
                                                                     [In, Out] ref uint pDebounceTime,
                                                                     [In] IntPtr rsvd);
        /// <summary>
        /// Takes the debounce time as a uint by value, with the same extra rsvd slot as the getter.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetGPIDebounceTime([In] IntPtr readerManagementHandle,
                                                                    [In] uint debounceTime,
                                                                    [In] IntPtr rsvd);
        /// <summary>
        /// LED_INFO goes in [In] by reference; nothing is copied back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetUserLED([In] IntPtr readerManagementHandle,
                                                                     [In] ref LED_INFO lpLedInfo);
        /// <summary>
        /// READER_INFO is filled through the [In, Out] ref and copied back to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderInfo([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref READER_INFO lpReaderInfo);

        /// <summary>
        /// Same READER_INFO type, [In] only, so a value read with RFID_GetReaderInfo can be edited
        /// and passed back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetReaderInfo([In] IntPtr readerManagementHandle,
                                                              [In] ref READER_INFO lpReaderInfo);

        /// <summary>
        /// The handle parameter here is named m_hReaderHandle; pPowerState reads back as a 4-byte
        /// BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRadioPowerState([In] IntPtr m_hReaderHandle,
                                                              [In, Out] ref bool pPowerState);

        /// <summary>
        /// powerState crosses by value as a 4-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetRadioPowerState([In] IntPtr m_hReaderHandle,
                                                              [In]  bool powerState);

        /// <summary>
        /// SLED_BATTERY_STATUS is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetSledBatteryStatus([In] IntPtr m_hReaderHandle,
                                                              [In, Out] ref SLED_BATTERY_STATUS lpSledBatterySt);

        /// <summary>
        /// READER_SYSTEM_INFO is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetSystemInfo([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref READER_SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// serviceID crosses as its enum's underlying integer, HEALTH_STATUS is filled and copied
        /// back, and rsvd is carried through.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetHealthStatus([In] IntPtr readerManagementHandle,
                                                                [In] SERVICE_ID serviceID,
                                                                [In, Out] ref HEALTH_STATUS healthStatus,
                                                                [In] IntPtr rsvd);
        /// <summary>
        /// LLRP_CONNECTION_CONFIG is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLLRPConnectionConfig([In] IntPtr readerManagementHandle,
                                                                        [In, Out] ref LLRP_CONNECTION_CONFIG lpLLRPConnectionConfig);

        /// <summary>
        /// Same struct as the getter but [In] only, supporting a read, edit and write back round
        /// trip.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetLLRPConnectionConfig([In] IntPtr readerManagementHandle,
                                                                        [In] ref LLRP_CONNECTION_CONFIG lpLLRPConnectionConfig);

        /// <summary>
        /// Takes the management handle plus a reserved pointer slot.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_InitiateLLRPConnectionFromReader([In] IntPtr readerManagementHandle, 
                                                                [In] IntPtr rsvd);
        
        /// <summary>
        /// Takes only the management handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_DisconnectLLRPConnectionFromReader([In] IntPtr readerManagementHandle);
        /// <summary>
        /// traceLevel is a 32-bit unsigned value passed by value.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTraceLevel([In] IntPtr readerHandle, [In] UInt32 traceLevel);
       
        /// <summary>
        /// Needs no handle. The return value is a native string pointer that the marshaler converts
        /// into a managed string using the CharSet.Auto encoding.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern string RFID_GetErrorDescription([In] RFIDResults errorCode);

        /// <summary>
        /// Writes the description into an ERROR_DESC structure and returns a status, instead of
        /// returning the string itself as RFID_GetErrorDescription does.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults rfid_GetErrorDescription([In] RFIDResults errorCode, [In, Out] ref ERROR_DESC lpErrorDesc);
        
        /// <summary>
        /// ERROR_INFO is filled for the given handle and copied back through the [In, Out] ref.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLastErrorInfo([In] IntPtr readerHandle, [In, Out] ref ERROR_INFO lpErrorInfo);
               
        /// <summary>
        /// Follows the common access-call order of tag ID pointer, its length, a params struct by
        /// reference, access filter, antenna info and a reserved slot.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPSetEAS([In] IntPtr readerHandle,
                                                            [In] IntPtr pTagID,
                                                            [In] uint tagIDLength,
                                                            [In] ref NXP_SET_EAS_PARAMS lpSetEASParams,
                                                            [In] IntPtr lpAccessFilter,
                                                            [In] IntPtr lpAntennaInfo,
                                                            [In] IntPtr rsvd);

        /// <summary>
        /// Same argument order as RFID_NXPSetEAS, using NXP_READ_PROTECT_PARAMS.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPReadProtect([In] IntPtr readerHandle,
                                                            [In] IntPtr pTagID,
                                                            [In] uint tagIDLength,
                                                            [In] ref NXP_READ_PROTECT_PARAMS lpNXPReadProtectParams,
                                                            [In] IntPtr lpAccessFilter,
                                                            [In] IntPtr lpAntennaInfo,
                                                            [In] IntPtr rsvd);

        /// <summary>
        /// Takes no tag ID, length or access filter, unlike RFID_NXPReadProtect; only the params
        /// struct and antenna info are passed.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPResetReadProtect([In] IntPtr readerHandle,
                                                                    [In] ref NXP_RESET_READ_PROTECT_PARAMS lpNXPResetReadProtectParams,
                                                                    [In] IntPtr lpAntennaInfo,
                                                                    [In] IntPtr rsvd);
        
        /// <summary>
        /// The struct parameter is of type NXP_CHANGE_CONFIG_PARAMS, and lpTagData is marked [In];
        /// as a by-value IntPtr, any data still goes to the memory it points to rather than to the
        /// pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPChangeConfig([In] IntPtr readerHandle,
                                                                    [In] IntPtr pTagID,
                                                                    [In] uint tagIDLength,
                                                                    [In] ref NXP_CHANGE_CONFIG_PARAMS lpNXPResetReadProtectParams,
                                                                    [In] IntPtr lpAccessFilter,
                                                                    [In] IntPtr lpAntennaInfo,
                                                                    [In] IntPtr lpTagData,
                                                                    [In] IntPtr rsvd);
        
        /// <summary>
        /// pDutyCycleIndex is a ushort written in place, followed by a reserved pointer slot.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetDutyCycle([In] IntPtr readerHandle, [In, Out] ref ushort pDutyCycleIndex, [In] IntPtr rsvd);

        /// <summary>
        /// dutyCycleIndex is passed by value in the same ushort form RFID_GetDutyCycle returns.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetDutyCycle([In] IntPtr readerHandle, [In] ushort dutyCycleIndex, [In] IntPtr rsvd);
        
        /// <summary>
        /// Takes a tag ID pointer and its length, antenna info and two reserved pointer slots, with
        /// no trigger or filter argument.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformTagLocationing([In] IntPtr readerHandle,
                                                            [In] IntPtr pTagID,
                                                            [In] uint tagIDLength,
                                                            [In] IntPtr lpAntennaInfo,
                                                            [In] IntPtr rsvd,
                                                            [In] IntPtr rsvd1);
        
        /// <summary>
        /// Takes only the handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopTagLocationing([In] IntPtr readerHandle);

        /// <summary>
        /// Takes antenna and trigger pointers plus a reserved slot, but no tag ID or filter.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformNXPEASScan([In] IntPtr readerHandle,
                                                            [In] IntPtr lpAntennaInfo,
                                                            [In] IntPtr lpTriggerInfo,
                                                            [In] IntPtr rsvd);

        /// <summary>
        /// Takes only the handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopNXPEASScan([In] IntPtr readerHandle);


		/****************************************
                                   * Fujitsu Tag operations *
                                   ****************************************/

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeWordLock(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_CHANGE_WORDLOCK_PARAMS lpChangeWordLockParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);

        /// <summary>
        /// These declarations carry no [In] or [Out] attributes; by default a ref parameter
        /// marshals both in and out, so changes the library makes to the params struct are copied
        /// back, while the by-value IntPtrs behave as elsewhere.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeBlockLock(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_CHANGE_BLOCKLOCK_PARAMS lpChangeBlockLockParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);

        /// <summary>
        /// Besides the params struct, lpTagData lets the library write results into the caller's
        /// buffer behind that pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuReadBlockLock(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_READ_BLOCKLOCK_PARAMS lpReadBlockLockParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpTagData,
                                IntPtr lpReserved);

        /// <summary>
        /// Same argument order as RFID_FujitsuChangeBlockLock, with its own params struct and no
        /// tag data buffer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeBlockOrAreaGroupPassword(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS lpChangeBlockOrAreaGroupPasswordParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);

        /// <summary>
        /// Includes lpTagData, so results can come back in the caller's buffer as well as through
        /// the status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuBurstWrite(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_BURST_WRITE_PARAMS lpBurstWriteParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpTagData,
                                IntPtr lpReserved);

        /// <summary>
        /// Same shape as RFID_FujitsuBurstWrite, with FUJITSU_BURSTERASE_PARAMS.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuBurstErase(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_BURSTERASE_PARAMS lpBurstEraseParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpTagData,
                                IntPtr lpReserved);

        /// <summary>
        /// Params struct goes by ref with default in and out marshaling; there is no tag data
        /// buffer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaReadLock(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_AREA_READLOCK_PARAMS lpAreaReadLockParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);

        /// <summary>
        /// Same argument order as RFID_FujitsuAreaReadLock, using FUJITSU_AREA_WRITELOCK_PARAMS.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaWriteLock(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_AREA_WRITELOCK_PARAMS lpAreaWriteLockParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);

        /// <summary>
        /// Same argument order as RFID_FujitsuAreaWriteLock, differing only in its params struct
        /// type.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaWriteLockWOPassword(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS lpAreaWriteLockWOPasswordParams,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpReserved);


        /****************************************
                                   * Impinj Tag operations *
                                   ****************************************/

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ImpinjQTRead(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref IMPINJ_QT_READ_PARAMS lpImpinjQTReadParamsStruct,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpTagData,
                                IntPtr lpReserved);

        /// <summary>
        /// Unlike RFID_ImpinjQTRead there is no tag data buffer, so only the status reports the
        /// outcome.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ImpinjQTWrite(IntPtr readerHandle,
                                IntPtr pTagID,
                                uint tagIDLength,
                                ref IMPINJ_QT_WRITE_PARAMS lpImpinjQTWriteParamsStruct,
                                IntPtr lpAccessFilter,
                                IntPtr lpAntennaInfo,
                                IntPtr lpRsvd);

        /* Zone Inventory API */
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_AddZone([In] IntPtr readerHandle,
                                [In] UInt16 zoneId,
                                [In] ref ZONE_CONFIG zoneConfig,
                                [In] IntPtr lpReserved);

        /// <summary>
        /// zoneId is a 16-bit unsigned value, the same type RFID_AddZone takes.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeleteZone([In] IntPtr readerHandle,
                                [In] UInt16 zoneId,
                                [In] IntPtr lpReserved);

        /// <summary>
        /// Extends the RFID_PerformInventory argument list with lpZoneSequence, another raw pointer
        /// the caller builds.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformZoneInventory([In] IntPtr readerHandle,
                                [In] IntPtr lpPostFilter,
                                [In] IntPtr lpAntennaInfo,
                                [In] IntPtr lpTriggerInfo,
                                [In] IntPtr lpZoneSequence,
                                [In] IntPtr lpReserved);

        // Pass-throughs to Windows kernel functions
        [DllImport(RFIDLibraryName)]
        internal static extern uint rfidUtils_WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles,
                                                              bool fWaitAll, uint dwMilliseconds);

        /// <summary>
        /// This declaration sets no CharSet, so the name string is marshaled as ANSI; manualReset
        /// and initState are plain ints, so no bool marshaling applies to them.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern IntPtr rfidUtils_CreateEvent(IntPtr passZero, int manualReset, int initState, string name);

        /// <summary>
        /// Returns a plain int rather than a bool, so no BOOL conversion is applied to the result.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern int rfidUtils_SetEvent(IntPtr hEvent);

        /// <summary>
        /// Same int-returning form as rfidUtils_SetEvent.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern int rfidUtils_ResetEvent(IntPtr hEvent);

        /// <summary>
        /// Returns the raw uint wait result for the caller to interpret.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern uint rfidUtils_WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds);

        /// <summary>
        /// Returns a bool, which by default is read back from a 4-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern bool rfidUtils_CloseHandle(IntPtr hObject);

        // Cable Loss Compensation

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetCableLossCompensation(IntPtr readerHandle, ushort nTotalAntennasToSet, IntPtr cabaleLossCompInfo);

        /// <summary>
        /// Unlike the setter, which takes a count and a pointer, this reads a single
        /// CABLE_LOSS_COMPENSATION by ref, marshaled in and out by default.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetCableLossCompensation(IntPtr readerHandle, ref CABLE_LOSS_COMPENSATION cabaleLossCompInfo);

        /// <summary>
        /// REGION_LIST is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetSupportedRegionList([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref REGION_LIST lpRegionList);

        /// <summary>
        /// regionName is marshaled with the CharSet.Auto encoding, and the standard list is filled
        /// and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetRegionStandardList([In] IntPtr readerManagementHandle,
                                                              [In] string regionName,
                                                              [In, Out] ref COMMUNICATION_STANDARD_LIST lpStandardList);

        /// <summary>
        /// Both region and standard names cross as strings; neither is checked on the managed side.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetActiveRegion([In] IntPtr readerManagementHandle,
                                                              [In] string regionName,
                                                              [In] string communicationStandardName);

        /// <summary>
        /// ACTIVE_REGION_INFO is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetActiveRegionInfo([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref ACTIVE_REGION_INFO lpActiveRegionInfo);

        /// <summary>
        /// COMMUNICATION_STANDARD_DATA is filled through the [In, Out] ref and copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetActiveRegionStandardInfo([In] IntPtr readerManagementHandle,
                                                              [In, Out] ref COMMUNICATION_STANDARD_DATA lpStandardInfo);

        /// <summary>
        /// CHANGE_PASSWORD goes in [In] by reference; nothing is copied back.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ChangePassword([In] IntPtr readerManagementHandle,
                                                              [In] ref CHANGE_PASSWORD lpChangePassword);

        /// <summary>
        /// enableFrequencyHopping is a byte, so it crosses as exactly one byte, and lpChannelList
        /// is a raw pointer with no length passed beside it.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetFrequencySetting([In] IntPtr readerManagementHandle, [In] byte enableFrequencyHopping, [In] IntPtr lpChannelList);

        /****************************************
                           * NXP operations *
                           ****************************************/
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPBrandCheck([In] IntPtr readerHandle,
                                                              [In] IntPtr lpPostFilter,
                                                              [In] IntPtr lpAntennaInfo,
                                                              [In] IntPtr lpTriggerInfo,
                                                              [In] ushort brandID);

        /// <summary>
        /// Takes only the handle and returns a status.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPStopBrandCheck([In] IntPtr readerHandle);

    }
}
