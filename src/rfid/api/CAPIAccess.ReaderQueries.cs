/*
 * Wraps native reader query calls so callers get managed values. Each method passes the reader
 * handle to its RFID_ native counterpart and, where needed, turns the raw result into managed
 * objects or enums. GetEventData allocates an unmanaged buffer sized for the requested event's
 * struct, lets the native call fill it, copies the struct into the caller's event object and frees
 * the buffer. GetReaderCaps reads the native capability struct and then walks its pointer-linked
 * arrays and tables by byte offsets, rebuilding arrays and lists on a ReaderCapabilities object.
 * The converting methods return the native code unchanged and copy data out only on
 * RFID_API_SUCCESS, except GetRadioPowerState, which sets its output whatever the code.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// Managed code interface to the RFID API
    /// </summary>
    partial class CAPIAccess
    {
        /// <summary>
        /// Get event data of a specified event type from reader
        /// </summary>
        /// <param name='readerHandle'>Handle to ReaderManagement</param>
        /// <param name='eventType'>Type of event</param>
        /// <param name='eventData'> The event data object corresponding to a particular event  
        /// type, which will be populated</param>
        /// <returns>refer error codes</returns>
        internal static RFIDResults GetEventData( 
            [In] IntPtr readerHandle,
            [In] RFID_EVENT_TYPE eventType, 
            Object eventData)
        {

            //Pointer to unmanaged event data
            IntPtr pointerToUnmanagedData=IntPtr.Zero ;
            
            //Return code
            RFIDResults eRetCode = RFIDResults.RFID_API_UNKNOWN_ERROR;

            // Each handled event type follows the same four steps: allocate a buffer of
            // Marshal.SizeOf the matching native struct, call RFID_GetEventData to fill it,
            // convert it into eventData on success, then free the buffer. The eventData argument
            // must be the Events class that matches eventType, because each case casts it directly
            // and a mismatch throws InvalidCastException. Types without their own case make no
            // native call and keep the starting RFID_API_UNKNOWN_ERROR.
            switch (eventType)
            {
                // AllocHGlobal memory is not zeroed and the garbage collector does not manage it,
                // so the buffer is read only after a successful call and is released with
                // FreeHGlobal on both the success and failure paths.
                case RFID_EVENT_TYPE.ANTENNA_EVENT:
                    //Allocate space for the Antenna Event data
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ANTENNA_EVENT_DATA)));
                    // The native side writes an ANTENNA_EVENT_DATA into the buffer. The contents
                    // have meaning only when the returned code is success, which is why the copy
                    // below is guarded.
                    eRetCode = RFID_GetEventData(readerHandle,
                                                 eventType,
                                                 pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        // PtrToStructure copies the unmanaged bytes into a managed struct value,
                        // so the buffer can be freed right after. Only the antenna ID and the
                        // event value are passed on to the event object.
                        ANTENNA_EVENT_DATA antennaStateEventData = (ANTENNA_EVENT_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                            typeof(ANTENNA_EVENT_DATA));
                        ((Events.AntennaEventData)eventData).SetAntennaEventData(
                                            antennaStateEventData.antennaID,
                                            antennaStateEventData.antennaEvent);
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                case RFID_EVENT_TYPE.GPI_EVENT:
                    //Allocate space for the GPI event data.
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GPI_EVENT_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                eventType,
                                                pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        GPI_EVENT_DATA gpiEventData = (GPI_EVENT_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                                typeof(GPI_EVENT_DATA));
                        // Only an eventInfo of exactly 1 maps to true. Any other value, such as 0
                        // or 2, is reported as false for that port, so the event object only ever
                        // receives a two-state result.
                        if (1 == gpiEventData.eventInfo)
                        {
                            ((Events.GPIEventData)eventData).SetGPIEventData(gpiEventData.port, true);
                        }
                        else
                        {
                            ((Events.GPIEventData)eventData).SetGPIEventData(gpiEventData.port, false);
                        }
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                // The handheld trigger's eventInfo is passed through unchanged, unlike the GPI
                // case, which reduces its eventInfo to a bool.
                case RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                    //Allocate space for the HANDHELD_TRIGGER_EVENT_DATA
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HANDHELD_TRIGGER_EVENT_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                    eventType,
                                                    pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        HANDHELD_TRIGGER_EVENT_DATA handHeldTriggerEventData = (HANDHELD_TRIGGER_EVENT_DATA)
                                        Marshal.PtrToStructure(pointerToUnmanagedData,
                                                        typeof(HANDHELD_TRIGGER_EVENT_DATA));
                        ((Events.HandheldTriggerEventData)eventData).SetHandheldTriggerEventData(
                                                         handHeldTriggerEventData.eventInfo);
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                // This case hands the whole marshalled struct to the event object instead of
                // individual fields. ReaderExceptionEventData therefore decides which fields it
                // keeps.
                case RFID_EVENT_TYPE.READER_EXCEPTION_EVENT:
                    //Allocate space for the READER_EXCEPTION EVENT data.
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(READER_EXCEPTION_EVENT_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                        eventType,
                                                        pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        READER_EXCEPTION_EVENT_DATA readerExceptionEventData = (READER_EXCEPTION_EVENT_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                                typeof(READER_EXCEPTION_EVENT_DATA));
                        ((Events.ReaderExceptionEventData)eventData).SetReaderExceptionEventData(readerExceptionEventData);
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                // Only the disconnection struct's eventInfo field reaches the event object. The
                // rest of the struct, if any, is dropped with the buffer.
                case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                    //Allocate space for the Disconnection EVENT data.
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DISCONNECTION_EVENT_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                        eventType,
                                                        pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        DISCONNECTION_EVENT_DATA disconnectionEventData = (DISCONNECTION_EVENT_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                                typeof(DISCONNECTION_EVENT_DATA));
                        ((Events.DisconnectionEventData)eventData).SetDisconnectionEventData(
                            disconnectionEventData.eventInfo);
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                // The alarm code and antenna ID are forwarded together in one setter call, so both
                // describe the same alarm.
                case RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                    //Allocate space for the NXP EAS Alarm EVENT data.
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NXP_EAS_ALARM_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                    eventType,
                                                    pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        NXP_EAS_ALARM_DATA nxpEASAlarmEventData = (NXP_EAS_ALARM_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                                typeof(NXP_EAS_ALARM_DATA));
                        ((Events.NXPEASAlarmEventData)eventData).setEASAlarmData(
                            nxpEASAlarmEventData.alarmcode, nxpEASAlarmEventData.antennaID)
                            ;
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);
                    break;
                // Only the szDebugInfo field is passed on. How that text is laid out in the buffer
                // is governed by the marshalling attributes declared on DEBUG_INFO_DATA.
                case RFID_EVENT_TYPE.DEBUG_INFO_EVENT:   
                    //Allocate space for the DEBUG_INFO_DATA
			        pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DEBUG_INFO_DATA)));
			        eRetCode = RFID_GetEventData(readerHandle, eventType, pointerToUnmanagedData);
			        if (RFIDResults.RFID_API_SUCCESS == eRetCode)
			        {
			            DEBUG_INFO_DATA debugInfoEvent = (DEBUG_INFO_DATA) 
			                                                Marshal.PtrToStructure(pointerToUnmanagedData,
                                            typeof(DEBUG_INFO_DATA));
				        ((Events.DebugInfoEventData)eventData).setDebugInfo(debugInfoEvent.szDebugInfo);
                    }
			        //Free the allocated memory
			        Marshal.FreeHGlobal(pointerToUnmanagedData);
			        break;
                // Three separate setters fill the source name, alarm level and current temperature
                // from a single marshalled struct. Each setter call casts eventData again, so all
                // three act on the same object.
                case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                    //Allocate space for the TEMPERATURE Alarm EVENT data.
                    pointerToUnmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TEMPERATURE_ALARM_DATA)));
                    eRetCode = RFID_GetEventData(readerHandle,
                                                    eventType,
                                                    pointerToUnmanagedData);
                    if (RFIDResults.RFID_API_SUCCESS == eRetCode)
                    {
                        TEMPERATURE_ALARM_DATA temperatureEventData = (TEMPERATURE_ALARM_DATA)
                                            Marshal.PtrToStructure(pointerToUnmanagedData,
                                                typeof(TEMPERATURE_ALARM_DATA));
                        ((Events.TemperatureAlarmData)eventData).setSourceName(
                            temperatureEventData.sourceName);
                        ((Events.TemperatureAlarmData)eventData).setAlarmLevel(
                            temperatureEventData.alarmLevel);
                        ((Events.TemperatureAlarmData)eventData).setCurrentTemperature(
                            temperatureEventData.currentTemperature);
                    }
                    //Free the allocated memory
                    Marshal.FreeHGlobal(pointerToUnmanagedData);        
                    break;
                // The three RF survey types and any unlisted value allocate nothing and call
                // nothing. The method then returns RFID_API_UNKNOWN_ERROR and leaves eventData
                // untouched.
                case RFID_EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT:
                    break;
                case RFID_EVENT_TYPE.RF_SURVEY_START_EVENT:
                    break;
                case RFID_EVENT_TYPE.RF_SURVEY_STOP_EVENT:
                    break;
                default:
                    break;
            }
            // This is the native return code for the handled types, or the initial unknown-error
            // value for the rest.
            return eRetCode;
        }

        /// <summary>
        /// Get the current GPI port state
        /// </summary>
        /// <param name='readerHandle'>Handle to ReaderManagement</param>
        /// <param name='portNumber'>Number of the GPI port</param>
        /// <param name='pGPIState'>Pointer to receive GPI State</param>
        /// <param name='pState'>is the debounced port value</param>
        /// <returns></returns>
        internal static RFIDResults GetGPIState(
                                [In] IntPtr readerHandle,
                                [In] uint portNumber,
                                [In, Out] ref byte pGPIState,
                                [In, Out] ref GPI_PORT_STATE pState)
        {
            // The call is forwarded straight to the native function. The wrapper adds no
            // conversion and no success check, so callers should test the return code before
            // relying on pGPIState and pState.
            return RFID_GetGPIState(readerHandle,
                                    portNumber,
                                    ref pGPIState,
                                    ref pState);   
        }
        /// <summary>
        /// Get the current GPO port state
        /// </summary>
        /// <param name='readerHandle'>Handle to ReaderManagement</param>
        /// <param name='portNumber'>Number of the GPO port</param>
        /// <param name='pGPOState'>GPO state</param>
        /// <returns></returns>
        internal static RFIDResults GetGPOState(
                                [In] IntPtr readerHandle,
                                [In] uint portNumber,
                                [In, Out] ref byte pGPOState)
        {
            // The GPO byte is passed by ref directly to the native function, with no translation
            // into a managed state type.
            return RFID_GetGPOState(readerHandle,
                                    portNumber,
                                    ref pGPOState);
        }
        /// <summary>
        /// Gets the number of successful access and number of failed access operations
        /// </summary>
        /// <param name='readerHandle'>Handle to ReaderAccess</param>
        /// <param name='pSuccessCount'>Receives number of successful access operations</param>
        /// <param name='pFailureCount'>Receives number of failed access operations</param>
        /// <returns></returns>
        internal static RFIDResults GetLastAccessResult(
                                [In] IntPtr readerHandle,
                                [In, Out] ref uint pSuccessCount,
                                [In, Out] ref uint pFailureCount)
        {
            // Both counters are handed to the native call by ref without being reset first. On
            // failure they hold the caller's values unless the native side wrote them.
            return RFID_GetLastAccessResult(readerHandle,
                                            ref pSuccessCount, 
                                            ref pFailureCount);
        }

        /// <summary>
        /// ERROR_INFO is passed by ref, so its managed layout must match the native definition for
        /// the marshaller to fill it correctly.
        /// </summary>
        internal static RFIDResults GetLastErrorInfo(
                                [In]IntPtr readerHandle,
                                [In, Out] ref ERROR_INFO lpErrorInfo)
        {
            return RFID_GetLastErrorInfo(readerHandle, ref lpErrorInfo);
        }

        /// <summary>
        /// Gets the physical properties of specified antenna
        /// </summary>
        /// <param name='readerHandle'>Handler to ReaderManagement</param>
        /// <param name='antennaID'> Antenna Number</param>
        /// <param name='pbEnable'>Flag to get Enable/Disable status</param>
        /// <param name='pAntennaGain'>Pointer to antenna gain</param>
        /// <returns></returns>
        internal static RFIDResults GetPhysicalAntennaProperties(
                                [In] IntPtr readerHandle,
                                [In] ushort antennaID,
                                [In, Out] ref bool pbEnable,
                                [In, Out] ref uint pAntennaGain)
        {
            // pbEnable is a managed bool passed by ref, so the size it is marshalled as follows
            // the P/Invoke declaration of RFID_GetPhysicalAntennaProperties.
            return RFID_GetPhysicalAntennaProperties(readerHandle,
                                                    antennaID,
                                                    ref pbEnable,
                                                    ref pAntennaGain); 
        }
        internal static RFIDResults GetRadioPowerState(       
                              [In]IntPtr m_hReaderHandle, 
                              ref RADIO_POWER_STATE powerState)
        {
            // The flag starts as false, so if the native call leaves it untouched, the result
            // reads as OFF.
            bool bPowerState = false;
            //Call power state from DLL
            RFIDResults eRetCode = RFID_GetRadioPowerState(m_hReaderHandle,
                                   ref bPowerState);
            //Convert the state to managed code
            if (bPowerState == true)
            {
                // Unlike GetReadPointStatus, powerState is set here without checking eRetCode. A
                // failed call still yields ON or OFF, taken from whatever bPowerState holds.
                powerState = RADIO_POWER_STATE.ON;
            }
            else
            {
                powerState = RADIO_POWER_STATE.OFF;
            }
            return eRetCode;
        }
        /// <summary>
        /// Gets the battery status of external handheld sled.
        /// </summary>
        /// <param name="m_hReaderHandle">Handle to reader management module</param>
        /// <param name="SledBatteryStatus">Receives battery status of connected sled.</param>
        /// <returns></returns>
        internal static RFIDResults GetSledBatteryStatus(
                                [In] IntPtr m_hReaderHandle,
                                ref SLED_BATTERY_STATUS SledBatteryStatus)
        {
            // The sled status struct is filled in place by the native call. No success check or
            // conversion happens here.
            return RFID_GetSledBatteryStatus(m_hReaderHandle,
                                            ref SledBatteryStatus);
        }
        /// <summary>
        /// Fills a caller-supplied ReaderCapabilities from the native READER_CAPS, and only when
        /// the call succeeds. Scalars and flags are copied first. Then the receive-sensitivity,
        /// power, RF-mode, hop, fixed-frequency, duty-cycle and version data, which READER_CAPS
        /// only points to, are read from native memory.
        /// </summary>
        internal static RFIDResults GetReaderCaps(
                                [In] IntPtr readerHandle,
                                ReaderCapabilities readerCaps)
        {
            // A new struct passed by ref receives the native fields, including the pointers to
            // native arrays and tables that the code below dereferences through Marshal.
            READER_CAPS caps = new READER_CAPS();
            RFIDResults result = RFID_GetReaderCaps(readerHandle, ref caps);
            if (RFIDResults.RFID_API_SUCCESS == result)
            {
                readerCaps.m_sFirwareVersion = caps.firmWareVersion;
                readerCaps.m_sModelName = caps.modelName;
                readerCaps.m_nNumAntennaSupported = caps.numAntennas;
                readerCaps.m_nNumGPIPorts = caps.numGPIs;
                readerCaps.m_nNumGPOPorts = caps.numGPOs;
                // A flag counts as supported only when its native value is exactly 1. A value of
                // 0, or any other value such as 2, gives false.
                readerCaps.m_bIsUTCClockSupported = caps.utcClockSupported == 1;
                readerCaps.m_bIsBlockEraseSupported = caps.blockEraseSupported == 1;
                readerCaps.m_bIsBlockWriteSupported = caps.blockWriteSupported == 1;
                readerCaps.m_bIsTagInventoryStateAwareSingulationSupported =
                    caps.stateAwareSingulationSupported == 1;
                readerCaps.m_bIsRSSIFilterSupported = caps.rssiFilterSupported == 1;
                readerCaps.m_bIsTagEventReportingSupported = caps.tagEventReportingSupported == 1;
                readerCaps.m_bIsBlockPermalockSupported = caps.blockPermalockSupported == 1;
                readerCaps.m_bIsRecommisionSupported = caps.recommissionSupported == 1;
                readerCaps.m_bIsWriteUMISupported = caps.writeUMISupported == 1;
                readerCaps.m_bIsRadioPowerControlSupported = caps.radioPowerControlSupported == 1;
                readerCaps.m_bIsNXPCommandSupported = caps.NXPCommandsSupported == 1;
                readerCaps.m_bIsFujitsuCommandSupported = caps.FujitsuCommandsSupported == 1;
                readerCaps.m_bIsTagLocationingSupported = caps.tagLocationingSupported == 1;
                readerCaps.m_bIsImpinjCommandSupported = caps.ImpinjCommandsSupported == 1;
                readerCaps.m_bIsPeriodicTagReportsSupported = caps.PeriodicTagReportsSupported == 1;
                readerCaps.m_bIsTagPhaseReportingSupported = caps.TagPhaseReportingSupported == 1;
                readerCaps.m_bIsZoneSuppported = caps.ZoneSuppported == 1;
                readerCaps.m_bIsAntennaRFConfigSupported = caps.AntennaRFConfigSupported == 1;
                readerCaps.ReaderID.m_eType = caps.readerID.type;
                readerCaps.ReaderID.m_sID = caps.readerID.value;
                // Receive-sensitivity values are 32-bit ints stored back to back, so entry j sits
                // at byte offset 4*j. With 3 values, the reads happen at offsets 0, 4 and 8.
                uint i = caps.receiveSensitivtyTable.numValues;
                // With a count of zero the array is not replaced, so m_ReceiveSensitivityValues
                // keeps whatever it held before this call.
                if (0 < i)
                {
                    readerCaps.m_ReceiveSensitivityValues = new int[i];
                    IntPtr pReceiveSensitivityValueList = caps.receiveSensitivtyTable.pReceiveSensitivityValueList;
                    for (int j = 0; j < i; j++)
                    {
                        readerCaps.m_ReceiveSensitivityValues[j] =
                            Marshal.ReadInt32(pReceiveSensitivityValueList, 4 * j);
                    }
                }
                readerCaps.m_nMaxNumOperationsInAccessSequence = caps.maxNumOperationsInAccessSequence;
                readerCaps.m_nMaxNumPreFilters = caps.maxNumPreFilters;
                readerCaps.m_nCountryCode = caps.countryCode;
                readerCaps.m_eCommunicationStandard = caps.communicationStandard;
                // Power levels are 16-bit, so entry j sits at byte offset 2*j. ReadInt16
                // sign-extends into the int array, so a raw 0xFFFF becomes -1.
                uint TranmitPowerValuesCount = caps.transmitPowerLevelTable.numValues;
                // As with receive sensitivity, a count of zero leaves m_TransmitPowerLevelValues
                // as it was.
                if (0 < TranmitPowerValuesCount)
                {
                    readerCaps.m_TransmitPowerLevelValues = new int[TranmitPowerValuesCount];
                    IntPtr pTransmitPowerValueList = caps.transmitPowerLevelTable.pPowerValueList;
                    for (int j = 0; j < TranmitPowerValuesCount; j++)
                    {
                        readerCaps.m_TransmitPowerLevelValues[j] =
                            Marshal.ReadInt16(pTransmitPowerValueList, 2 * j);
                    }
                }
                readerCaps.m_bIsHoppingEnabled = caps.hoppingEnabled == 1;
                // The RF mode list is cleared first, so repeated calls rebuild it instead of
                // appending duplicate tables.
                readerCaps.RFModes.m_RFModeTables.Clear();
                uint numRFTable = caps.rfModes.numTables;
                // The tables sit next to each other in memory. Each one is read at pUHFTables plus
                // a running byte offset, which grows by the struct size after each read. With a
                // size S, table 0 is at offset 0, table 1 at S and table 2 at 2S.
                int sizeUHF_RF_MODE_TABLE = Marshal.SizeOf(typeof(UHF_RF_MODE_TABLE));
                int lpRFModeTableEntry;
                lpRFModeTableEntry = 0;
                if (0 < numRFTable)
                {
                    for (int num = 0; num < numRFTable; num++)
                    {
                        //get a single RF table from the list
                        UHF_RF_MODE_TABLE uhf_rf_table =
                            (UHF_RF_MODE_TABLE)Marshal.PtrToStructure
                            (new IntPtr(caps.rfModes.pUHFTables.ToInt64() + lpRFModeTableEntry), typeof(UHF_RF_MODE_TABLE));
                        // The offset advances right after the read, so the next pass reads the
                        // following table.
                        lpRFModeTableEntry += (int)sizeUHF_RF_MODE_TABLE;
                        //Add the tables to the readerCaps object
                        RFModeTable rftable = new RFModeTable();
                        rftable.protocolID = uhf_rf_table.protocolID;

                        // Entry offsets restart at zero for every table, because each table has
                        // its own pTablesEntries base pointer.
                        int lpTableEntry = 0;
                        int sizeRF_MODE_TABLE_ENTRY = Marshal.SizeOf(typeof(RF_MODE_TABLE_ENTRY));
                        // loop for each entry
                        for (int iEntryCount = 0; iEntryCount < uhf_rf_table.numEntries; iEntryCount++)
                        {
                            //get a single RF table entry from the table
                            RF_MODE_TABLE_ENTRY uhf_rf_table_entry =
                                (RF_MODE_TABLE_ENTRY)Marshal.PtrToStructure
                                (new IntPtr(uhf_rf_table.pTablesEntries.ToInt64() + lpTableEntry), typeof(RF_MODE_TABLE_ENTRY));

                            lpTableEntry += (int)sizeRF_MODE_TABLE_ENTRY;

                            // Each native entry is copied field by field into a new managed
                            // RFModeTableEntry, so the managed list holds no references into
                            // native memory.
                            RFModeTableEntry rfModeTableEntry = new RFModeTableEntry();
                            rfModeTableEntry.modeIdentifer = uhf_rf_table_entry.modeIdentifer;
                            rfModeTableEntry.modulation = uhf_rf_table_entry.modulation;
                            rfModeTableEntry.divideRatio = uhf_rf_table_entry.divideRatio;
                            rfModeTableEntry.forwardLinkModulationType = uhf_rf_table_entry.forwardLinkModulationType;
                            rfModeTableEntry.pieValue = uhf_rf_table_entry.pieValue;
                            rfModeTableEntry.minTariValue = uhf_rf_table_entry.minTariValue;
                            rfModeTableEntry.maxTariValue = uhf_rf_table_entry.maxTariValue;
                            rfModeTableEntry.stepTariValue = uhf_rf_table_entry.stepTariValue;
                            rfModeTableEntry.bdrValue = uhf_rf_table_entry.bdrValue;

                            // For a numeric field, Convert.ToBoolean treats any nonzero value as
                            // true, so a raw 2 gives true here. This differs from the capability
                            // flags above, which require exactly 1.
                            rfModeTableEntry.epcHAGTCConformance =
                                Convert.ToBoolean(uhf_rf_table_entry.epcHAGTCConformance);
                            rfModeTableEntry.spectralMaskIndicator = uhf_rf_table_entry.spectralMaskIndicator;
                            rftable.m_RFModeTableEntries.Add(rfModeTableEntry);
                        }//end of inner for loop

                        // The managed table is added only after all of its entries have been
                        // copied.
                        readerCaps.RFModes.m_RFModeTables.Add(rftable);

                    }//end of outer for loop  
                }
                // The hop table list is cleared for the same reason as the RF mode list: so that
                // repeated calls do not accumulate entries.
                readerCaps.FrequencyHopInfo.m_FrepuencyHopTables.Clear();
                uint numHopTables = caps.freqHopInfo.numTables;
                // Hop tables follow the RF mode pattern: a base pointer plus a running offset that
                // grows by the struct size for each table read.
                int sizeOfFREQ_HOP_TABLE = Marshal.SizeOf(typeof(FREQ_HOP_TABLE));
                int freqHopTableCount = 0;
                if (0 < numHopTables)
                {
                    for (int num = 0; num < numHopTables; num++)
                    {
                        //get a single HOP table from the list
                        FREQ_HOP_TABLE freq_hop_table =
                            (FREQ_HOP_TABLE)Marshal.PtrToStructure
                            (new IntPtr(caps.freqHopInfo.pFreqTables.ToInt64() + freqHopTableCount), typeof(FREQ_HOP_TABLE));
                        freqHopTableCount += (int)sizeOfFREQ_HOP_TABLE;
                       
                        FrequencyHopTable frequencyHopTable = new FrequencyHopTable();
                        frequencyHopTable.hopTableID = freq_hop_table.hopTableID;
                        // numFreq is taken as an int. A count of zero or below leaves
                        // m_FrequencyHopValues unset on the new table object.
                        int frequencyHopValuesCount = freq_hop_table.numFreq;
                        // get the values for each hop
                        if (0 < frequencyHopValuesCount)
                        {
                            frequencyHopTable.m_FrequencyHopValues = new int[frequencyHopValuesCount];
                            for (int k = 0; k < frequencyHopValuesCount; k++)
                            {
                                // Each table's frequencies are 32-bit values read from that
                                // table's own pFreqList at byte offset 4*k. They do not share one
                                // list across tables.
                                frequencyHopTable.m_FrequencyHopValues[k] =
                                    Marshal.ReadInt32(freq_hop_table.pFreqList, k * 4);
                            }
                        }
                        readerCaps.FrequencyHopInfo.m_FrepuencyHopTables.Add(frequencyHopTable);
                    }
                }
                // Fixed frequencies use the same layout of 32-bit values. A count of zero keeps
                // the previous m_FixedFreqValues.
                uint FixedFreqValuesCount = caps.fixedFreqInfo.numFreq;
                if (0 < FixedFreqValuesCount)
                {
                    readerCaps.m_FixedFreqValues = new int[FixedFreqValuesCount];
                    IntPtr pFixedFreqValueList = caps.fixedFreqInfo.pFreqList;
                    for (int j = 0; j < FixedFreqValuesCount; j++)
                    {
                        readerCaps.m_FixedFreqValues[j] =
                            Marshal.ReadInt32(pFixedFreqValueList, 4 * j);
                    }
                }
                // The duty cycle table is optional. A null pointer skips it and leaves
                // m_DutyCycleValues as it was.
                if (caps.lpDutyCycleTable != IntPtr.Zero)
                {
                    DUTY_CYCLE_TABLE dutyCycleTable =
                            (DUTY_CYCLE_TABLE)Marshal.PtrToStructure(new IntPtr(caps.lpDutyCycleTable.ToInt64()), typeof(DUTY_CYCLE_TABLE));
                    // The array is allocated before the loop, so a zero count gives an empty array
                    // instead of keeping the old one.
                    readerCaps.m_DutyCycleValues = new ushort[dutyCycleTable.numValues];
                    for (int count = 0; count < dutyCycleTable.numValues; count++)
                    {
                        // The 16-bit value is read as signed and then cast to ushort, which keeps
                        // the bit pattern. A raw 0xFFFF reads as -1 and becomes 65535.
                        readerCaps.m_DutyCycleValues[count] =(ushort)Marshal.ReadInt16
                            (dutyCycleTable.pDutyCycleValueList, 2 * count);
                    }
                }
                // The module version list is optional as well. A null pointer skips it and leaves
                // m_ReaderModuleVersions unchanged.
                if (caps.lpVersions != IntPtr.Zero)
                {
                    READER_MODULE_VERSIONS readerModuleVersions =
                        (READER_MODULE_VERSIONS)Marshal.PtrToStructure(new IntPtr(caps.lpVersions.ToInt64()), typeof(READER_MODULE_VERSIONS));
                    int sizeOfVERSION = Marshal.SizeOf(typeof(VERSION));
                    int versionsCount = 0;
                    // The array is created even for zero versions, which yields an empty array
                    // rather than keeping the previous one.
                    readerCaps.m_ReaderModuleVersions = new ReaderModuleVersion[readerModuleVersions.numVersions];
                    if (0 < readerModuleVersions.numVersions)
                    {
                        for (int num = 0; num < readerModuleVersions.numVersions; num++)
                        {
                            // VERSION structs sit next to each other in memory. Each one is read
                            // at pVersionList plus a running offset that grows by
                            // Marshal.SizeOf(VERSION), and its name and version are copied into a
                            // new ReaderModuleVersion at the same index.
                            VERSION version =
                            (VERSION)Marshal.PtrToStructure(new IntPtr(readerModuleVersions.pVersionList.ToInt64() + versionsCount), 
                            typeof(VERSION));
                            versionsCount += (int)sizeOfVERSION;
                            readerCaps.m_ReaderModuleVersions[num] = new ReaderModuleVersion();
                            readerCaps.m_ReaderModuleVersions[num].m_sModuleName=version.moduleName;
                            readerCaps.m_ReaderModuleVersions[num].m_sModuleVersion=version.moduleVersion;
                        }
                    }
                }               
            }
            // This is the native code. When it is not success, readerCaps has not been modified by
            // this call.
            return result;
        }
        /// <summary>
        /// Copies the per-antenna operation counters from the native READER_STATS into readerStats,
        /// but only on success. On failure, readerStats is left as it was passed in.
        /// </summary>
        internal static RFIDResults GetReaderStats(
                                [In] IntPtr readerHandle,
                                [In] ushort antennaID, 
                                ref ReaderStatistics readerStats)
        {
            READER_STATS stats = new READER_STATS();
            RFIDResults result = RFID_GetReaderStats(readerHandle, antennaID, ref stats);
            if (RFIDResults.RFID_API_SUCCESS == result)
            {
                readerStats.m_IdentifiedSuccessCount = stats.identifiedSuccessCount;
                readerStats.m_IdentifiedFailureCount = stats.identifiedFailureCount;
                readerStats.m_ReadSuccessCount = stats.readSuccessCount;
                readerStats.m_ReadFailureCount = stats.readFailureCount;
                readerStats.m_WriteSuccessCount = stats.writeSuccessCount;
                readerStats.m_WriteFailureCount = stats.writeFailureCount;
                readerStats.m_KillSuccessCount = stats.killSuccessCount;
                readerStats.m_KillFailureCount = stats.killFailureCount;
                readerStats.m_LockSuccessCount = stats.lockSuccessCount;
                readerStats.m_LockFailureCount = stats.lockFailureCount;
                readerStats.m_BlockWriteSuccessCount = stats.blockWriteSuccessCount;
                readerStats.m_BlockWriteFailureCount = stats.blockWriteFailureCount;
                readerStats.m_BlockEraseSuccessCount = stats.blockEraseSuccessCount;
                readerStats.m_BlockEraseFailureCount = stats.blockEraseFailureCount;
                readerStats.m_BlockPermalockSuccessCount = stats.blockPermalockSuccessCount;
                readerStats.m_BlockPermalockFailureCount = stats.blockPermalockFailureCount;
                // Counters beyond the common success and failure pairs go into nested objects on
                // readerStats. Those nested objects must be non-null before this call, because
                // they are assigned through directly.
                readerStats.NXP.m_ChangeEASSuccessCount = stats.nxpChangeEASSuccessCount;
                readerStats.NXP.m_ChangeEASFailureCount = stats.nxpChangeEASFailureCount;
                readerStats.NXP.m_EASAlarmSuccessCount = stats.nxpEASAlarmSuccessCount;
                readerStats.NXP.m_EASAlarmFailureCount = stats.nxpEASAlarmFailureCount;
                readerStats.NXP.m_ReadProtectSuccessCount = stats.nxpReadProtectSuccessCount;
                readerStats.NXP.m_ReadProtectFailureCount = stats.nxpReadProtectFailureCount;
                readerStats.NXP.m_ResetReadProtectSuccessCount = stats.nxpResetReadProtectSuccessCount;
                readerStats.NXP.m_ResetReadProtectFailureCount = stats.nxpResetReadProtectFailureCount;
                readerStats.NXP.m_CalibrateSuccessCount = stats.nxpCalibrateSuccessCount;
                readerStats.NXP.m_CalibrateFailureCount = stats.nxpCalibrateFailureCount;
                readerStats.NXP.m_ChangeConfigSuccessCount = stats.nxpChangeConfigSuccessCount;
                readerStats.NXP.m_ChangeConfigFailureCount = stats.nxpChangeConfigFailureCount;
                readerStats.Fujitsu.m_ChangeWordLockSuccessCount = stats.fujitsuChangeWordLockSuccessCount;
                readerStats.Fujitsu.m_ChangeWordLockFailureCount = stats.fujitsuChangeWordLockFailureCount;
                readerStats.Fujitsu.m_ChangeBlockLockSuccessCount = stats.fujitsuChangeBlockLockSuccessCount;
                readerStats.Fujitsu.m_ChangeBlockLockFailureCount = stats.fujitsuChangeBlockLockFailureCount;
                readerStats.Fujitsu.m_ReadBlockLockSuccessCount = stats.fujitsuReadBlockLockSuccessCount;
                readerStats.Fujitsu.m_ReadBlockLockFailureCount = stats.fujitsuReadBlockLockFailureCount;
                readerStats.Fujitsu.m_ChangeBlockOrAreaGroupPasswordSuccessCount = 
                    stats.fujitsuChangeBlockOrAreaGroupPasswordSuccessCount;
                readerStats.Fujitsu.m_ChangeBlockOrAreaGroupPasswordFailureCount = 
                    stats.fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
                readerStats.Fujitsu.m_BurstWriteSuccessCount = stats.fujitsuBurstWriteSuccessCount;
                readerStats.Fujitsu.m_BurstWriteFailureCount = stats.fujitsuBurstWriteFailureCount;
                readerStats.Fujitsu.m_BurstEraseSuccessCount = stats.fujitsuBurstEraseSuccessCount;
                readerStats.Fujitsu.m_BurstEraseFailureCount = stats.fujitsuBurstEraseFailureCount;
                readerStats.Fujitsu.m_AreaReadLockSuccessCount = stats.fujitsuAreaReadLockSuccessCount;
                readerStats.Fujitsu.m_AreaReadLockFailureCount = stats.fujitsuAreaReadLockFailureCount;
                readerStats.Fujitsu.m_AreaWriteLockSuccessCount = stats.fujitsuAreaWriteLockSuccessCount;
                readerStats.Fujitsu.m_AreaWriteLockFailureCount = stats.fujitsuAreaWriteLockFailureCount;
                readerStats.Fujitsu.m_AreaWriteLockWOPasswordSuccessCount =
                    stats.fujitsuAreaWriteLockWOPasswordSuccessCount;
                readerStats.Fujitsu.m_AreaWriteLockWOPasswordFailureCount =
                    stats.fujitsuAreaWriteLockWOPasswordFailureCount;
                readerStats.Impinj.m_QTSuccesCount = stats.impinjQTSuccessCount;
                readerStats.Impinj.m_QTFailureCount = stats.impinjQTFailureCount;
            }
            return result;
        }
        internal static RFIDResults GetReadPointStatus(
                                [In] IntPtr readerHandleManagementHandle,
                                [In] ushort antennaID,
                                ref READPOINT_STATUS readpointStatus)
        {
            // The flag starts as false, so a native call that does not write it reads as disabled.
            // The result is used only on success.
            bool bStatus = false;//initialize to false
            //call DLL function for the actual status
            RFIDResults result= RFID_GetReadPointStatus(readerHandleManagementHandle,
                                                        antennaID,
                                                        ref bStatus);
            // readpointStatus is written only on success, unlike in GetRadioPowerState, so the
            // caller's value survives a failed call.
            if (RFIDResults.RFID_API_SUCCESS == result)
            {
                // A true flag maps to ENABLE and a false flag to DISABLE. No other
                // READPOINT_STATUS value can come out of this method.
                if (true == bStatus)
                {
                    readpointStatus = READPOINT_STATUS.ENABLE;
                }
                else
                {
                    readpointStatus = READPOINT_STATUS.DISABLE;
                }
            }
            return result;
        }
    }
}
