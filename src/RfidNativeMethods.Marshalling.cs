/*
 * Converts managed RFID request objects (trigger settings, antenna lists, antenna configuration,
 * zone sequences, post filters, debug masks and tag storage settings) into native structs and
 * hands them to the RFID_ native entry points. Each Marshal method fills a caller-supplied struct,
 * allocates HGlobal blocks for nested data and stores their pointers in that struct. It then
 * copies the struct into one more block returned through nativePtr. The Perform wrappers call
 * these methods, invoke the native function, and then release the blocks through FreeTriggerInfo,
 * FreeAntennaInfo or inline frees, guarded by the same null checks that guarded allocation. Nested
 * pointers must be stored before the outer StructureToPtr, which copies the struct as it is at
 * that moment. Several methods near the end only forward their arguments.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;

using rfid.api;
using static rfid.api.Events;

internal partial class RfidNativeMethods
{
    /// <summary>
    /// Does nothing when triggerInfo is null, so nativePtr keeps whatever the caller passed in.
    /// nativeConfig is taken by ref so that the caller keeps the nested block pointers (report
    /// period, periodic start time, tag event report) and can later pass them to FreeTriggerInfo
    /// together with nativePtr.
    /// </summary>
    internal static void MarshalTriggerInfo(TriggerInfo triggerInfo, ref TriggerInfoNative nativeConfig, ref IntPtr nativePtr)
    {
        if (triggerInfo != null)
        {
            nativeConfig.tagReportTrigger = triggerInfo.TagReportTrigger;
            // A zero period means no report-period block is built. lpReportTriggers then keeps its
            // incoming value, which is zero for a freshly constructed struct, and FreeTriggerInfo
            // ignores that zero.
            if (triggerInfo.ReportTriggers.Period != 0)
            {
                ReportPeriod reportPeriod = new ReportPeriod();
                reportPeriod.Period = triggerInfo.ReportTriggers.Period;
                // Sized with Marshal.SizeOf so that the block matches the marshalled layout.
                // StructureToPtr gets false for fDeleteOld because the new block holds no earlier
                // structure whose contents would need releasing.
                nativeConfig.lpReportTriggers = Marshal.AllocHGlobal(Marshal.SizeOf(reportPeriod));
                Marshal.StructureToPtr(reportPeriod, nativeConfig.lpReportTriggers, false);
            }
            nativeConfig.startTrigger.type = triggerInfo.StartTrigger.Type;
            // Only the union member that belongs to the chosen start type is written. For any
            // start type not listed here, only the type field is set.
            switch (triggerInfo.StartTrigger.Type)
            {
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI:
                // The boolean GPI event is stored as a byte: 1 for true, 0 for false.
                if (triggerInfo.StartTrigger.GPI.GPIEvent)
                {
                    nativeConfig.startTrigger.value.gpi.eventInfo = (Byte)1;
                }
                else
                {
                    nativeConfig.startTrigger.value.gpi.eventInfo = (Byte)0;
                }
                nativeConfig.startTrigger.value.gpi.portNumber = (ushort)triggerInfo.StartTrigger.GPI.PortNumber;
                nativeConfig.startTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StartTrigger.GPI.Timeout;
                break;
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC:
                nativeConfig.startTrigger.value.periodic.periodMilliseconds = triggerInfo.StartTrigger.Periodic.Period;
                // The periodic start time is the only start-trigger value that needs its own
                // block. Because its pointer lives inside the union, FreeTriggerInfo frees it only
                // when the type is periodic.
                SystemTime startTime = new SystemTime(triggerInfo.StartTrigger.Periodic.StartTime);
                nativeConfig.startTrigger.value.periodic.startTime = Marshal.AllocHGlobal(Marshal.SizeOf(startTime));
                Marshal.StructureToPtr(startTime, nativeConfig.startTrigger.value.periodic.startTime, false);
                break;
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD:
                nativeConfig.startTrigger.value.handheld.handheldEvent = triggerInfo.StartTrigger.Handheld.HandheldEvent;
                nativeConfig.startTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StartTrigger.Handheld.Timeout;
                break;
            }
            nativeConfig.stopTrigger.type = triggerInfo.StopTrigger.Type;
            // Stop triggers follow the same pattern: five types fill their own union member, and
            // any other type sets only the type field.
            switch (triggerInfo.StopTrigger.Type)
            {
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:
                nativeConfig.stopTrigger.value.duration = triggerInfo.StopTrigger.Duration;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT:
                if (triggerInfo.StopTrigger.GPI.GPIEvent)
                {
                    nativeConfig.stopTrigger.value.gpi.eventInfo = (byte)1;
                }
                else
                {
                    nativeConfig.stopTrigger.value.gpi.eventInfo = (byte)0;
                }
                nativeConfig.stopTrigger.value.gpi.portNumber = (ushort)triggerInfo.StopTrigger.GPI.PortNumber;
                nativeConfig.stopTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StopTrigger.GPI.Timeout;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:
                nativeConfig.stopTrigger.value.numAttempts.n = triggerInfo.StopTrigger.NumAttempts.N;
                nativeConfig.stopTrigger.value.numAttempts.timeoutMilliseconds = triggerInfo.StopTrigger.NumAttempts.Timeout;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT:
                nativeConfig.stopTrigger.value.tagObservation.n = triggerInfo.StopTrigger.TagObservation.N;
                nativeConfig.stopTrigger.value.tagObservation.timeoutMilliseconds = triggerInfo.StopTrigger.TagObservation.Timeout;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT:
                nativeConfig.stopTrigger.value.handheld.handheldEvent = triggerInfo.StopTrigger.Handheld.HandheldEvent;
                nativeConfig.stopTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StopTrigger.Handheld.Timeout;
                break;
            }
            // The tag event report block exists only when EnableTagEventReport is set. Otherwise
            // lpTagEventReportInfo stays as passed in (zero for a new struct), and freeing it is a
            // no-op.
            if (triggerInfo.EnableTagEventReport)
            {
                TagEventReportConfig tagEventReport = new TagEventReportConfig();
                tagEventReport.reportNewTagEvent = triggerInfo.TagEventReportInfo.ReportNewTagEvent;
                tagEventReport.reportTagInvisibleEvent = triggerInfo.TagEventReportInfo.ReportTagInvisibleEvent;
                tagEventReport.reportTagBackToVisibilityEvent = triggerInfo.TagEventReportInfo.ReportTagBackToVisibilityEvent;
                tagEventReport.reportTagMovingEvent = triggerInfo.TagEventReportInfo.ReportTagMovingEvent;
                tagEventReport.newTagEventModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.NewTagEventModeratedTimeoutMilliseconds;
                tagEventReport.tagInvisibleEventModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.TagInvisibleEventModeratedTimeoutMilliseconds;
                tagEventReport.tagBackToVisibilityModeratedTimeoutMilliseconds = triggerInfo.TagEventReportInfo.TagBackToVisibilityModeratedTimeoutMilliseconds;
                tagEventReport.tagMovementTimeoutMilliseconds = triggerInfo.TagEventReportInfo.TagMovingEventTagModeratedTimeoutMilliseconds;
                nativeConfig.lpTagEventReportInfo = Marshal.AllocHGlobal(Marshal.SizeOf(tagEventReport));
                Marshal.StructureToPtr(tagEventReport, nativeConfig.lpTagEventReportInfo, false);
            }
            // The outer copy comes last, after every nested pointer is in nativeConfig. A pointer
            // assigned after this snapshot would not reach the native side.
            nativePtr = Marshal.AllocHGlobal(Marshal.SizeOf(nativeConfig));
            Marshal.StructureToPtr(nativeConfig, nativePtr, false);
        }
    }

    /// <summary>
    /// Fills only the two stop-trigger kinds used by an RF survey: duration and N attempts.
    /// nativeStopTrigger is passed by value, so the block at nativePtr is the only filled copy. It
    /// has no nested blocks, which is why PerformRFSurvey frees nativePtr alone.
    /// </summary>
    internal static void MarshalStopTrigger(TriggerInfo triggerInfo, RfSurveyStopTriggerNative nativeStopTrigger, ref IntPtr nativePtr)
    {
        if (triggerInfo != null)
        {
            nativeStopTrigger.type = triggerInfo.StopTrigger.Type;
            switch (triggerInfo.StopTrigger.Type)
            {
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:
                nativeStopTrigger.value.duration = triggerInfo.StopTrigger.Duration;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:
                nativeStopTrigger.value.numAttempts.n = triggerInfo.StopTrigger.NumAttempts.N;
                nativeStopTrigger.value.numAttempts.timeoutMilliseconds = triggerInfo.StopTrigger.NumAttempts.Timeout;
                break;
            }
            nativePtr = Marshal.AllocHGlobal(Marshal.SizeOf(nativeStopTrigger));
            Marshal.StructureToPtr(nativeStopTrigger, nativePtr, false);
        }
    }

    internal static void MarshalAntennaInfo(AntennaInfo antennaInfo, ref AntennaList nativeList, ref IntPtr nativePtr)
    {
        // Nothing is allocated when antennaInfo or its AntennaID array is null. In that case the
        // nativeList pointers and nativePtr keep their incoming values, which are zero in every
        // caller here, so FreeAntennaInfo can still run harmlessly.
        if (antennaInfo != null && antennaInfo.AntennaID != null)
        {
            // Marshal.Copy has an Int16[] overload but none for UInt16, so the ids go through a
            // short array. The block is sized per UInt16, which is also two bytes each; three ids
            // take 6 bytes.
            Int16[] antennaIds = new Int16[antennaInfo.AntennaID.Length];
            nativeList.length = (UInt32)antennaInfo.AntennaID.Length;
            for (int j = 0; j < antennaInfo.AntennaID.Length; ++j)
            {
                antennaIds[j] = (Int16)antennaInfo.AntennaID[j];
            }
            nativeList.pAntennaList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)) * antennaInfo.AntennaID.Length);
            Marshal.Copy(antennaIds, 0, nativeList.pAntennaList, (int)nativeList.length);
            if (antennaInfo.OperationQualifier != null)
            {
                // Operation qualifiers are copied through an int array at four bytes each,
                // matching the UInt32 sizing. Their count is OperationQualifier.Length, which this
                // code does not tie to the number of antennas.
                int[] operations = new int[antennaInfo.OperationQualifier.Length];
                for (int j = 0; j < antennaInfo.OperationQualifier.Length; ++j)
                {
                    operations[j] = (int)antennaInfo.OperationQualifier[j];
                }
                nativeList.pAntennaOpList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)) * antennaInfo.OperationQualifier.Length);
                Marshal.Copy(operations, 0, nativeList.pAntennaOpList, antennaInfo.OperationQualifier.Length);
            }
            else
            {
                // A zero pointer tells the native side that no per-antenna operation list is
                // present. It also makes the matching free in FreeAntennaInfo a no-op.
                nativeList.pAntennaOpList = IntPtr.Zero;
            }
            // The outer list is copied only after both array pointers and the length have been
            // stored in nativeList.
            nativePtr = Marshal.AllocHGlobal(Marshal.SizeOf(nativeList));
            Marshal.StructureToPtr(nativeList, nativePtr, false);
        }
    }

    /// <summary>
    /// Releases what MarshalTriggerInfo allocated. The start time shares its union with the other
    /// start triggers, so it is freed only for a periodic start. Zero pointers are ignored.
    /// </summary>
    internal static void FreeTriggerInfo(TriggerInfoNative nativeConfig, IntPtr nativePtr)
    {
        Marshal.FreeHGlobal(nativeConfig.lpTagEventReportInfo);
        Marshal.FreeHGlobal(nativeConfig.lpReportTriggers);
        if (nativeConfig.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
        {
            Marshal.FreeHGlobal(nativeConfig.startTrigger.value.periodic.startTime);
        }
        Marshal.FreeHGlobal(nativePtr);
    }

    /// <summary>
    /// Releases what MarshalAntennaInfo allocated: both lists, then the block that points to them.
    /// </summary>
    internal static void FreeAntennaInfo(AntennaList nativeList, IntPtr nativePtr)
    {
        Marshal.FreeHGlobal(nativeList.pAntennaList);
        Marshal.FreeHGlobal(nativeList.pAntennaOpList);
        Marshal.FreeHGlobal(nativePtr);
    }

    /*!
	 * \brief     Transforms the AntennaConfig object into native representation ( AntennaConfigStruct ) so that it could be passed to .NET interop layer.
     * \param     config [in] Antenna config data
     * \param     nativeConfig [in, out] AntennaConfigStruct struct into which to copy antenna config properties.
	 */
    internal static void MarshalAntennaConfig(rfid.api.AntennaConfig config, ref AntennaConfigStruct nativeConfig)
    {
        // antennaID is always set. Each of the three nested parts (RF config, singulation control,
        // prefilter list) is built only when its managed counterpart is non-null; otherwise its
        // pointer keeps the caller's value. The blocks allocated here, including each filter's
        // pattern buffer, stay allocated when this method returns and are reachable only through
        // nativeConfig.
        nativeConfig.antennaID = config.AntennaId;
        if (config.AntennaRfConfig != null)
        {
            AntennaRfConfigNative rfConfig = new AntennaRfConfigNative();
            rfConfig.antennaStopTrigger.stopTriggerType = config.AntennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
            rfConfig.antennaStopTrigger.stopTriggerValue = config.AntennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
            rfConfig.receivePort = config.AntennaRfConfig.ReceivePort;
            rfConfig.receiveSensitivityIndex = config.AntennaRfConfig.ReceiveSensitivityIndex;
            rfConfig.rfModeTableIndex = config.AntennaRfConfig.RfModeTableIndex;
            rfConfig.tari = config.AntennaRfConfig.Tari;
            rfConfig.transmitFrequencyIndex = config.AntennaRfConfig.TransmitFrequencyIndex;
            rfConfig.transmitPort = config.AntennaRfConfig.TransmitPort;
            rfConfig.transmitPowerIndex = config.AntennaRfConfig.TransmitPowerIndex;
            nativeConfig.lpAntennaRfConfig = Marshal.AllocHGlobal(Marshal.SizeOf(rfConfig));
            Marshal.StructureToPtr(rfConfig, nativeConfig.lpAntennaRfConfig, false);
        }
        if (config.SingulationControl != null)
        {
            SingulationControlNative singulationStruct = new SingulationControlNative();
            singulationStruct.session = config.SingulationControl.Session;
            singulationStruct.tagPopulation = config.SingulationControl.TagPopulation;
            singulationStruct.tagTransitTimeMilliseconds = config.SingulationControl.TagTransitTime;
            singulationStruct.stateAwareSingulationAction.inventoryState = config.SingulationControl.Action.InventoryState;
            // Convert.ToByte on a bool yields 1 for true and 0 for false, the byte form the native
            // struct holds.
            singulationStruct.stateAwareSingulationAction.perform = Convert.ToByte(config.SingulationControl.Action.PerformStateAwareSingulationAction);
            singulationStruct.stateAwareSingulationAction.slFlag = config.SingulationControl.Action.SLFlag;

            nativeConfig.lpSingulationControl = Marshal.AllocHGlobal(Marshal.SizeOf(singulationStruct));
            Marshal.StructureToPtr(singulationStruct, nativeConfig.lpSingulationControl, false);
        }

        if (config.PrefilterList != null)
        {
            PreFilterListStruct preFilterList = new PreFilterListStruct();
            preFilterList.preFilterCount = (UInt32)config.PrefilterList.Length;
            // One contiguous block holds every TagFilter side by side. preFilterCount tells the
            // native side how many entries to walk.
            preFilterList.lpPreFilters = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TagFilter)) * config.PrefilterList.Length);
            for (int i = 0; i < config.PrefilterList.Length; ++i)
            {
                TagFilter filterStruct = new TagFilter();
                filterStruct.memoryBank = config.PrefilterList[i].MemoryBank;
                filterStruct.bitOffset = (ushort)config.PrefilterList[i].BitOffset;
                filterStruct.filterAction = config.PrefilterList[i].FilterAction;
                // Only the union member matching the filter action is filled. For any other
                // action, filterActionParams stays at its default.
                if (config.PrefilterList[i].FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
                {
                    filterStruct.filterActionParams.stateAwareParams.stateAwareAction = config.PrefilterList[i].StateAwareAction.Action;
                    filterStruct.filterActionParams.stateAwareParams.target = config.PrefilterList[i].StateAwareAction.Target;
                }
                else if (config.PrefilterList[i].FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
                {
                    filterStruct.filterActionParams.stateUnawareAction = config.PrefilterList[i].StateUnawareAction.Action;
                }
                filterStruct.truncateAction = config.PrefilterList[i].TruncateAction;
                filterStruct.tagPatternBitCount = (ushort)config.PrefilterList[i].TagPatternBitCount;
                Byte[] TagPattern = new byte[config.PrefilterList[i].TagPattern.Length];
                config.PrefilterList[i].TagPattern.CopyTo(TagPattern, 0);
                // The whole managed pattern, TagPattern.Length bytes, is copied into a newly
                // allocated block. That block's address goes into the filter entry before the
                // entry is written into the array.
                filterStruct.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)config.PrefilterList[i].TagPatternBitCount);
                Marshal.Copy(TagPattern, 0, filterStruct.pTagPattern, config.PrefilterList[i].TagPattern.Length);
                // Element i starts at base + i × SizeOf(TagFilter). For example, if a TagFilter
                // marshalled to 24 bytes, the entry with i = 2 would start 48 bytes in. Working in
                // Int64 keeps the address from being cut short in a 64-bit process.
                IntPtr elementPtr = new IntPtr(((IntPtr)preFilterList.lpPreFilters).ToInt64() + i * Marshal.SizeOf(typeof(TagFilter)));
                Marshal.StructureToPtr(filterStruct, elementPtr, false);
            }

            // The list header, holding the count and the array pointer, is written only after
            // every array entry is in place.
            nativeConfig.lpPreFilterList = Marshal.AllocHGlobal(Marshal.SizeOf(preFilterList));
            Marshal.StructureToPtr(preFilterList, nativeConfig.lpPreFilterList, false);
        }
    }

    /*!
	 * \brief     Transforms the zone sequence object into native representation (NativeZoneSequence struct) so that it could be passed to .NET interop layer.
     * \param     zoneSequence [in] ZoneSequence object
     * \param     nativeSequence [in] NativeZoneSequence struct into which to copy zone sequence info.
     * \param     nativePtr [in, out] Pointer to reserved memory for native structure.
	 */
    internal static void MarshalZoneSequence(ZoneSequence zoneSequence, ref NativeZoneSequence nativeSequence, ref IntPtr nativePtr)
    {
        // A null sequence leaves nativeSequence and nativePtr untouched.
        if (zoneSequence != null)
        {
            // Each entry is cast to ZoneSequence.ZoneInfo, so an element of any other type throws
            // InvalidCastException partway through, after the zone array has already been
            // allocated.
            nativeSequence.zoneListCount = (UInt32)zoneSequence.ZoneInfoList.Count;
            nativeSequence.pZoneList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ZoneInfoStruct)) * zoneSequence.ZoneInfoList.Count);
            for (int zoneCounter = 0; zoneCounter < zoneSequence.ZoneInfoList.Count; ++zoneCounter)
            {
                ZoneInfoStruct nativeZoneInfo = new ZoneInfoStruct();
                ZoneSequence.ZoneInfo zoneInfo = (ZoneSequence.ZoneInfo)zoneSequence.ZoneInfoList[zoneCounter];
                nativeZoneInfo.zoneID = zoneInfo.ZoneID;
                nativeZoneInfo.zoneOperation = zoneInfo.AntennaOperationQualifier;
                if (zoneInfo.AntennaIdList != null)
                {
                    // Antenna ids pass through an Int16 array for the same Marshal.Copy reason as
                    // in MarshalAntennaInfo, two bytes per id.
                    nativeZoneInfo.antennaListLength = (UInt32)zoneInfo.AntennaIdList.Length;
                    Int16[] antennaList = new Int16[zoneInfo.AntennaIdList.Length];
                    for (int i = 0; i < zoneInfo.AntennaIdList.Length; ++i)
                    {
                        antennaList[i] = (Int16)zoneInfo.AntennaIdList[i];
                    }

                    // Copy antenna properties to unmanaged, over-the-interop-layer accessible memory:
                    nativeZoneInfo.pAntennalist = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)) * zoneInfo.AntennaIdList.Length);
                    Marshal.Copy(antennaList, 0, nativeZoneInfo.pAntennalist, zoneInfo.AntennaIdList.Length);
                }
                else
                {
                    // With no antenna list, the length is zero and pAntennalist keeps the default
                    // zero of the freshly created struct.
                    nativeZoneInfo.antennaListLength = 0;
                }
                // Entries are laid out in the same way as prefilters: zone i starts at pZoneList +
                // i × SizeOf(ZoneInfoStruct).
                IntPtr elementPtr = new IntPtr(((IntPtr)nativeSequence.pZoneList).ToInt64() + zoneCounter * Marshal.SizeOf(typeof(ZoneInfoStruct)));
                Marshal.StructureToPtr(nativeZoneInfo, elementPtr, false);
            }
            nativePtr = Marshal.AllocHGlobal(Marshal.SizeOf(nativeSequence));
            Marshal.StructureToPtr(nativeSequence, nativePtr, false);
        }
    }

    /// <summary>
    /// Each input that is null leaves its pointer at IntPtr.Zero, so the native call receives zero
    /// for that argument. Every block allocated for this call is released after it returns,
    /// whatever the result.
    /// </summary>
    internal static RFIDResults PerformInventory(IntPtr handle, PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, IntPtr reserved)
    {
        IntPtr postFilterPtr = IntPtr.Zero;
        IntPtr antennaInfoPtr = IntPtr.Zero;
        IntPtr triggerInfoPtr = IntPtr.Zero;
        PostFilterNative filterCriteria = new PostFilterNative();
        AntennaList antennaListStruct = new AntennaList();
        TriggerInfoNative startConfigStruct = new TriggerInfoNative();
        TagPatternNative tagMaskA = new TagPatternNative();
        TagPatternNative tagMaskB = new TagPatternNative();
        // The post filter's inner structs are locals passed by ref, so their nested pattern and
        // mask pointers are still available for the frees below.
        MarshalPostFilter(postFilter, ref postFilterPtr, ref filterCriteria, ref tagMaskA, ref tagMaskB);
        MarshalAntennaInfo(antennaInfo, ref antennaListStruct, ref antennaInfoPtr);
        MarshalTriggerInfo(triggerInfo, ref startConfigStruct, ref triggerInfoPtr);
        RFIDResults result = RFID_PerformInventory(handle, postFilterPtr, antennaInfoPtr, triggerInfoPtr, reserved);

        // These frees mirror MarshalPostFilter's conditions: pattern B parts only when
        // MatchPattern is not A, and pattern or mask blocks only when their bit count is nonzero
        // and their array is non-null.
        if (postFilter != null)
        {
            if (postFilter.MatchPattern != MATCH_PATTERN.A)
            {
                if (postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
                {
                    Marshal.FreeHGlobal(tagMaskB.pTagPattern);
                }
                if (postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
                {
                    Marshal.FreeHGlobal(tagMaskB.pTagMask);
                }
                // lpTagPatternB is zero when pattern B carried no data, and FreeHGlobal ignores
                // zero.
                Marshal.FreeHGlobal(filterCriteria.lpTagPatternB);
            }
            if (postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
            {
                Marshal.FreeHGlobal(tagMaskA.pTagPattern);
            }

            if (postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
            {
                Marshal.FreeHGlobal(tagMaskA.pTagMask);
            }
            Marshal.FreeHGlobal(filterCriteria.lpTagPatternA);
            if (postFilter.UseRSSIRangeFilter)
            {
                Marshal.FreeHGlobal(filterCriteria.lpRSSIRangeFilter);
            }
            Marshal.FreeHGlobal(postFilterPtr);
        }

        // Safe to reach even when AntennaID was null, because the list pointers and antennaInfoPtr
        // were never changed from zero.
        if (antennaInfo != null)
        {
            FreeAntennaInfo(antennaListStruct, antennaInfoPtr);
        }

        if (triggerInfo != null)
        {
            FreeTriggerInfo(startConfigStruct, triggerInfoPtr);
        }
        return result;
    }

    /// <summary>
    /// Starts an RF survey.
    /// </summary>
    /// <param name="handle">Platform handle</param>
    /// <param name="triggerInfo">Trigger info</param>
    internal static RFIDResults PerformRFSurvey(IntPtr handle, UInt16 antennaId, TriggerInfo triggerInfo, UInt32 startFrequency, UInt32 endFrequency, IntPtr reserved)
    {
        IntPtr stopTriggerPtr = IntPtr.Zero;
        // A fresh struct is passed because MarshalStopTrigger only needs a template to fill.
        // stopTriggerPtr stays zero when triggerInfo is null, so the native call then receives no
        // stop trigger.
        MarshalStopTrigger(triggerInfo, new RfSurveyStopTriggerNative(), ref stopTriggerPtr);
        RFIDResults result = RFID_StartRFSurvey(handle, antennaId, stopTriggerPtr, startFrequency, endFrequency, reserved);

        // Frees under the same null test that guarded the allocation.
        if (triggerInfo != null)
        {
            Marshal.FreeHGlobal(stopTriggerPtr);
        }
        return result;
    }

    internal static RFIDResults PerformTagLocationing(IntPtr handle, string tagId, AntennaInfo antennaInfo)
    {
        IntPtr antennaInfoPtr = IntPtr.Zero;
        IntPtr pTagId = IntPtr.Zero;
        AntennaList antennaListStruct = new AntennaList();
        MarshalAntennaInfo(antennaInfo, ref antennaListStruct, ref antennaInfoPtr);
        Byte[] data = null;
        UInt32 tagIdLength = 0;
        // An empty tagId leaves pTagId zero and the length zero, so no tag id bytes are sent.
        if (tagId != String.Empty)
        {
            // Integer division drops a trailing odd character; "A1B" yields one byte, 0xA1.
            // Convert.ToByte with base 16 throws FormatException for a pair that is not hex.
            data = new Byte[tagId.Length / 2];
            // Each iteration reads two hex characters and produces one byte. For example, "A1B2"
            // becomes 0xA1 and 0xB2.
            for (int j = 0; j < tagId.Length / 2; ++j)
            {
                data[j] = Convert.ToByte(tagId.Substring(j * 2, 2), 16);
            }
            // Copy pre-filter properties to unmanaged, over-the-interop-layer accessible memory:
            pTagId = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)) * data.Length);
            Marshal.Copy(data, 0, pTagId, data.Length);
            // The length passed to the native call is the byte count, half the number of hex
            // characters.
            tagIdLength = (UInt32)data.Length;
        }
        RFIDResults result = RFID_PerformTagLocationing(handle, pTagId, tagIdLength, antennaInfoPtr, IntPtr.Zero, IntPtr.Zero);

        if (antennaInfo != null)
        {
            FreeAntennaInfo(antennaListStruct, antennaInfoPtr);
        }
        // Uses the same test as the allocation above, so pTagId is freed only if it was allocated.
        if (tagId != String.Empty)
        {
            Marshal.FreeHGlobal(pTagId);
        }
        return result;
    }

    /// <summary>
    /// Performs an NXP EAS scan.
    /// </summary>
    /// <param name="handle">Platform handle</param>
    /// <param name="antennaInfo">AntennaInfo object</param>
    /// <param name="triggerInfo">TriggerInfo object</param>
    internal static RFIDResults PerformNXPEASScan(IntPtr handle, AntennaInfo antennaInfo, TriggerInfo triggerInfo, IntPtr reserved)
    {
        IntPtr antennaInfoPtr = IntPtr.Zero;
        IntPtr triggerInfoPtr = IntPtr.Zero;
        AntennaList antennaListStruct = new AntennaList();
        TriggerInfoNative startConfigStruct = new TriggerInfoNative();
        // Follows the PerformInventory pattern without a post filter: marshal, call, then free
        // under the same null checks.
        MarshalAntennaInfo(antennaInfo, ref antennaListStruct, ref antennaInfoPtr);
        MarshalTriggerInfo(triggerInfo, ref startConfigStruct, ref triggerInfoPtr);
        RFIDResults result = RFID_PerformNXPEASScan(handle, antennaInfoPtr, triggerInfoPtr, reserved);

        if (antennaInfo != null)
        {
            FreeAntennaInfo(antennaListStruct, antennaInfoPtr);
        }

        if (triggerInfo != null)
        {
            FreeTriggerInfo(startConfigStruct, triggerInfoPtr);
        }
        return result;
    }

    /// <summary>
    /// Forwards directly to the native call; no unmanaged memory is involved.
    /// </summary>
    internal static RFIDResults StopTagLocationing(IntPtr handle)
    {
        return RFID_StopTagLocationing(handle);
    }

    internal static RFIDResults StopNXPEASScan(IntPtr handle)
    {
        return RFID_StopNXPEASScan(handle);
    }



    /// <summary>
    /// criteria, maskA and maskB are all passed by ref so that PerformInventory can free their
    /// nested blocks after the native call. Pattern A's memory bank, offset and bit count are
    /// always written, but its blocks exist only when it has pattern bits and data. Pattern B is
    /// considered only when MatchPattern is not A.
    /// </summary>
    private static void MarshalPostFilter(PostFilter postFilter, ref IntPtr nativePtr, ref PostFilterNative criteria, ref TagPatternNative maskA, ref TagPatternNative maskB)
    {
        if (postFilter != null)
        {
            maskA.memoryBank = postFilter.TagPatternA.MemoryBank;
            maskA.bitOffset = (ushort)postFilter.TagPatternA.BitOffset;
            maskA.tagPatternBitCount = (ushort)postFilter.TagPatternA.TagPatternBitCount;
            if (postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
            {
                byte[] TagPattern = new byte[postFilter.TagPatternA.TagPattern.Length];
                postFilter.TagPatternA.TagPattern.CopyTo(TagPattern, 0);
                maskA.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)postFilter.TagPatternA.TagPatternBitCount);
                // Bits are rounded up to whole bytes with (n + 7) >> 3: 12 bits gives 19 >> 3 = 2
                // bytes, 16 bits gives 2, and 17 bits gives 3. Only that many bytes are copied
                // from the managed pattern.
                Marshal.Copy(TagPattern, 0, maskA.pTagPattern, (maskA.tagPatternBitCount + 7) >> 3);
                // A mask is added only when a pattern is present. Otherwise maskA.tagMaskBitCount
                // keeps its incoming value, which is zero for the fresh struct PerformInventory
                // passes.
                if (postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
                {
                    maskA.tagMaskBitCount = (ushort)postFilter.TagPatternA.TagMaskBitCount;
                    byte[] TagMask = new byte[postFilter.TagPatternA.TagMask.Length];
                    postFilter.TagPatternA.TagMask.CopyTo(TagMask, 0);
                    // Since SizeOf(byte) is 1, the shift applies to (bit count + 7), so the block
                    // holds the rounded-up byte count; for example, 12 mask bits need 2 bytes.
                    maskA.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(postFilter.TagPatternA.TagMaskBitCount + 7) >> 3);
                    Marshal.Copy(TagMask, 0, maskA.pTagMask, (maskA.tagMaskBitCount + 7) >> 3);
                }
                // maskA is copied into its own block only after its pattern and mask pointers are
                // set.
                criteria.lpTagPatternA = Marshal.AllocHGlobal(Marshal.SizeOf(maskA));
                Marshal.StructureToPtr(maskA, criteria.lpTagPatternA, false);
            }
            else
            {
                // A zero pointer means that pattern A carries no data.
                criteria.lpTagPatternA = IntPtr.Zero;
            }
            // When MatchPattern is A, pattern B is skipped entirely and lpTagPatternB keeps its
            // incoming value, which is zero in PerformInventory.
            if (postFilter.MatchPattern != MATCH_PATTERN.A)
            {
                maskB.memoryBank = postFilter.TagPatternB.MemoryBank;
                maskB.bitOffset = (ushort)postFilter.TagPatternB.BitOffset;
                maskB.tagPatternBitCount = (ushort)postFilter.TagPatternB.TagPatternBitCount;
                if (postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
                {
                    byte[] TagPattern = new byte[postFilter.TagPatternB.TagPattern.Length];
                    postFilter.TagPatternB.TagPattern.CopyTo(TagPattern, 0);
                    maskB.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(postFilter.TagPatternB.TagPatternBitCount + 7) >> 3);
                    Marshal.Copy(TagPattern, 0, maskB.pTagPattern, (maskB.tagPatternBitCount + 7) >> 3);
                    maskB.tagMaskBitCount = (ushort)postFilter.TagPatternB.TagMaskBitCount;
                    if (postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
                    {
                        byte[] TagMask = new byte[postFilter.TagPatternB.TagMask.Length];
                        postFilter.TagPatternB.TagMask.CopyTo(TagMask, 0);
                        maskB.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(postFilter.TagPatternB.TagMaskBitCount + 7) >> 3);
                        Marshal.Copy(TagMask, 0, maskB.pTagMask, (maskB.tagMaskBitCount + 7) >> 3);
                    }
                    criteria.lpTagPatternB = Marshal.AllocHGlobal(Marshal.SizeOf(maskB));
                    Marshal.StructureToPtr(maskB, criteria.lpTagPatternB, false);
                }
                else
                {
                    criteria.lpTagPatternB = IntPtr.Zero;
                }
            }
            // An enum cast keeps the numeric value, so each MATCH_PATTERN member becomes the
            // FILTER_MATCH_PATTERN member with the same number.
            criteria.matchPattern = (FILTER_MATCH_PATTERN)postFilter.MatchPattern;
            // The RSSI range block is built only when UseRSSIRangeFilter is set; PerformInventory
            // frees it under the same flag.
            if (postFilter.UseRSSIRangeFilter)
            {
                PeakRssiRange rssiRange = new PeakRssiRange();
                rssiRange.matchRange = postFilter.RssiRangeFilter.MatchRange;
                rssiRange.peakRSSILowerLimit = postFilter.RssiRangeFilter.PeakRSSILowerLimit;
                rssiRange.peakRSSIUpperLimit = postFilter.RssiRangeFilter.PeakRSSIUpperLimit;
                criteria.lpRSSIRangeFilter = Marshal.AllocHGlobal(Marshal.SizeOf(rssiRange));
                Marshal.StructureToPtr(rssiRange, criteria.lpRSSIRangeFilter, false);
            }

            // Now populate post filter description struct:
            nativePtr = Marshal.AllocHGlobal(Marshal.SizeOf(criteria));
            Marshal.StructureToPtr(criteria, nativePtr, false);
        }
    }

    /// <summary>
    /// Passes the event type and native handle from the EventHandle unchanged.
    /// </summary>
    internal static RFIDResults RegisterEventNotification(IntPtr handle, EventHandle eventHandle)
    {
        return RFID_RegisterEventNotification(handle, eventHandle.eventType, eventHandle.handle);
    }

    /// <summary>
    /// Parses the hex debug mask into bytes, wraps them with the byte count and offset in a
    /// DebugMaskInfo, copies that into unmanaged memory for the native call, then frees it.
    /// </summary>
    internal static RFIDResults SetEventNotificationParams(IntPtr handle, RFID_EVENT_TYPE eventType, string debugMask, UInt16 byteOffset)
    {
        byte[] data = null;
        DebugMaskInfo debugMaskStruct = new DebugMaskInfo();
        // Uses the same two-characters-per-byte parsing as tag locationing: "0F10" gives bytes
        // 0x0F and 0x10, and a byte count of 2.
        if (debugMask != String.Empty)
        {
            data = new Byte[debugMask.Length / 2];
            for (int j = 0; j < debugMask.Length / 2; ++j)
            {
                data[j] = Convert.ToByte(debugMask.Substring(j * 2, 2), 16);
            }
            // Copy debug mask to unmanaged, over-the-interop-layer accessible memory:
            debugMaskStruct.pDebugMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)) * data.Length);
            Marshal.Copy(data, 0, debugMaskStruct.pDebugMask , data.Length);
        }
        // The count is zero when no mask string was given, because data is then still null.
        debugMaskStruct.debugMaskByteCount = (UInt16)(data != null ? data.Length : 0);
        debugMaskStruct.byteOffset = byteOffset;

        IntPtr pDebugMaskInfo = IntPtr.Zero;
        // The struct is copied only after the mask pointer, count and offset are all set.
        pDebugMaskInfo = Marshal.AllocHGlobal(Marshal.SizeOf(debugMaskStruct));
        Marshal.StructureToPtr(debugMaskStruct, pDebugMaskInfo, false);
        RFIDResults result = RFID_SetEventNotificationParams(handle, eventType, pDebugMaskInfo);

        if(data != null && data.Length != 0)
        {
            Marshal.FreeHGlobal(debugMaskStruct.pDebugMask);
        }
        // The outer block is always freed after the call, whatever the result.
        Marshal.FreeHGlobal(pDebugMaskInfo);
        return result;
    }

    /// <summary>
    /// This method and the next few forward straight to their native calls, with no marshalling.
    /// </summary>
    internal static RFIDResults ResetConfigToFactoryDefaults(IntPtr handle)
    {
        return RFID_ResetConfigToFactoryDefaults(handle);
    }

    internal static RFIDResults SaveLlrpConfig(IntPtr handle, IntPtr reserved)
    {
        return RFID_SaveLlrpConfig(handle, reserved);
    }

    /// <summary>
    /// status is passed by ref, so the native side writes straight into the caller's byte.
    /// </summary>
    internal static RFIDResults GetSaveLlrpConfigStatus(IntPtr handle, ref Byte status)
    {
        return RFID_GetSaveLlrpConfigStatus(handle, ref status);
    }

    internal static RFIDResults Restart(IntPtr handle)
    {
        return RFID_Restart(handle);
    }

    /// <summary>
    /// The fields are copied whether or not the native call succeeded. The byte flags map to true
    /// only when they equal exactly 1, so any other value, including a nonzero one, reads as false.
    /// </summary>
    internal static RFIDResults GetTagStorageSettings(IntPtr handle, ref TagStorageSettings settings)
    {
        TagStorageSettingsNative storageStruct = new TagStorageSettingsNative();
        RFIDResults results = RFID_GetTagStorageSettings(handle, ref storageStruct);
        settings.MaxSizeMemoryBank = storageStruct.maxMemoryBankByteCount;
        settings.MaxTagCount = storageStruct.maxTagCount;
        settings.MaxTagIDLength = storageStruct.maxTagIDByteCount;
        settings.TagFields = (TAG_FIELD)storageStruct.tagFields;
        settings.EnableAccessReports = storageStruct.enableAccessReports == 1 ? true : false;
        settings.DiscardTagsOnInventoryStop = storageStruct.discardTagsOnInventoryStop == 1 ? true : false;

        return results;
    }

    /// <summary>
    /// enablePreFilters is always sent as 1; it is not taken from settings. The other flags become
    /// 1 or 0 from their booleans.
    /// </summary>
    internal static RFIDResults SetTagStorageSettings(IntPtr handle, TagStorageSettings settings)
    {
        TagStorageSettingsNative storageStruct = new TagStorageSettingsNative();
        storageStruct.maxMemoryBankByteCount = settings.MaxSizeMemoryBank;
        storageStruct.maxTagCount = settings.MaxTagCount;
        storageStruct.maxTagIDByteCount = settings.MaxTagIDLength;
        storageStruct.tagFields = (UInt16)settings.TagFields;
        storageStruct.enableAccessReports = (byte)(settings.EnableAccessReports == true ? 1 : 0);
        storageStruct.discardTagsOnInventoryStop = (byte)(settings.DiscardTagsOnInventoryStop == true ? 1 : 0);
        storageStruct.enablePreFilters = (byte)1;
        return RFID_SetTagStorageSettings(handle, ref storageStruct);
    }

    /// <summary>
    /// Only three index values from config are passed by value, so nothing needs freeing.
    /// </summary>
    internal static RFIDResults SetAntennaConfig(IntPtr handle, UInt16 antennaId, Antennas.Config config)
    {
        return RFID_SetAntennaConfig(handle, antennaId, config.ReceiveSensitivityIndex, config.TransmitPowerIndex, config.TransmitFrequencyIndex);
    }
}
