/*
 * Bridges managed RFID operation settings to the native reader library: extern declarations call
 * into rfidapi32pc.dll, converter methods copy trigger, antenna, antenna-config and zone-sequence
 * objects into HGlobal blocks, and wrapper methods join the two. Each wrapper converts its inputs,
 * calls the native function, frees the blocks it allocated whatever result came back, then returns
 * that result unchanged. Nested blocks are written before the outer structure so the outer copy
 * carries their addresses, and the wrappers read the outer structure back from unmanaged memory to
 * find those addresses when freeing. A null trigger or antenna object reaches the native call as
 * IntPtr.Zero. The antenna-config and zone-sequence converters leave all freeing to their callers.
 */
using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    partial class CAPIAccess
    {
        #region Inventory

        /// <summary>
		/// Performs tag inventory.
		/// </summary>
		/// <param name="readerHandle">Handle to reader obtained by connecting to  reader.  </param>
		/// <param name="lpPostFilter">Pointer to post filter structure (for tag collection and report purpose)</param>
		/// <param name="lpAntennaInfo">Pointer to antenna list</param>
		/// <param name="lpTriggerInfo">Pointer to trigger info structure</param>
		/// <param name="rsvd">reserved</param>
		/// <returns>
		///     RFID_API_SUCCESS    Operation succeeded.
        ///		RFID_OPERATION_IN_PROGRESS If operation is already in progress.
		///     RFID_API_MEMORY_ALLOC_ERROR If out of Memory. Reinitialize host system.
		///		RFID_API_COMMAND_FAILURE	Command failed with Reader.
		///     RFID_API_PORT_ERROR  Error initialising communication Port
		///     RFID_API_TIMEOUT  API request timeout (The inventory command will still be running)
		///     RFID_API_MODULE_ERROR  Internal Module error
		///     RFID_NOT_CONNECTED  Reader not connected
		///     RFID_ACCESS_NOT_READY System not ready for access operations
		///     RFID_INVALID_HANDLE Reader handle is not valid 
		///     RFID_INVALID_SESSION Session number is not valid.  Valid values are 0 - 3
		///		RFID_INVALID_Q_VALUE Q value is not valid.  Valid values are 0 - 15
		///		RFID_INVALID_ANTENNA_ID Antenna ID not valid 
		///		RFID_INVALID_TRANSMIT_POWER	Transmit power not valid
		///		RFID_NO_ANTENNA_AVAILABLE   No antenna available
        /// </returns>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_PerformInventory([In] IntPtr readerHandle, [In] IntPtr lpPostFilter, [In] IntPtr lpAntennaInfo, [In] IntPtr lpTriggerInfo, [In] IntPtr rsvd);

        #endregion

        #region RFSurvey

        /// <summary>
        ///  RFID_StartRFSurvey will start the RF survey on reader
        /// </summary>
        /// <param name="readerHandle">Handle to reader obtained by connecting to  reader.  </param>
        /// <param name="antennaID">Antenna on which RF survey to be performed. (Antenna Port )</param>
        /// <param name="lpRfSurveyStopTriggerInfo">Stop Trigger type</param>
        /// <param name="startFrequency">Start Frequency</param>
        /// <param name="endFrequency">Stop Frequency</param>
        /// <param name="rsvd">reserved</param>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_StartRFSurvey([In] IntPtr readerHandle, [In] UInt16 antennaID, [In] IntPtr lpRfSurveyStopTriggerInfo, [In] UInt32 startFrequency, [In] UInt32 endFrequency,
            [In] IntPtr rsvd);

        #endregion

        #region TagLocationing

        /// <summary>
        /// Native entry point for locating one tag: pTagID points to the raw tag ID bytes and
        /// tagIDLength is their count in bytes, not hex characters; lpAntennaInfo points to an
        /// ANTENNA_INFO block or is zero, and both reserved pointers are passed as IntPtr.Zero by
        /// the wrapper below.
        /// </summary>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_PerformTagLocationing([In] IntPtr readerHandle, [In] IntPtr pTagID, [In] uint tagIDLength,[In] IntPtr lpAntennaInfo, [In] IntPtr rsvd,
                [In] IntPtr rsvd1);

        /// <summary>
        /// Ends a locationing run started through RFID_PerformTagLocationing on the same reader
        /// handle.
        /// </summary>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_StopTagLocationing([In] IntPtr readerHandle);

        #endregion

        #region NXPEASScan

        /// <summary>
        /// Perform NXP EAS scan operation
        /// </summary>
        /// <param name="readerHandle">Reader handle</param>
        /// <param name="lpAntennaInfo">Antennas to be used in the operation</param>
        /// <param name="lpTriggerInfo">Trigger information (periodic, duration or GPI)</param>
        /// <param name="rsvd">reserved</param>
        /// <returns>
        ///  RFID_API_SUCCESS       Operation succeeded
        ///  RFID_API_MEMORY_ALLOC_ERROR If out of Memory. Reinitialize host system
        ///  RFID_API_PORT_ERROR       Error initialising communication Port
        ///  RFID_API_TIMEOUT          API request timeout. The NXP EAS command will still be running
        ///  RFID_API_MODULE_ERROR     Internal Module error
        ///  RFID_NOT_CONNECTED        Reader not connected
        ///  RFID_INVALID_HANDLE       Reader handle is not valid
        ///  RFID_ACCESS_NOT_READY     System not ready for access operations 
        /// </returns>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_PerformNXPEASScan([In] IntPtr readerHandle, [In] IntPtr lpAntennaInfo,
            [In] IntPtr lpTriggerInfo, [In] IntPtr rsvd);

        /// <summary>
        /// Ends an EAS scan started through RFID_PerformNXPEASScan on the same reader handle.
        /// </summary>
        [DllImport("rfidapi32pc.dll")]
        internal static extern RFIDResults RFID_StopNXPEASScan([In] IntPtr readerHandle);

        #endregion

        #region Common Functions for all Operations

        /// <summary>
        /// Convert Trigger info from managed type to unmanaged type
        /// </summary>
        /// <param name="triggerInfo"></param>
        /// <param name="triggerInfoStruct"></param>
        /// <param name="lpTriggerInfo"></param>
        internal static void ConvertTriggerInfoToUnmanagedType([In]TriggerInfo triggerInfo, [In] TRIGGER_INFO triggerInfoStruct, [In, Out] ref IntPtr lpTriggerInfo)
        {
            // With a null trigger nothing is allocated and lpTriggerInfo keeps the value the
            // caller passed in, IntPtr.Zero from every wrapper here, so the native call receives a
            // null trigger pointer.
            if (triggerInfo != null)
            {
                triggerInfoStruct.tagReportTrigger = triggerInfo.TagReportTrigger;

                // A zero period means no report trigger block is allocated, and lpReportTriggers
                // keeps the value it had in the struct passed in; the wrappers pass a freshly
                // constructed struct.
                if (triggerInfo.ReportTriggers.Period != 0)
                {

                    REPORT_TRIGGERS reportTriggerStruct = new REPORT_TRIGGERS();
                    reportTriggerStruct.Period = triggerInfo.ReportTriggers.Period;
                    
                    // Each nested block is allocated at the exact marshalled size and filled with
                    // fDeleteOld false, because fresh HGlobal memory holds no earlier structure
                    // whose references would need releasing.
                    triggerInfoStruct.lpReportTriggers = Marshal.AllocHGlobal(Marshal.SizeOf(reportTriggerStruct));
                    Marshal.StructureToPtr(reportTriggerStruct, triggerInfoStruct.lpReportTriggers, false);
                }

                // The type is always copied, but only the GPI, periodic and handheld types fill
                // the value union; any other start type is sent with just its type set.
                triggerInfoStruct.startTrigger.type = triggerInfo.StartTrigger.Type;
                switch (triggerInfo.StartTrigger.Type)
                {
                    case START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI:

                        // The native field takes 1 or 0, so the managed bool is mapped by hand
                        // instead of being marshalled directly.
                        if (triggerInfo.StartTrigger.GPI.GPIEvent)
                        {
                            triggerInfoStruct.startTrigger.value.gpi.eventInfo = 1;
                        }
                        else
                        {
                            triggerInfoStruct.startTrigger.value.gpi.eventInfo = 0;
                        }
                        triggerInfoStruct.startTrigger.value.gpi.portNumber = (UInt16)triggerInfo.StartTrigger.GPI.PortNumber;
                        triggerInfoStruct.startTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StartTrigger.GPI.Timeout;

                        break;
                    case START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC:

                        triggerInfoStruct.startTrigger.value.periodic.periodMilliseconds = triggerInfo.StartTrigger.Periodic.Period;
                        // The start time is marshalled into its own block and only its pointer is
                        // stored; the wrappers free it only when they read back a periodic start
                        // type, which matches the only case where this block exists.
                        SYSTEMTIME systemTimeS = new SYSTEMTIME(triggerInfo.StartTrigger.Periodic.StartTime);
                        triggerInfoStruct.startTrigger.value.periodic.startTime = Marshal.AllocHGlobal(Marshal.SizeOf(systemTimeS));
                        Marshal.StructureToPtr(systemTimeS, triggerInfoStruct.startTrigger.value.periodic.startTime, false);

                        break;
                    case START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD:

                        triggerInfoStruct.startTrigger.value.handheld.handheldEvent = triggerInfo.StartTrigger.Handheld.HandheldEvent;
                        triggerInfoStruct.startTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StartTrigger.Handheld.Timeout;
                        break;
                }

                // As with the start trigger, only the five listed stop types fill the value union;
                // other types carry just the type.
                triggerInfoStruct.stopTrigger.type = (STOP_TRIGGER_TYPE)triggerInfo.StopTrigger.Type;
                switch (triggerInfo.StopTrigger.Type)
                {
                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:

                        triggerInfoStruct.stopTrigger.value.duration = triggerInfo.StopTrigger.Duration;

                        break;
                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT:

                        if (triggerInfo.StopTrigger.GPI.GPIEvent)
                        {
                            triggerInfoStruct.stopTrigger.value.gpi.eventInfo = 1;
                        }
                        else
                        {
                            triggerInfoStruct.stopTrigger.value.gpi.eventInfo = 0;
                        }

                        triggerInfoStruct.stopTrigger.value.gpi.portNumber = (UInt16)triggerInfo.StopTrigger.GPI.PortNumber;
                        triggerInfoStruct.stopTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StopTrigger.GPI.Timeout;

                        break;
                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:

                        triggerInfoStruct.stopTrigger.value.numAttempts.n = triggerInfo.StopTrigger.NumAttempts.N;
                        triggerInfoStruct.stopTrigger.value.numAttempts.timeoutMilliseconds = triggerInfo.StopTrigger.NumAttempts.Timeout;

                        break;

                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT:

                        triggerInfoStruct.stopTrigger.value.tagObservation.n = triggerInfo.StopTrigger.TagObservation.N;
                        triggerInfoStruct.stopTrigger.value.tagObservation.timeoutMilliseconds = triggerInfo.StopTrigger.TagObservation.Timeout;

                        break;

                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT:

                        triggerInfoStruct.stopTrigger.value.handheld.handheldEvent = triggerInfo.StopTrigger.Handheld.HandheldEvent;
                        triggerInfoStruct.stopTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StopTrigger.Handheld.Timeout;
                        break;
                }


                // The event report block is created only when tag event reporting is enabled;
                // otherwise lpTagEventReportInfo keeps the passed-in struct's value, and the later
                // free receives that value.
                if (triggerInfo.EnableTagEventReport)
                {
                    TAG_EVENT_REPORT_INFO tagEventStruct = new TAG_EVENT_REPORT_INFO();
                    tagEventStruct.reportNewTagEvent = triggerInfo.TagEventReportInfo.ReportNewTagEvent;
                    tagEventStruct.reportTagInvisibleEvent = triggerInfo.TagEventReportInfo.ReportTagInvisibleEvent;
                    tagEventStruct.reportTagBackToVisibilityEvent = triggerInfo.TagEventReportInfo.ReportTagBackToVisibilityEvent;
                    tagEventStruct.newTagEventModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.NewTagEventModeratedTimeoutMilliseconds;
                    tagEventStruct.tagInvisibleEventModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.TagInvisibleEventModeratedTimeoutMilliseconds;
                    tagEventStruct.tagBackToVisibilityModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.TagBackToVisibilityModeratedTimeoutMilliseconds;

                    triggerInfoStruct.lpTagEventReportInfo = Marshal.AllocHGlobal(Marshal.SizeOf(tagEventStruct));
                    Marshal.StructureToPtr(tagEventStruct, triggerInfoStruct.lpTagEventReportInfo, false);
                }

                // The outer TRIGGER_INFO is copied last so that its unmanaged copy holds the
                // nested pointers set above; the wrappers rely on reading them back from here when
                // freeing.
                lpTriggerInfo = Marshal.AllocHGlobal(Marshal.SizeOf(triggerInfoStruct));
                Marshal.StructureToPtr(triggerInfoStruct, lpTriggerInfo, false);
            }
        }

        /// <summary>
        /// Convert Stop Trigger info for rf survey from managed type to unmanaged type
        /// </summary>
        /// <param name="triggerInfo"></param>
        /// <param name="stopTriggerInfoStruct"></param>
        /// <param name="lpStopTriggerInfo"></param>
        internal static void ConvertRFSurveyStopTriggerInfoToUnmanagedType([In]TriggerInfo triggerInfo, [In] RFSURVEY_STOP_TRIGGER stopTriggerInfoStruct, [In, Out] ref IntPtr lpStopTriggerInfo)
        {
            // A null trigger leaves lpStopTriggerInfo as passed in, so RF survey is started with a
            // null stop trigger pointer.
            if (triggerInfo != null)
            {
                stopTriggerInfoStruct.type = (STOP_TRIGGER_TYPE)triggerInfo.StopTrigger.Type;
                // Only duration and N-attempts stop types fill the value here; any other type,
                // including GPI or tag observation, is sent with its type set and the value left
                // as in the passed-in struct.
                switch (triggerInfo.StopTrigger.Type)
                {
                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:

                        stopTriggerInfoStruct.value.duration = triggerInfo.StopTrigger.Duration;

                        break;

                    case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:

                        stopTriggerInfoStruct.value.numAttempts.n = triggerInfo.StopTrigger.NumAttempts.N;
                        stopTriggerInfoStruct.value.numAttempts.timeoutMilliseconds = triggerInfo.StopTrigger.NumAttempts.Timeout;

                        break;
                }

                // This is the only allocation the RF survey conversion makes, which is why
                // PerformRFSurvey frees a single block.
                lpStopTriggerInfo = Marshal.AllocHGlobal(Marshal.SizeOf(stopTriggerInfoStruct));
                Marshal.StructureToPtr(stopTriggerInfoStruct, lpStopTriggerInfo, false);
            }
        }

        /// <summary>
        /// Convert antenna info from managed type to unmanaged Type
        /// </summary>
        /// <param name="antennaInfo"></param>
        /// <param name="antennaInfoStruct"></param>
        /// <param name="lpAntennaInfo"></param>
        internal static void ConvertAntennaInfoToUnmanagedType([In]AntennaInfo antennaInfo, [In] ANTENNA_INFO antennaInfoStruct, [In, Out] ref IntPtr lpAntennaInfo)
        {
            // Both the object and its ID array must be present; otherwise nothing is allocated and
            // lpAntennaInfo stays IntPtr.Zero, which the wrappers test before freeing.
            if (antennaInfo != null && antennaInfo.AntennaID != null)
            {
                // IDs are narrowed to 16 bits to match the native antenna list, so the block is
                // two bytes per antenna; three antennas give a 6-byte list and length 3.
                Int16[] antennaIDArray = new Int16[antennaInfo.AntennaID.Length];

                antennaInfoStruct.length = (UInt32)antennaInfo.AntennaID.Length;

                for (int i = 0; i < antennaInfo.AntennaID.Length; i++)
                {
                    antennaIDArray[i] = (Int16)antennaInfo.AntennaID[i];
                }

                antennaInfoStruct.pAntennaList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)) * antennaInfo.AntennaID.Length);
                Marshal.Copy(antennaIDArray, 0, antennaInfoStruct.pAntennaList, (int)antennaInfoStruct.length);

                // The qualifier list is sized from its own array and written as 32-bit values;
                // only the antenna count goes into the length field.
                if (antennaInfo.OperationQualifier != null)
                {
                    Int32[] antennaOperationQualifierArraylocal = new Int32[antennaInfo.OperationQualifier.Length];
                    for (int i = 0; i < antennaInfo.OperationQualifier.Length; i++)
                    {
                        antennaOperationQualifierArraylocal[i] = (Int32)antennaInfo.OperationQualifier[i];
                    }

                    antennaInfoStruct.pAntennaOpList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)) * antennaInfo.OperationQualifier.Length);
                    Marshal.Copy(antennaOperationQualifierArraylocal, 0, antennaInfoStruct.pAntennaOpList, antennaInfo.OperationQualifier.Length);

                }
                else
                {
                    antennaInfoStruct.pAntennaOpList = IntPtr.Zero;
                }

                // Written after both list pointers are set so the unmanaged ANTENNA_INFO holds
                // them; the wrappers later read it back to free pAntennaList and pAntennaOpList.
                lpAntennaInfo = Marshal.AllocHGlobal(Marshal.SizeOf(antennaInfoStruct));
                Marshal.StructureToPtr(antennaInfoStruct, lpAntennaInfo, false);
            }
        }

        /// <summary>
        /// Convert antenna config from managed type to unmanaged Type
        /// </summary>
        /// <param name="antennaConfig"></param>
        /// <param name="antennaConfigStruct"></param>
        internal static void convertAntennaConfigToUnmangedType([In]AntennaConfig antennaConfig, [In, Out] ref ANTENNA_CONFIG antennaConfigStruct)
        {
            // The struct is passed by ref, so the pointers set here reach the caller, who owns and
            // must free every block allocated below. A null antennaConfig throws here, since it is
            // dereferenced without a check.
            antennaConfigStruct.antennaID = antennaConfig.AntennaId;

            // Each of the three sections is optional; a null section allocates nothing and leaves
            // its pointer field as the caller set it.
            if (antennaConfig.AntennaRfConfig != null)
            {
                ANTENNA_RF_CONFIG antennaRfconfigStruct = new ANTENNA_RF_CONFIG();
                antennaRfconfigStruct.antennaStopTrigger.stopTriggerType = (ANTENNA_STOP_TRIGGER_TYPE)antennaConfig.AntennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
                antennaRfconfigStruct.antennaStopTrigger.stopTriggerValue = antennaConfig.AntennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
                antennaRfconfigStruct.receivePort = antennaConfig.AntennaRfConfig.ReceivePort;
                antennaRfconfigStruct.receiveSensitivityIndex = antennaConfig.AntennaRfConfig.ReceiveSensitivityIndex;
                antennaRfconfigStruct.rfModeTableIndex = antennaConfig.AntennaRfConfig.RfModeTableIndex;
                antennaRfconfigStruct.tari = (UInt16)antennaConfig.AntennaRfConfig.Tari;
                antennaRfconfigStruct.transmitFrequencyIndex = antennaConfig.AntennaRfConfig.TransmitFrequencyIndex;
                antennaRfconfigStruct.transmitPort = antennaConfig.AntennaRfConfig.TransmitPort;
                antennaRfconfigStruct.transmitPowerIndex = antennaConfig.AntennaRfConfig.TransmitPowerIndex;
                antennaConfigStruct.lpAntennaRfConfig = Marshal.AllocHGlobal(Marshal.SizeOf(antennaRfconfigStruct));
                Marshal.StructureToPtr(antennaRfconfigStruct, antennaConfigStruct.lpAntennaRfConfig, false);
            }

            if (antennaConfig.SingulationControl != null)
            {
                SINGULATION_CONTROL singulationControlStruct = new SINGULATION_CONTROL();
                singulationControlStruct.session = antennaConfig.SingulationControl.Session;
                singulationControlStruct.tagPopulation = antennaConfig.SingulationControl.TagPopulation;
                singulationControlStruct.tagTransitTimeMilliseconds = antennaConfig.SingulationControl.TagTransitTime;
                singulationControlStruct.stateAwareSingulationAction.inventoryState = (INVENTORY_STATE)antennaConfig.SingulationControl.Action.InventoryState;
                // The action flag is sent as a byte, 1 for true and 0 for false.
                singulationControlStruct.stateAwareSingulationAction.perform = antennaConfig.SingulationControl.Action.PerformStateAwareSingulationAction ? (byte)1 : (byte)0;
                singulationControlStruct.stateAwareSingulationAction.slFlag = (SL_FLAG)antennaConfig.SingulationControl.Action.SLFlag;
                antennaConfigStruct.lpSingulationControl = Marshal.AllocHGlobal(Marshal.SizeOf(singulationControlStruct));
                Marshal.StructureToPtr(singulationControlStruct, antennaConfigStruct.lpSingulationControl, false);
            }

            if (antennaConfig.PrefilterList != null)
            {
                PRE_FILTER_LIST prefilterListStruct = new PRE_FILTER_LIST();

                prefilterListStruct.preFilterCount = (UInt32)antennaConfig.PrefilterList.Length;
                // All prefilters share one contiguous block of preFilterCount PRE_FILTER entries,
                // each written in place at its own offset by the loop below.
                prefilterListStruct.lpPreFilters = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PRE_FILTER)) * antennaConfig.PrefilterList.Length);

                for (int i = 0; i < antennaConfig.PrefilterList.Length; i++)
                {
                    PRE_FILTER prefilterStruct = new PRE_FILTER();

                    prefilterStruct.memoryBank = (MEMORY_BANK)antennaConfig.PrefilterList[i].MemoryBank;
                    prefilterStruct.bitOffset = (UInt16)antennaConfig.PrefilterList[i].BitOffset;
                    prefilterStruct.filterAction = (FILTER_ACTION)antennaConfig.PrefilterList[i].FilterAction;

                    // The action parameters are filled only for state-aware or state-unaware
                    // filters; any other action leaves filterActionParams at its default.
                    if (antennaConfig.PrefilterList[i].FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
                    {
                        prefilterStruct.filterActionParams.stateAwareParams.stateAwareAction = (STATE_AWARE_ACTION)antennaConfig.PrefilterList[i].StateAwareAction.Action;
                        prefilterStruct.filterActionParams.stateAwareParams.target = (TARGET)antennaConfig.PrefilterList[i].StateAwareAction.Target;
                    }
                    else if (antennaConfig.PrefilterList[i].FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
                    {
                        prefilterStruct.filterActionParams.stateUnawareAction = (STATE_UNAWARE_ACTION)antennaConfig.PrefilterList[i].StateUnawareAction.Action;
                    }

                    prefilterStruct.truncateAction = (TRUNCATE_ACTION)antennaConfig.PrefilterList[i].TruncateAction;
                    prefilterStruct.tagPatternBitCount = (UInt16)antennaConfig.PrefilterList[i].TagPatternBitCount;

                    // TagPattern must be non-null, since its Length is read without a check.
                    byte[] tagPattern = new byte[antennaConfig.PrefilterList[i].TagPattern.Length];
                    antennaConfig.PrefilterList[i].TagPattern.CopyTo(tagPattern, 0);

                    // The pattern block is sized at one byte per pattern bit, so a
                    // TagPatternBitCount of 32 reserves 32 bytes, while the copy below writes only
                    // TagPattern.Length bytes, such as 4 for a 32-bit pattern.
                    prefilterStruct.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)antennaConfig.PrefilterList[i].TagPatternBitCount);
                    Marshal.Copy(tagPattern, 0, prefilterStruct.pTagPattern, (antennaConfig.PrefilterList[i].TagPattern.Length));

                    // Offsets are computed through ToInt64 so the arithmetic does not overflow in
                    // a 64-bit process; for i = 2 the entry lands at the base address plus twice
                    // the marshalled size of PRE_FILTER.
                    IntPtr preFilterPtr = new IntPtr(prefilterListStruct.lpPreFilters.ToInt64() + ((i) * (Marshal.SizeOf(typeof(PRE_FILTER)))));
                    
                    Marshal.StructureToPtr(prefilterStruct, preFilterPtr, false);
                }

                // The list header is allocated only after every entry is written, and it carries
                // the count and the array pointer to the native side.
                antennaConfigStruct.lpPreFilterList = Marshal.AllocHGlobal(Marshal.SizeOf(prefilterListStruct));
                Marshal.StructureToPtr(prefilterListStruct, antennaConfigStruct.lpPreFilterList, false);
            }
        }

        /// <summary>
        /// Convert Zone Sequence from managed to unmanaged type
        /// </summary>
        /// <param name="zoneSequence"></param>
        /// <param name="zoneSequenceStruct"></param>
        /// <param name="zoneSequenceInfo"></param>
        internal static void ConvertzoneSequenceToUnmanagedType([In]ZoneSequence zoneSequence, [In] ZONE_SEQUENCE zoneSequenceStruct, [In, Out] ref IntPtr zoneSequenceInfo)
        {
            // A null sequence allocates nothing and leaves zoneSequenceInfo unchanged; a non-null
            // sequence must have a non-null ZoneInfoList.
            if (zoneSequence != null)
            {
                zoneSequenceStruct.zoneListCount = (UInt32)(zoneSequence.ZoneInfoList.Count);

                // Zones are laid out in one contiguous block, one ZONE_INFO per list entry, each
                // written at base plus i times the marshalled ZONE_INFO size.
                zoneSequenceStruct.pZoneList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ZONE_INFO)) * zoneSequence.ZoneInfoList.Count);

                for (int i = 0; i < zoneSequence.ZoneInfoList.Count; i++)
                {
                    ZONE_INFO zoneInfoStruct = new ZONE_INFO();
                    // ZoneInfoList holds untyped entries, so each one is cast; an entry of any
                    // other type throws InvalidCastException.
                    ZoneSequence.ZoneInfo zoneinfo = (ZoneSequence.ZoneInfo)zoneSequence.ZoneInfoList[i];

                    zoneInfoStruct.zoneID = zoneinfo.ZoneID;
                    zoneInfoStruct.zoneOperation = zoneinfo.AntennaOperationQualifier;

                    // A zone without antennas is sent with length 0 and no list block, leaving
                    // pAntennalist at its default in the new ZONE_INFO.
                    if (zoneinfo.AntennaIdList == null)
                    {
                        zoneInfoStruct.antennaListLength = 0;
                    }
                    else
                    {
                        zoneInfoStruct.antennaListLength = (UInt32)zoneinfo.AntennaIdList.Length;

                        // As with ANTENNA_INFO, IDs are narrowed to 16 bits and written two bytes
                        // each.
                        Int16[] antennaList = new Int16[zoneinfo.AntennaIdList.Length];
                        for (int j = 0; j < zoneinfo.AntennaIdList.Length; j++)
                        {
                            antennaList[j] = (Int16)zoneinfo.AntennaIdList[j];
                        }
                        zoneInfoStruct.pAntennalist = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)) * zoneinfo.AntennaIdList.Length);

                        Marshal.Copy(antennaList, 0, zoneInfoStruct.pAntennalist, zoneinfo.AntennaIdList.Length);
                    }

                    IntPtr zoneinfoStructPtr = new IntPtr(zoneSequenceStruct.pZoneList.ToInt64() + ((i) * (Marshal.SizeOf(typeof(ZONE_INFO)))));

                    Marshal.StructureToPtr(zoneInfoStruct, zoneinfoStructPtr, false);
                }

                // The header is written last so its unmanaged copy holds the finished zone array
                // pointer; all blocks from this method are left for the caller to free.
                zoneSequenceInfo = Marshal.AllocHGlobal(Marshal.SizeOf(zoneSequenceStruct));
                Marshal.StructureToPtr(zoneSequenceStruct, zoneSequenceInfo, false);

            }
        }

        #endregion

        #region Perform Operation and Stop Operation

        /// <summary>
        /// PerformInventory
        /// </summary>
        /// <param name="readerHandle">Handle to reader obtained by connecting to  reader.  </param>
        /// <param name="postFilter">Post filter structure (for tag collection and report purpose)</param>
        /// <param name="antennaInfo">Antenna list</param>
        /// <param name="triggerInfo">Trigger info structure</param>
        /// <param name="rsvd">reserved</param>
        /// <returns></returns>
        internal static RFIDResults PerformInventory([In] IntPtr readerHandle, [In]PostFilter postFilter, [In] AntennaInfo antennaInfo, [In]TriggerInfo triggerInfo, [In] IntPtr rsvd)
        {
            // All pointers start at IntPtr.Zero so that a null input reaches the native call as a
            // null pointer and the cleanup can tell what was allocated.
            IntPtr lppostFilter = IntPtr.Zero;
            IntPtr lpantennaInfo = IntPtr.Zero ;
            IntPtr lpTrigger = IntPtr.Zero;
            POST_FILTER postFilterStruct = new POST_FILTER();
            ANTENNA_INFO antennaStruct = new ANTENNA_INFO();
            TRIGGER_INFO triggerStruct = new TRIGGER_INFO();
            // The two TAG_PATTERN locals are passed by ref so ConvertPostFilterToPtr can leave the
            // pattern and mask buffer pointers in them; they are the only record of those buffers
            // used during cleanup.
            TAG_PATTERN tagPatternAStruct=new TAG_PATTERN();
            TAG_PATTERN tagPatternBStruct=new TAG_PATTERN();

            ConvertPostFilterToPtr(postFilter, ref lppostFilter, ref postFilterStruct, ref tagPatternAStruct, ref tagPatternBStruct);     
            ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaStruct, ref lpantennaInfo);
            ConvertTriggerInfoToUnmanagedType(triggerInfo, triggerStruct, ref lpTrigger);

            // Cleanup below runs whatever the result is, including failures and timeouts, so every
            // block is released once per call.
            RFIDResults result = RFID_PerformInventory(readerHandle, lppostFilter, lpantennaInfo, lpTrigger, rsvd);
          
            // The post-filter frees run only for a non-null filter; pattern B blocks are freed
            // only when the match pattern is something other than A, and each pattern or mask
            // buffer is freed only when its bit count is nonzero and its array is set.
            if(postFilter!=null)
            {
                if(postFilter.MatchPattern!=MATCH_PATTERN.A)
                {
                    if(postFilter.TagPatternB.TagPatternBitCount!=0 && postFilter.TagPatternB.TagPattern!=null)
                        Marshal.FreeHGlobal(tagPatternBStruct.pTagPattern);

                    if(postFilter.TagPatternB.TagMaskBitCount!=0 && postFilter.TagPatternB.TagMask!=null)
                        Marshal.FreeHGlobal(tagPatternBStruct.pTagMask);

                    Marshal.FreeHGlobal(postFilterStruct.lpTagPatternB);
                }

                if(postFilter.TagPatternA.TagPatternBitCount!=0 && postFilter.TagPatternA.TagPattern!=null)
                    Marshal.FreeHGlobal(tagPatternAStruct.pTagPattern);

                if(postFilter.TagPatternA.TagMaskBitCount!=0 && postFilter.TagPatternA.TagMask!=null)
                    Marshal.FreeHGlobal(tagPatternAStruct.pTagMask);

                Marshal.FreeHGlobal(postFilterStruct.lpTagPatternA);

                // The RSSI range block is freed only when the RSSI filter is in use.
                if(postFilter.UseRSSIRangeFilter)
                {
                    Marshal.FreeHGlobal(postFilterStruct.lpRSSIRangeFilter);
                }  
       
                Marshal.FreeHGlobal(lppostFilter);
            }

            if(lpantennaInfo!=IntPtr.Zero)
            {
                // The nested list pointers are recovered from the unmanaged copy, since the
                // converter wrote them there, and the two lists are freed before the block that
                // points to them.
                antennaStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpantennaInfo, typeof(ANTENNA_INFO));
                Marshal.FreeHGlobal(antennaStruct.pAntennaList);
                Marshal.FreeHGlobal(antennaStruct.pAntennaOpList);
                Marshal.FreeHGlobal(lpantennaInfo);
            }

            // FreeHGlobal accepts IntPtr.Zero, so these frees also run when no report trigger or
            // tag event report was set.
            if (triggerInfo != null)
            {
                // Reading the trigger back gives the nested pointers the converter stored; the
                // start time block is freed only for a periodic start trigger, and the outer block
                // is freed last.
                triggerStruct = (TRIGGER_INFO)Marshal.PtrToStructure(lpTrigger, typeof(TRIGGER_INFO));
                Marshal.FreeHGlobal(triggerStruct.lpReportTriggers);
                Marshal.FreeHGlobal(triggerStruct.lpTagEventReportInfo);
                if (triggerStruct.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
                    Marshal.FreeHGlobal(triggerStruct.startTrigger.value.periodic.startTime);
                Marshal.FreeHGlobal(lpTrigger);
            }
    

            return result;
        }

        internal static RFIDResults PerformRFSurvey([In] IntPtr readerHandle, [In] UInt16 antennaID, [In] TriggerInfo lpRfSurveyStopTriggerInfo, [In] UInt32 startFrequency, [In] UInt32 endFrequency, [In] IntPtr rsvd)
        {
            // Starts at IntPtr.Zero so a null trigger passes a null stop-trigger pointer to the
            // native survey call.
            IntPtr lpStopTrigger = IntPtr.Zero;
            RFSURVEY_STOP_TRIGGER stopTriggerInfoStruct = new RFSURVEY_STOP_TRIGGER();

            ConvertRFSurveyStopTriggerInfoToUnmanagedType(lpRfSurveyStopTriggerInfo, stopTriggerInfoStruct, ref lpStopTrigger);

            RFIDResults result = RFID_StartRFSurvey(readerHandle, antennaID, lpStopTrigger, startFrequency, endFrequency,rsvd);

            // Only the outer stop-trigger block exists, so one free is enough; with a null trigger
            // nothing was allocated and nothing is freed.
            if (lpRfSurveyStopTriggerInfo != null)
            {
                Marshal.FreeHGlobal(lpStopTrigger);
            }

            return result;
        }

        internal static RFIDResults PerformTagLocationing([In] IntPtr readerHandle, String tagID, [In] AntennaInfo antennaInfo)
        {
            IntPtr lpantennaInfo =  IntPtr.Zero;
            IntPtr lpTagID = IntPtr.Zero;
            ANTENNA_INFO antennaStruct = new ANTENNA_INFO();
            ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaStruct, ref lpantennaInfo);

            Byte[] structTagID = null;
            uint tagIDLen = 0;

            // Only the exact empty string skips the conversion; the native call then gets a null
            // tag pointer and a length of 0.
            if (tagID != String.Empty)
            {
                // The hex string yields one byte per two characters, and each loop pass turns four
                // characters into two bytes. For "A1B2C3D4", the buffer has 4 bytes and two passes
                // produce 0xA1, 0xB2, 0xC3, 0xD4. A length not divisible by four leaves trailing
                // bytes at 0: six characters give a 3-byte buffer whose last byte stays 0.
                structTagID = new Byte[tagID.Length / 2];

                for (int i = 0; i < tagID.Length / 4; i++)
                {
                    // Convert.ToByte with base 16 throws FormatException for characters that are
                    // not hex digits.
                    structTagID[2 * i]      = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
                    structTagID[(2 * i) + 1] = Convert.ToByte(tagID.Substring((i * 4) + 2, 2), 16);
                }
                lpTagID = Marshal.AllocHGlobal((sizeof(Byte) * structTagID.Length));
                Marshal.Copy(structTagID, 0, lpTagID, structTagID.Length);
                // The length passed to the native call is in bytes, the buffer length, not the
                // character count of tagID.
                tagIDLen = (uint)structTagID.Length;
            }

            // Both reserved parameters are always passed as IntPtr.Zero here.
            RFIDResults result = RFID_PerformTagLocationing(readerHandle, lpTagID, tagIDLen, lpantennaInfo, IntPtr.Zero,IntPtr.Zero);

            // Same cleanup as for inventory: the antenna lists are found through the unmanaged
            // ANTENNA_INFO copy, then that block is freed.
            if (lpantennaInfo != IntPtr.Zero)
            {
                antennaStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpantennaInfo, typeof(ANTENNA_INFO));
                Marshal.FreeHGlobal(antennaStruct.pAntennaList);
                Marshal.FreeHGlobal(antennaStruct.pAntennaOpList);
                Marshal.FreeHGlobal(lpantennaInfo);
            }

            // Uses the same test as the allocation, so the tag ID buffer is freed only when it was
            // created.
            if (tagID != String.Empty)
            {
                Marshal.FreeHGlobal(lpTagID);
            }
            return result;
        }

        internal static RFIDResults PerformNXPEASScan([In] IntPtr readerHandle, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
        {
            IntPtr lpantennaInfo = IntPtr.Zero;
            IntPtr lpTrigger = IntPtr.Zero;
            ANTENNA_INFO antennaStruct = new ANTENNA_INFO();
            TRIGGER_INFO triggerStruct = new TRIGGER_INFO();

            // Follows the inventory path without a post filter: convert antennas and triggers,
            // call the native scan, then free in the same order whatever the result.
            ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaStruct, ref lpantennaInfo);
            ConvertTriggerInfoToUnmanagedType(triggerInfo, triggerStruct, ref lpTrigger);

            RFIDResults result = RFID_PerformNXPEASScan(readerHandle, lpantennaInfo, lpTrigger, rsvd);

            if (lpantennaInfo != IntPtr.Zero)
            {
                antennaStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpantennaInfo, typeof(ANTENNA_INFO));
                Marshal.FreeHGlobal(antennaStruct.pAntennaList);
                Marshal.FreeHGlobal(antennaStruct.pAntennaOpList);
                Marshal.FreeHGlobal(lpantennaInfo);
            }

            if (triggerInfo != null)
            {
                // The trigger blocks are recovered and freed exactly as in PerformInventory, with
                // the start time freed only for a periodic start trigger.
                triggerStruct = (TRIGGER_INFO)Marshal.PtrToStructure(lpTrigger, typeof(TRIGGER_INFO));
                Marshal.FreeHGlobal(triggerStruct.lpReportTriggers);
                Marshal.FreeHGlobal(triggerStruct.lpTagEventReportInfo);
                if (triggerStruct.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
                    Marshal.FreeHGlobal(triggerStruct.startTrigger.value.periodic.startTime);
                Marshal.FreeHGlobal(lpTrigger);
            }

            return result;
        }

        internal static RFIDResults StopTagLocationing([In] IntPtr readerHandle)
        {
            // No marshalling is needed, so the stop call passes the handle straight through and
            // returns the native result.
            return RFID_StopTagLocationing(readerHandle);
        }

        internal static RFIDResults StopNXPEASScan([In] IntPtr readerHandle)
        {
            // Like StopTagLocationing, this forwards the handle and returns the native result
            // unchanged.
            return RFID_StopNXPEASScan(readerHandle);
        }
        #endregion
    }
}
