/*
 * Converts reader data between the managed API types and the native structures used by the RFID_*
 * and rfid_* native calls. Getters fill a native struct or locals through the native call and,
 * usually only when it returns RFID_API_SUCCESS, copy the fields into the caller's object. Tag and
 * RF survey reports come back as arrays of native pointers. Each report is copied into managed
 * objects with Marshal.PtrToStructure, and its byte buffers become hex strings, before the native
 * deallocate call releases the reports. Setters build a native struct from the managed object, put
 * any nested struct into unmanaged memory for the call, and free that memory when the call
 * returns.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using rfid.api;

internal partial class RfidNativeMethods
{

    #region wrapper_methods

    /// <summary>
    /// Fills stats from the native counter block for one antenna. The native struct is flat, with
    /// prefixed names such as nxp..., fujitsu... and impinj.... Its fields are copied into the
    /// nested NXP, Fujitsu and Impinj groups of stats. If the native call fails, stats is left
    /// exactly as the caller passed it.
    /// </summary>
    internal static RFIDResults GetReaderStatistics(IntPtr handle, ushort antennaID, ref ReaderStatistics stats)
    {
        ReaderStatsNative statsParams = new ReaderStatsNative();
        RFIDResults res = RFID_GetReaderStats(handle, antennaID, ref statsParams);
        if (res == RFIDResults.RFID_API_SUCCESS)
        {
            stats.identifiedSuccessCount = statsParams.identifiedSuccessCount;
            stats.identifiedFailureCount = statsParams.identifiedFailureCount;
            stats.readSuccessCount = statsParams.readSuccessCount;
            stats.readFailureCount = statsParams.readFailureCount;
            stats.writeSuccessCount = statsParams.writeSuccessCount;
            stats.writeFailureCount = statsParams.writeFailureCount;
            stats.killSuccessCount = statsParams.killSuccessCount;
            stats.killFailureCount = statsParams.killFailureCount;
            stats.lockSuccessCount = statsParams.lockSuccessCount;
            stats.lockFailureCount = statsParams.lockFailureCount;
            stats.blockWriteSuccessCount = statsParams.blockWriteSuccessCount;
            stats.blockWriteFailureCount = statsParams.blockWriteFailureCount;
            stats.blockEraseSuccessCount = statsParams.blockEraseSuccessCount;
            stats.blockEraseFailureCount = statsParams.blockEraseFailureCount;
            stats.blockPermalockSuccessCount = statsParams.blockPermalockSuccessCount;
            stats.blockPermalockFailureCount = statsParams.blockPermalockFailureCount;
            stats.NXP.ChangeEASSuccessCount = statsParams.nxpChangeEASSuccessCount;
            stats.NXP.ChangeEASFailureCount = statsParams.nxpChangeEASFailureCount;
            stats.NXP.EASAlarmSuccessCount = statsParams.nxpEASAlarmSuccessCount;
            stats.NXP.EASAlarmFailureCount = statsParams.nxpEASAlarmFailureCount;
            stats.NXP.ReadProtectSuccessCount = statsParams.nxpReadProtectSuccessCount;
            stats.NXP.ReadProtectFailureCount = statsParams.nxpReadProtectFailureCount;
            stats.NXP.ResetReadProtectSuccessCount = statsParams.nxpResetReadProtectSuccessCount;
            stats.NXP.ResetReadProtectFailureCount = statsParams.nxpResetReadProtectFailureCount;
            stats.NXP.CalibrateSuccessCount = statsParams.nxpCalibrateSuccessCount;
            stats.NXP.CalibrateFailureCount = statsParams.nxpCalibrateFailureCount;
            stats.NXP.ChangeConfigSuccessCount = statsParams.nxpChangeConfigSuccessCount;
            stats.NXP.ChangeConfigFailureCount = statsParams.nxpChangeConfigFailureCount;
            stats.Fujitsu.ChangeWordLockSuccessCount = statsParams.fujitsuChangeWordLockSuccessCount;
            stats.Fujitsu.ChangeWordLockFailureCount = statsParams.fujitsuChangeWordLockFailureCount;
            stats.Fujitsu.ChangeBlockLockSuccessCount = statsParams.fujitsuChangeBlockLockSuccessCount;
            stats.Fujitsu.ChangeBlockLockFailureCount = statsParams.fujitsuChangeBlockLockFailureCount;
            stats.Fujitsu.ReadBlockLockSuccessCount = statsParams.fujitsuReadBlockLockSuccessCount;
            stats.Fujitsu.ReadBlockLockFailureCount = statsParams.fujitsuReadBlockLockFailureCount;
            stats.Fujitsu.ChangeBlockOrAreaGroupPasswordSuccessCount = statsParams.fujitsuChangeBlockOrAreaGroupPasswordSuccessCount;
            stats.Fujitsu.ChangeBlockOrAreaGroupPasswordFailureCount = statsParams.fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
            stats.Fujitsu.BurstWriteSuccessCount = statsParams.fujitsuBurstWriteSuccessCount;
            stats.Fujitsu.BurstWriteFailureCount = statsParams.fujitsuBurstWriteFailureCount;
            stats.Fujitsu.BurstEraseSuccessCount = statsParams.fujitsuBurstEraseSuccessCount;
            stats.Fujitsu.BurstEraseFailureCount = statsParams.fujitsuBurstEraseFailureCount;
            stats.Fujitsu.AreaReadLockSuccessCount = statsParams.fujitsuAreaReadLockSuccessCount;
            stats.Fujitsu.AreaReadLockFailureCount = statsParams.fujitsuAreaReadLockFailureCount;
            stats.Fujitsu.AreaWriteLockSuccessCount = statsParams.fujitsuAreaWriteLockSuccessCount;
            stats.Fujitsu.AreaWriteLockFailureCount = statsParams.fujitsuAreaWriteLockFailureCount;
            stats.Fujitsu.AreaWriteLockWOPasswordSuccessCount = statsParams.fujitsuAreaWriteLockWOPasswordSuccessCount;
            stats.Fujitsu.AreaWriteLockWOPasswordFailureCount = statsParams.fujitsuAreaWriteLockWOPasswordFailureCount;
            stats.Impinj.QTSuccessCount = statsParams.impinjQTSuccessCount;
            stats.Impinj.QTFailureCount = statsParams.impinjQTFailureCount;
        }
        return res;
    }

    /// <summary>
    /// Turns the native bool into READPOINT_STATUS: true gives ENABLE and false gives DISABLE. On
    /// failure status is not assigned, so the caller's value stays.
    /// </summary>
    internal static RFIDResults GetReadPointStatus(IntPtr handle, ushort antennaID, ref READPOINT_STATUS status)
    {
        bool isEnabled = false;
        RFIDResults res = RFID_GetReadPointStatus(handle, antennaID, ref isEnabled);
        if (res == RFIDResults.RFID_API_SUCCESS)
        {
            if (isEnabled)
            {
                status = READPOINT_STATUS.ENABLE;
            }
            else
            {
                status = READPOINT_STATUS.DISABLE;
            }
        }
        return res;
    }

    /// <summary>
    /// Copies one native tag report, found at pTagData, into data. data must be an existing object
    /// because it is filled in place and nothing is returned. When isUtcClockSupported is true, the
    /// UTC seen-time fields are used. Otherwise the up-time stamps are copied as they are. Every
    /// byte buffer is read into a managed string here, because the caller frees the native reports
    /// once this method returns.
    /// </summary>
    internal static void FillTagData(IntPtr pTagData, TagData data, bool isUtcClockSupported)
    {
        TagReport nativeTagData = new TagReport();
        // Marshal.PtrToStructure copies the struct, so later reads use this managed copy. The
        // pointers inside it, such as pTagID, still point into native memory.
        nativeTagData = (TagReport)Marshal.PtrToStructure(pTagData, typeof(TagReport));

        data.tagId = string.Empty;          // Convert the Tag Id bytes into a Hex string
        for (int i = 0; i < nativeTagData.tagIDLength; i++)
        {
            // Each byte becomes two uppercase hex digits. For example, bytes 0xE2, 0x00 and 0x68
            // give "E20068". If tagIDLength is 0, tagId stays an empty string.
            data.tagId += Marshal.ReadByte(nativeTagData.pTagID, i).ToString("X2");
        }

        data.tagIdAllocated = nativeTagData.tagIDAllocated;
        data.pc = nativeTagData.PC;
        data.xpcWord = nativeTagData.XPC;
        data.crc = nativeTagData.CRC;
        // The native antenna id is narrowed to UInt16 to match the managed field.
        data.antennaId = (UInt16)nativeTagData.antennaID;
        if (!isUtcClockSupported)
        {
            data.SeenTime.UpTime.firstSeenTimeStamp = nativeTagData.seenTime.upTime.firstSeenTimeStamp;
            data.SeenTime.UpTime.lastSeenTimeStamp = nativeTagData.seenTime.upTime.lastSeenTimeStamp;
        }
        else
        {
            // A zero year, month or day means the native side has no UTC stamp, so the field keeps
            // its default. The DateTime constructor throws on values out of range, such as month
            // 13 or hour 24. So the zero check only guards the empty case.
            if ((nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
            {
                // Milliseconds are carried into the DateTime. The result has
                // DateTimeKind.Unspecified, because no kind is passed.
                DateTime event_time = new DateTime((Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Year), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Month), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Day), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Hour), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Minute), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Second), (Int32)(nativeTagData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds));
                data.SeenTime.UTCTime.firstSeenTimeStamp = event_time;
            }
            // The last-seen stamp is checked on its own, separately from the first-seen stamp. So
            // either one can be set while the other keeps its default.
            if ((nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Year != 0) && (nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Month != 0) && (nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Day != 0))
            {
                DateTime event_time = new DateTime((Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Year), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Month), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Day), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Hour), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Minute), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Second), (Int32)(nativeTagData.seenTime.utcTime.lastSeenTimeStamp.Milliseconds));
                data.SeenTime.UTCTime.lastSeenTimeStamp = event_time;
            }

        }
        data.peakRssi = nativeTagData.peakRSSI;
        data.channelIndex = nativeTagData.channelIndex;
        data.tagSeenCount = nativeTagData.tagSeenCount;
        data.opCode = nativeTagData.opCode;
        data.opStatus = nativeTagData.opStatus;
        data.memoryBank = nativeTagData.memoryBank;
        data.memoryBankDataOffset = nativeTagData.memoryBankDataByteOffset;
        data.memoryBankDataAllocated = nativeTagData.memoryBankDataAllocated;

        // Convert the read data bytes into a Hex string
        data.memoryBankData = string.Empty;
        // Uses the same hex encoding as the tag id. For example, a 4-byte read of 0x30 0x00 0x12
        // 0x34 gives "30001234", and memoryBankDataLength 0 gives an empty string.
        for (int i = 0; i < nativeTagData.memoryBankDataLength; i++)
        {
            data.memoryBankData += Marshal.ReadByte(nativeTagData.pMemoryBankData, i).ToString("X2");
        }

        data.tagEvent = nativeTagData.tagEvent;
        // The tag event stamp gets the same all-non-zero date check as the seen times. Without it,
        // new DateTime(0, 0, 0, ...) would throw.
        if ((nativeTagData.tagEventTimeStamp.Day != 0) && (nativeTagData.tagEventTimeStamp.Month != 0) && (nativeTagData.tagEventTimeStamp.Year != 0))
        {
            DateTime event_time = new DateTime((Int32)(nativeTagData.tagEventTimeStamp.Year), (Int32)(nativeTagData.tagEventTimeStamp.Month), (Int32)(nativeTagData.tagEventTimeStamp.Day), (Int32)(nativeTagData.tagEventTimeStamp.Hour), (Int32)(nativeTagData.tagEventTimeStamp.Minute), (Int32)(nativeTagData.tagEventTimeStamp.Second), (Int32)(nativeTagData.tagEventTimeStamp.Milliseconds));
            data.tagEventTimeStamp = event_time;
        }
        // A null location pointer means the report carries no location. containsLocationInfo
        // records this, and LocationInfo is then left untouched.
        data.containsLocationInfo = (nativeTagData.lpLocation != IntPtr.Zero) ? true : false;

        if (nativeTagData.lpLocation != IntPtr.Zero)
        {
            LocationInfoNative locationInfo;
            // The pointer goes through ToInt64 and back to IntPtr, which gives the same address.
            // The struct is then copied out of native memory.
            locationInfo = (LocationInfoNative)Marshal.PtrToStructure(new IntPtr(((IntPtr)(nativeTagData.lpLocation)).ToInt64()), typeof(LocationInfoNative));
            data.LocationInfo.relativeDistance = (short)locationInfo.value.info.relativeDistance;
        }

        // A fresh AccessOperationResult is created whenever the native result pointer is set. The
        // opCode chooses which union member of the native result is read. Only five op codes fill
        // a sub-result. For any other op code the new object is left with no sub-result set.
        if (nativeTagData.lpAccessOperationResult != IntPtr.Zero)
        {
            AccessOperationResultNative pAccessOperationResult = (AccessOperationResultNative)Marshal.PtrToStructure(new IntPtr(((IntPtr)(nativeTagData.lpAccessOperationResult)).ToInt64()), typeof(AccessOperationResultNative));
            data.AccessOperationResult = new AccessOperationResult();

            // The chain is matched on the report's opCode, not on anything stored in the native
            // result. So the op code must agree with the union member the native side wrote.
            if (nativeTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK)
            {
                data.AccessOperationResult.FujitsuReadBlockLockResult = new FujitsuReadBlockLockResult();
                data.AccessOperationResult.FujitsuReadBlockLockResult.blockLockStatus = pAccessOperationResult.value.ReadBlockLockResult.blockLockStatus;
            }
            else if (nativeTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE)
            {
                data.AccessOperationResult.FujitsuBurstWriteResult = new FujitsuBurstWriteResult();
                data.AccessOperationResult.FujitsuBurstWriteResult.numberOfBytesNotWritten = pAccessOperationResult.value.BurstWriteResult.numberOfBytesNotWritten;
            }
            else if (nativeTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE)
            {
                data.AccessOperationResult.FujitsuBurstEraseResult = new FujitsuBurstEraseResult();
                data.AccessOperationResult.FujitsuBurstEraseResult.numberOfBytesNotErased = pAccessOperationResult.value.BurstEraseResult.numberOfBytesNotErased;
            }
            else if (nativeTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ)
            {
                // Impinj QT read: only the control data word is copied, into a new QTData.
                data.AccessOperationResult.ImpinjQTData = new rfid.api.Impinj.QTData();
                data.AccessOperationResult.ImpinjQTData.ControlDataValue = pAccessOperationResult.value.qtData.qtControlData;
            }
            else if (nativeTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG)
            {
                // NXP change config: the returned config word is copied into a new
                // ChangeConfigResult.
                data.AccessOperationResult.NXPChangeConfigResult = new rfid.api.NXP.ChangeConfigResult();
                data.AccessOperationResult.NXPChangeConfigResult.ConfigWordValue = pAccessOperationResult.value.nxpChangeConfigWordResult.ChangeConfigWord;
            }
        }

        // Antenna port information
        data.antennaPortInfo = new AntennaPortInfo();
        // The transmit and receive ports are narrowed to UInt16, the same as the antenna id.
        data.antennaPortInfo.transmitPort = (UInt16)nativeTagData.transmitPort;
        data.antennaPortInfo.receivePort = (UInt16)nativeTagData.receivePort;
        data.phaseInfo = nativeTagData.phaseInfo;
        data.brandValid = nativeTagData.brandValid;

        // Zone data is copied only when the native zone pointer is set. A new TagZoneInfo is
        // created first, and then its id and name are filled.
        if (nativeTagData.lpZoneInformation != IntPtr.Zero)
        {
            TagZoneInfoNative zoneInformation = (TagZoneInfoNative)Marshal.PtrToStructure(new IntPtr(((IntPtr)(nativeTagData.lpZoneInformation)).ToInt64()), typeof(TagZoneInfoNative));
            data.tagZoneInfo = new TagZoneInfo();
            data.TagZoneInfo.zoneId = zoneInformation.zoneID;
            data.TagZoneInfo.zoneName = zoneInformation.zoneName;
        }
    }

    /// <summary>
    /// Copies one native frequency report into data. A null pointer check is not made here, so
    /// pSurveyData must point at a valid FrequencyReport. Only the first-seen stamp is used,
    /// because a survey report has no last-seen stamp.
    /// </summary>
    internal static void FillSurveyData(IntPtr pSurveyData, RFSurveyData data, bool isUtcClockSupported)
    {
        FrequencyReport nativeSurveyData = new FrequencyReport();
        nativeSurveyData = (FrequencyReport)Marshal.PtrToStructure(pSurveyData, typeof(FrequencyReport));

        // Without UTC support, the up-time stamp is copied as is. With UTC support, the stamp is
        // converted only when year, month and day are all non-zero. Otherwise the UTC field keeps
        // its default.
        if (!isUtcClockSupported)
        {
            data.SeenTime.UpTime.firstSeenTimeStamp = nativeSurveyData.seenTime.upTime.firstSeenTimeStamp;
        }
        else if ((nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
        {
            DateTime event_time = new DateTime((Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Hour), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Minute), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Second), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds));
            data.SeenTime.UTCTime.firstSeenTimeStamp = event_time;
        }

        // The peak and average RSSI, bandwidth and frequency are copied whichever clock branch
        // ran.
        data.peakRssi = nativeSurveyData.peakRSSI;
        data.averagePeakRssi = nativeSurveyData.averagePeakRSSI;
        data.bandWidth = nativeSurveyData.bandWidth;
        data.frequency = nativeSurveyData.frequency;

    }
    /// <summary>
    /// Performs the same conversion as FillSurveyData. GetSurveyData uses it to read the single
    /// report it gets with RFID_GetRFSurvey.
    /// </summary>
    internal static void ReadSurveyData(IntPtr pSurveyData, RFSurveyData data, bool isUtcClockSupported)
    {
        FrequencyReport nativeSurveyData = new FrequencyReport();
        nativeSurveyData = (FrequencyReport)Marshal.PtrToStructure(pSurveyData, typeof(FrequencyReport));

        if (!isUtcClockSupported)
        {
            data.SeenTime.UpTime.firstSeenTimeStamp = nativeSurveyData.seenTime.upTime.firstSeenTimeStamp;
        }
        else if ((nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
        {
            DateTime event_time = new DateTime((Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Hour), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Minute), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Second), (Int32)(nativeSurveyData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds));
            data.SeenTime.UTCTime.firstSeenTimeStamp = event_time;
        }

        data.peakRssi = nativeSurveyData.peakRSSI;
        data.averagePeakRssi = nativeSurveyData.averagePeakRSSI;
        data.bandWidth = nativeSurveyData.bandWidth;
        data.frequency = nativeSurveyData.frequency;

    }
    /// <summary>
    /// Fetches up to maxTagsRequested queued tag reports and converts each one to a TagData. It
    /// returns null rather than an empty array when no tags come back. Every report is freed with
    /// rfid_DeallocateTags before the method returns.
    /// </summary>
    internal static TagData[] GetTagDataArray(IntPtr handle, Int32 maxTagsRequested, bool isUtcClockSupported)
    {
        TagData temp_TagData;
        TagData[] tagData = null;
        ArrayList list_tagData = new ArrayList();

        UInt32 adi_maxTagsRequested;
        UInt32 tagsReturned = 0;
        // Holds one slot for each requested report. The native call writes report pointers into
        // the first tagsReturned slots.
        IntPtr[] reportArray = new IntPtr[maxTagsRequested];
        adi_maxTagsRequested = (UInt32)maxTagsRequested;
        // The native call fills at most dataCount pointers and reports the real count in
        // tagsReturned, so only that many entries are read below. The call's result code is not
        // checked. A negative dataCount makes the array allocation above throw before the
        // native call is reached.
        rfid_GetReadTags(handle, adi_maxTagsRequested, reportArray, ref tagsReturned);
        for (int x = 0; x < tagsReturned; x++)
        {
            // Yields with Sleep(0) before items 10, 20, 30 and so on, not before item 0. With 25
            // reports it yields twice, at x = 10 and x = 20. The single & evaluates both sides,
            // which gives the same result as && here.
            if (x != 0 & x % 10 == 0)
            {
                // calling thread： sleep() ： discuss to switch tasks between different threads
                System.Threading.Thread.Sleep(0);
            }
            temp_TagData = new TagData();
            // FillTagData must run before rfid_DeallocateTags, because it reads the report through
            // reportArray[x].
            FillTagData(reportArray[x], temp_TagData, isUtcClockSupported);
            list_tagData.Add(temp_TagData);
        }
        // When tagsReturned is 0 the list is empty, tagData keeps its null value, and null is
        // returned.
        if (list_tagData.Count > 0)
        {
            tagData = new TagData[list_tagData.Count];
            tagData = (TagData[])list_tagData.ToArray(typeof(TagData));
        }
        // Releases exactly the tagsReturned reports the native call produced. The array is passed
        // with the same count, after every report has been copied.
        rfid_DeallocateTags(handle, reportArray, tagsReturned);
        return tagData;

    }
    /// <summary>
    /// Survey counterpart of GetTagDataArray. It returns up to dataCount RF survey reports, or null
    /// if none come back, and frees them with rfid_DeallocateRfSurveyData. A negative dataCount
    /// makes the array allocation throw before any native call.
    /// </summary>
    internal static RFSurveyData[] GetSurveyDataArray(IntPtr handle, Int32 dataCount, bool isUtcClockSupported)
    {
        RFSurveyData surveyData;
        RFSurveyData[] surveyDataArray = null;
        ArrayList surveyDataList = new ArrayList();

        UInt32 nativeDataCount;
        UInt32 tagsReturned = 0;
        IntPtr[] surveyDatas = new IntPtr[dataCount];
        nativeDataCount = (UInt32)dataCount;
        rfid_GetRfSurveyData(handle, nativeDataCount, surveyDatas, ref tagsReturned);
        for (int x = 0; x < tagsReturned; x++)
        {
            // Yields the time slice every tenth item, in the same way as GetTagDataArray.
            if (x != 0 & x % 10 == 0)
            {
                // calling thread： sleep() ： discuss to switch tasks between different threads
                System.Threading.Thread.Sleep(0);
            }
            surveyData = new RFSurveyData();
            FillSurveyData(surveyDatas[x], surveyData, isUtcClockSupported);
            surveyDataList.Add(surveyData);
        }
        if (surveyDataList.Count > 0)
        {
            surveyDataArray = new RFSurveyData[surveyDataList.Count];
            surveyDataArray = (RFSurveyData[])surveyDataList.ToArray(typeof(RFSurveyData));
        }
        // The free comes after the loop, because FillSurveyData reads each report through these
        // pointers.
        rfid_DeallocateRfSurveyData(handle, surveyDatas, tagsReturned);
        return surveyDataArray;

    }
    /// <summary>
    /// Reads one RF survey report into an unmanaged buffer the size of FrequencyReport. The report
    /// is converted, and the buffer is then handed to RFID_DeallocateRFSurvey. The result codes of
    /// the native calls are not returned. The caller only gets the converted RFSurveyData.
    /// </summary>
    internal static RFSurveyData GetSurveyData(IntPtr handle, bool isUtcClockSupported)
    {
        RFSurveyData surveyData = new RFSurveyData();
        IntPtr rfSurvey;
        rfSurvey = IntPtr.Zero;


        // The buffer is sized with Marshal.SizeOf, so it matches the marshaled layout that
        // ReadSurveyData reads back with PtrToStructure.
        rfSurvey = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FrequencyReport)));


        RFID_GetRFSurvey(handle, rfSurvey);
        ReadSurveyData(rfSurvey, surveyData, isUtcClockSupported);

        RFID_DeallocateRFSurvey(handle, rfSurvey);

        return surveyData;

    }
    internal static RFIDResults PurgeTags(IntPtr handle, IntPtr reserved)
    {
        return RFID_PurgeTags(handle, reserved);

    }

    #region get

    /// <summary>
    /// Reads the RF mode table index and tari into mode. Both are copied whatever the result code
    /// is. The locals start at 0, so the caller sees 0 unless the native call writes them.
    /// </summary>
    internal static RFIDResults GetRfMode(IntPtr handle, ushort antennaID, ref rfid.api.Antennas.RFMode mode)
    {
        UInt32 tableIndex = 0;
        UInt32 tari = 0;
        RFIDResults result = RFID_GetRFMode(handle, antennaID, ref tableIndex, ref tari);
        mode.TableIndex = tableIndex;
        mode.Tari = tari;
        return result;

    }

    /// <summary>
    /// Copies the singulation settings into singulationControl whatever the result code is. Only a
    /// perform value of exactly 1 becomes true. Any other byte value, including 2, becomes false.
    /// </summary>
    internal static RFIDResults GetSingulationControl(IntPtr handle, ushort antennaID, ref rfid.api.Antennas.SingulationControl singulationControl)
    {
        SingulationControlNative nativeSingulation;
        nativeSingulation = new SingulationControlNative();
        RFIDResults result = RFID_GetSingulationControl(handle, antennaID, ref nativeSingulation);
        singulationControl.Session = nativeSingulation.session;
        singulationControl.TagPopulation = nativeSingulation.tagPopulation;
        singulationControl.TagTransitTime = nativeSingulation.tagTransitTimeMilliseconds;
        singulationControl.Action.InventoryState = nativeSingulation.stateAwareSingulationAction.inventoryState;
        singulationControl.Action.PerformStateAwareSingulationAction = (nativeSingulation.stateAwareSingulationAction.perform == 1);
        singulationControl.Action.SLFlag = nativeSingulation.stateAwareSingulationAction.slFlag;

        return result;
    }

    /// <summary>
    /// Fills systemInfo from two native queries. The system info fields are copied only when
    /// RFID_GetSystemInfo succeeds. Device info is then queried on its own, and its fields are
    /// copied when that call succeeds, even if the first call failed. Only the first call's result
    /// is returned.
    /// </summary>
    internal static RFIDResults GetSystemInfo(IntPtr readerHandle, ref SystemInfo systemInfo)
    {
        ReaderSystemInfoNative readerSystemInfo = new ReaderSystemInfoNative();
        RFIDResults results = RFID_GetSystemInfo(readerHandle, ref readerSystemInfo);
        if (results == RFIDResults.RFID_API_SUCCESS)
        {
            systemInfo.powerSourceType = readerSystemInfo.powersourcetype ;
            systemInfo.radioFirmwareVersion = readerSystemInfo.radioFirmwareVersion;
            systemInfo.fPGAVersion = readerSystemInfo.fPGAVersion;
            systemInfo.upTime = readerSystemInfo.upTime;
            systemInfo.readerName = readerSystemInfo.readerName;
            systemInfo.readerLocation = readerSystemInfo.readerLocation;
            // serialNumber is a native pointer, read here as a UTF-16 string. The other string
            // fields arrive already marshaled in the struct.
            systemInfo.serialNumber = Marshal.PtrToStringUni(readerSystemInfo.serialNumber);
            systemInfo.ramAvailable = readerSystemInfo.ramAvailable;
            systemInfo.flashAvailable = readerSystemInfo.flashAvailable;
            systemInfo.ramUsed = readerSystemInfo.ramUsed;
            systemInfo.ramTotal = readerSystemInfo.ramTotal;
            systemInfo.cpuUsageForUserProcesses = readerSystemInfo.cpuUsageForUserProcesses;
            systemInfo.cpuUsageForSystemProcesses = readerSystemInfo.cpuUsageForSystemProcesses;
        }

        // Any exception from the device info query is swallowed, so a failure there never changes
        // the returned result or the fields already set.
        try
        {
            ReaderDeviceInfo deviceInfo = new ReaderDeviceInfo();
            RFIDResults deviceInfoResult = RFID_GetDeviceInfo(readerHandle, ref deviceInfo);
            if (deviceInfoResult == RFIDResults.RFID_API_SUCCESS)
            {
                systemInfo.hostName = deviceInfo.hostName;
                systemInfo.model = deviceInfo.model;
                systemInfo.manufacturer = deviceInfo.manufacturer;
                systemInfo.numPhysicalAntennas = deviceInfo.NumPhysicalAntennas;

            }
        }
        catch
        {
        }

        return results;
    }

    /// <summary>
    /// Passes the call straight through. status is written by the native call, and reserved is
    /// passed as given.
    /// </summary>
    internal static RFIDResults GetHealthStatus(IntPtr handle, SERVICE_ID svcId, ref HEALTH_STATUS status, IntPtr reserved)
    {
        return RFID_GetHealthStatus(handle, svcId, ref status, reserved);

    }

    /// <summary>
    /// Copies the update state and the percent complete only on success. On failure updateStatus is
    /// left unchanged.
    /// </summary>
    internal static RFIDResults GetUpdateStatus(IntPtr handle, ref UpdateStatus updateStatus)
    {
        UpdateProgress nativeUpdateStatus = new UpdateProgress();
        RFIDResults results = RFID_GetUpdateStatus(handle, ref nativeUpdateStatus);
        if (results == RFIDResults.RFID_API_SUCCESS)
        {
            updateStatus.status = nativeUpdateStatus.updateInfo;
            updateStatus.percentComplete = nativeUpdateStatus.percentage;
        }
        return results;
    }

    /// <summary>
    /// Builds dateTime from the reader's local time down to whole seconds. The native milliseconds
    /// are not used, and the kind is Unspecified. dateTime is assigned only on success.
    /// Out-of-range native values make the DateTime constructor throw.
    /// </summary>
    internal static RFIDResults GetReaderClock(IntPtr handle, ref DateTime dateTime)
    {
        SystemTime systemDateTime = new SystemTime();
        RFIDResults results = RFID_GetLocalTime(handle, ref systemDateTime);
        if (results == RFIDResults.RFID_API_SUCCESS)
        {
            dateTime = new DateTime((Int32)systemDateTime.Year, (Int32)systemDateTime.Month, (Int32)systemDateTime.Day, (Int32)systemDateTime.Hour, (Int32)systemDateTime.Minute, (Int32)systemDateTime.Second);
        }
        return results;
    }

    /// <summary>
    /// The native list is an array of pointers to UTF-16 strings. Entry x is read at base +
    /// IntPtr.Size * x. For example, on a 64-bit process entry 2 is at base + 16. The strings are
    /// copied into a new managed array.
    /// </summary>
    internal static RFIDResults GetTimeZones(IntPtr handle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
    {
        RFIDResults result;
        TimeZoneInfoNative systemTimeZoneList = new TimeZoneInfoNative();
        result = RFID_GetTimeZoneList(handle, ref systemTimeZoneList);

        if (result == RFIDResults.RFID_API_SUCCESS)
        {

            Int32 numTimeZones = systemTimeZoneList.numTimeZones;
            // If the count is 0 or negative, timeZoneList keeps the caller's value.
            // activeTimeZoneIndex is still set, because the call succeeded.
            if (numTimeZones > 0)
            {
                timeZoneList = new string[numTimeZones];

                System.IntPtr elementTemp = systemTimeZoneList.TimeZoneList;
                for (Int32 x = 0; x < numTimeZones; ++x)
                {
                    System.IntPtr str = Marshal.ReadIntPtr(new System.IntPtr(elementTemp.ToInt64() + System.IntPtr.Size * x));
                    timeZoneList[x] = Marshal.PtrToStringUni(str);
                }
            }

            activeTimeZoneIndex = systemTimeZoneList.activeTimeZoneIndex;
        }

        return result;
    }

    /// <summary>
    /// Copies the native USB mode whatever the result code is. Any non-zero byte in
    /// allowLLRPConnectionOverride becomes true.
    /// </summary>
    internal static RFIDResults GetUsbOperationMode(IntPtr handle, ref USBOperationMode mode)
    {
        UsbModeNative mode2 = new UsbModeNative();
        RFIDResults results = RFID_GetUSBOperationMode(handle, ref mode2);
        mode.AllowLLRPConnectionOverride = (mode2.allowLLRPConnectionOverride == 0) ? false : true;
        mode.Mode = mode2.mode;
        return results;
    }

    /// <summary>
    /// Straight pass-through. enabled is written by the native call.
    /// </summary>
    internal static RFIDResults GetPowerNegotiationState(IntPtr handle, ref bool enabled)
    {
        return RFID_GetPowerNegotiationState(handle, ref enabled);

    }

    internal static RFIDResults GetPowerNegotiationStatus(IntPtr handle, ref POWER_NEGOTIATION_STATUS status)
    {
        return RFID_GetPowerNegotiationStatus(handle, ref status);

    }

    /// <summary>
    /// Passes the flag on unchanged. Both branches give enable the same value as enabled.
    /// </summary>
    internal static RFIDResults SetPowerNegotiationState(IntPtr handle, bool enabled)
    {
        bool enable;
        if (enabled == true)
        {
            enable = true;
        }
        else
        {
            enable = false;
        }
        return RFID_SetPowerNegotiationState(handle, enable);

    }

    /// <summary>
    /// The bool is encoded as a byte, 1 for true and 0 for false, which is the same mapping
    /// GetUsbOperationMode decodes.
    /// </summary>
    internal static RFIDResults SetUsbOperationMode(IntPtr handle, ref USBOperationMode mode)
    {
        UsbModeNative mode2 = new UsbModeNative();
        mode2.allowLLRPConnectionOverride = (byte)((mode.AllowLLRPConnectionOverride == true) ? 1 : 0);
        mode2.mode = mode.Mode;
        return RFID_SetUSBOperationMode(handle, ref mode2);

    }

    /// <summary>
    /// Both debounce methods pass their arguments through unchanged. The value and its units are
    /// defined by the native call.
    /// </summary>
    internal static RFIDResults GetGPIDebounceTime(IntPtr handle, ref uint debounceTime, IntPtr reserved)
    {
        return RFID_GetGPIDebounceTime(handle, ref debounceTime, reserved);

    }

    internal static RFIDResults SetGPIDebounceTime(IntPtr handle, uint debounceTime, IntPtr reserved)
    {
        return RFID_SetGPIDebounceTime(handle, debounceTime, reserved);

    }

    /// <summary>
    /// When info is null, a default LedInfoNative is sent with all fields at their zero values.
    /// Blink is encoded as a byte, 1 for true and 0 for false.
    /// </summary>
    internal static RFIDResults SetLedStatus(IntPtr handle, ref LedInfo info)
    {
        LedInfoNative info2 = new LedInfoNative();
        if (info != null)
        {
            info2.ledColor = info.LEDColor;
            info2.duration = info.DurationSeconds;
            info2.blink = (byte)((info.Blink == true) ? 1 : 0);
        }
        return RFID_SetUserLED(handle, ref info2);

    }
    #endregion
    #region set

    /// <summary>
    /// The SystemTime(DateTime) constructor does the conversion to the native time struct before
    /// the native call.
    /// </summary>
    internal static RFIDResults SetReaderClock(IntPtr handle, ref DateTime dateTime)
    {
        SystemTime systemDateTime = new SystemTime(dateTime);
        return RFID_SetLocalTime(handle, ref systemDateTime);
    }

    internal static RFIDResults SetTimeZone(IntPtr handle, ushort timeZoneIndex)
    {
        return RFID_SetTimeZone(handle, timeZoneIndex);
    }

    /// <summary>
    /// The four text fields are copied into readerInfo only on success.
    /// </summary>
    internal static RFIDResults GetReaderInfo(IntPtr handle, ref ReaderInfo readerInfo)
    {
        ReaderInfoNative info = new ReaderInfoNative();
        RFIDResults result = RFID_GetReaderInfo(handle, ref info);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            readerInfo.name = info.name;
            readerInfo.description = info.description;
            readerInfo.location = info.location;
            readerInfo.contact = info.contact;
        }
        return result;
    }

    /// <summary>
    /// When readerInfo is null, a default ReaderInfoNative is passed, so the native call gets no
    /// field values from the caller.
    /// </summary>
    internal static RFIDResults SetReaderInfo(IntPtr handle, ref ReaderInfo readerInfo)
    {
        ReaderInfoNative info = new ReaderInfoNative();
        if (readerInfo != null)
        {
            info.name = readerInfo.name;
            info.description = readerInfo.description;
            info.location = readerInfo.location;
            info.contact = readerInfo.contact;
        }
        return RFID_SetReaderInfo(handle, ref info);
    }

    /// <summary>
    /// Copies the user name and both passwords into the native struct. When userCredentials is
    /// null, a default struct is passed.
    /// </summary>
    internal static RFIDResults ChangePassword(IntPtr handle, ref UserInfo userCredentials)
    {
        PasswordChangeInfo user = new PasswordChangeInfo();
        if (userCredentials != null)
        {
            user.userName = userCredentials.Username;
            user.oldPassword = userCredentials.OldPassword;
            user.newPassword = userCredentials.NewPassword;
        }
        return RFID_ChangePassword(handle, ref user);
    }

    /// <summary>
    /// isClient maps to true only when it equals 1. The secure mode settings are read through their
    /// pointer only when it is non-null, and Convert.ToBoolean turns any non-zero byte into true.
    /// With a null pointer, config.SecureModeConfig keeps its earlier values.
    /// </summary>
    internal static RFIDResults GetLlrpConnectionConfig(IntPtr handle, ref LLRPConnectionConfig config)
    {
        LlrpConnectionConfigNative nativeLlrpConfig = new LlrpConnectionConfigNative();
        RFIDResults result = RFID_GetLLRPConnectionConfig(handle, ref nativeLlrpConfig);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            config.IsClient = (nativeLlrpConfig.isClient == 1) ? true : false;
            config.Port = nativeLlrpConfig.port;
            config.HostServerIP = nativeLlrpConfig.hostServerIP;
            if (nativeLlrpConfig.pSecureModeConfig != IntPtr.Zero)
            {
                SecureModeSettings secureModeConfig = (SecureModeSettings)Marshal.PtrToStructure(new IntPtr(((IntPtr)(nativeLlrpConfig.pSecureModeConfig)).ToInt64()), typeof(SecureModeSettings));
                config.SecureModeConfig.SecureMode = Convert.ToBoolean(secureModeConfig.secureMode);
                config.SecureModeConfig.ValidatePeerCert = Convert.ToBoolean(secureModeConfig.validatePeerCert);
            }

        }
        return result;

    }

    internal static RFIDResults GetLlrpConnectionStatus(IntPtr handle, ref LLRPConnectionStatus status)
    {
        ClientConnectionStatus rfidConnectionStatus = new ClientConnectionStatus();
        RFIDResults result = RFID_GetLLRPConnectionStatus(handle, ref rfidConnectionStatus);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            status.IsConnected = (rfidConnectionStatus.isConnected == 1) ? true : false;
            status.ClientIPAddress = rfidConnectionStatus.clientIPAddress;
        }

        return result;
    }

    /// <summary>
    /// The secure mode block is put into unmanaged memory only when SecureMode is true. Otherwise
    /// pSecureModeConfig stays IntPtr.Zero. When llrpConfig is null, a default struct with a zero
    /// pointer is sent.
    /// </summary>
    internal static RFIDResults SetLlrpConnectionConfig(IntPtr handle, ref LLRPConnectionConfig llrpConfig)
    {
        LlrpConnectionConfigNative nativeLlrpConfig = new LlrpConnectionConfigNative();
        IntPtr ptrSecureModeConfig = IntPtr.Zero;
        if (llrpConfig != null)
        {
            nativeLlrpConfig.isClient = (byte)((llrpConfig.IsClient == true) ? 1 : 0);
            nativeLlrpConfig.port = llrpConfig.Port;
            nativeLlrpConfig.hostServerIP = llrpConfig.HostServerIP;
            nativeLlrpConfig.pSecureModeConfig = ptrSecureModeConfig;

            if (llrpConfig.SecureModeConfig.SecureMode == true)
            {
                SecureModeSettings secureModeConfig = new SecureModeSettings();
                secureModeConfig.secureMode = Convert.ToByte(llrpConfig.SecureModeConfig.SecureMode);
                secureModeConfig.validatePeerCert = Convert.ToByte(llrpConfig.SecureModeConfig.ValidatePeerCert);

                // A fresh AllocHGlobal buffer holds nothing to release, so StructureToPtr is
                // called with fDeleteOld set to false.
                ptrSecureModeConfig = Marshal.AllocHGlobal(Marshal.SizeOf(secureModeConfig));
                Marshal.StructureToPtr(secureModeConfig, ptrSecureModeConfig, false);
                nativeLlrpConfig.pSecureModeConfig = ptrSecureModeConfig;
            }
        }

        RFIDResults results = RFID_SetLLRPConnectionConfig(handle, ref nativeLlrpConfig);
        // Runs after the native call has returned, so the buffer is valid only for the length of
        // that call. When no buffer was allocated, the pointer is IntPtr.Zero, and FreeHGlobal
        // does nothing with it.
        Marshal.FreeHGlobal(ptrSecureModeConfig);

        return results;
    }
    #endregion

    /// <summary>
    /// Both LLRP connection methods pass the handle, and the reserved pointer where there is one,
    /// straight to the native call.
    /// </summary>
    internal static RFIDResults InitiateLLRPConnectionFromReader(IntPtr handle, IntPtr reserved)
    {
        return RFID_InitiateLLRPConnectionFromReader(handle, reserved);
    }

    internal static RFIDResults DisconnectLLRPConnectionFromReader(IntPtr handle)
    {
        return RFID_DisconnectLLRPConnectionFromReader(handle);
    }

    internal static RFIDResults InitializeAccessSequence(IntPtr handle)
    {
        return RFID_InitializeAccessSequence(handle);
    }

    /// <summary>
    /// Copies loginInfo into a LoginCredentials struct, which is placed in unmanaged memory, and
    /// passes its pointer to RFID_Login. The version field is always set to RFID_API3_5_5.
    /// readerHandle is passed by ref so the native call can return the reader handle through it.
    /// </summary>
    internal static RFIDResults Login(ref IntPtr readerHandle, LoginInfo loginInfo, READER_TYPE readerType, IntPtr reserved)
    {
        bool secureMode = false;
        IntPtr ptrLoginInfo = IntPtr.Zero;
        LoginCredentials credentials = new LoginCredentials();
        if (loginInfo != null)
        {
            credentials.hostName = loginInfo.HostName;
            credentials.userName = loginInfo.UserName;
            credentials.password = loginInfo.Password;
            credentials.version = RFID_VERSION.RFID_API3_5_5;
            credentials.forceLogin = (byte)((loginInfo.ForceLogin == true) ? 1 : 0);

            ptrLoginInfo = Marshal.AllocHGlobal(Marshal.SizeOf(credentials));
            Marshal.StructureToPtr(credentials, ptrLoginInfo, false);
            // Only SECURE_MODE.HTTP turns secure mode off. Any other value turns it on. When
            // loginInfo is null, secureMode stays false and a zero pointer is sent.
            if (loginInfo.SecureMode == SECURE_MODE.HTTP)
            {
                secureMode = false;
            }
            else
            {
                secureMode = true;
            }
        }

        RFIDResults result = RFID_Login(ref readerHandle, ptrLoginInfo, readerType, secureMode, reserved);
        // Uses the same null check as the allocation, so the buffer is freed only when it was
        // allocated. It is freed after RFID_Login returns, whatever the result.
        if (loginInfo != null)
        {
            Marshal.FreeHGlobal(ptrLoginInfo);
        }
        return result;
    }

    internal static RFIDResults Logout(IntPtr handle)
    {
        return RFID_Logout(handle);
    }
    #endregion
}
