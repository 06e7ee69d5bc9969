/*
 * Translates between the native reader library and managed objects. It calls the native functions,
 * reads the structures and pointer fields they return with Marshal, and copies the values into
 * managed result objects, or builds native structures from managed inputs. Batch reads of tags and
 * RF survey entries pass a pointer array to the native side and convert each filled entry with the
 * Convert helpers. They then hand the entries back for release, so conversion must finish before
 * deallocation. Most getters copy fields only on RFID_API_SUCCESS, while a few copy
 * unconditionally; setters needing a nested native structure hold unmanaged memory only for the
 * call.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net.NetworkInformation;
using System.Timers;
using System.Runtime.InteropServices;

using Pritatro.RFID.WrapperUtils;


using Pritatro.RFID.WrapperUtils;

using System.Threading;
using System.Linq.Expressions;




using rfid.api;

namespace rfid.api
{
    internal partial class CAPIAccess
    {
        #region Data Marshalling

        /// <summary>
        /// Copies one native TAG_DATA record, found at lpTagData, into the caller's existing
        /// TagData object. Byte buffers become uppercase hex strings, dates are copied only when
        /// set, and the optional location, access-result and zone pointers are followed only when
        /// non-zero. isUTCClockSupported picks which of the two seen-time forms is read; the other
        /// form on tagData is left as it was.
        /// </summary>
        internal static void ConvertTagDataToManagedType(IntPtr lpTagData, TagData tagData, bool isUTCClockSupported)
        {
            TAG_DATA TagData = new TAG_DATA();
            // PtrToStructure copies the struct itself, but pTagID and pMemoryBankData remain
            // pointers into native memory, so the record's buffers must still be allocated while
            // the loops below read them.
            TagData = (TAG_DATA)Marshal.PtrToStructure(lpTagData, typeof(TAG_DATA));

            //Extract tag id.
            tagData.m_sTagID = String.Empty; //empty the m_Tag data each time new tag data arrives.
            // Each byte becomes two uppercase hex digits: bytes 0xE2, 0x00, 0x11 give "E20011". A
            // tagIDLength of 12 gives 24 characters, and a length of 0 leaves the empty string set
            // just above.
            for (int k = 0; k < TagData.tagIDLength; k++)
            {
                tagData.m_sTagID += Marshal.ReadByte(TagData.pTagID, k).ToString("X2");

            }
            tagData.m_nTagIDAllocated = TagData.tagIDAllocated;
            tagData.m_PC = TagData.PC;
            tagData.m_XPC = TagData.XPC;
            tagData.m_CRC = TagData.CRC;
            tagData.m_AntennaID = TagData.antennaID;

            // Without a UTC clock the record carries uptime counters, copied as they are; with one
            // it carries calendar fields, which are turned into DateTime values below.
            if (!isUTCClockSupported)
            {
                tagData.SeenTime.UpTime.m_FirstSeenTimeStamp = TagData.seenTime.upTime.firstSeenTimeStamp;
                tagData.SeenTime.UpTime.m_LastSeenTimeStamp = TagData.seenTime.upTime.lastSeenTimeStamp;
            }
            else
            {
                // A zero year, month or day marks the timestamp as not set. DateTime rejects those
                // values, so the conversion is skipped and m_FirstSeenTimeStamp keeps its previous
                // value. Other fields out of range would still make the constructor throw.
                if ((TagData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (TagData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (TagData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
                {
                    DateTime dtFirstSeenTime = new DateTime(TagData.seenTime.utcTime.firstSeenTimeStamp.Year, TagData.seenTime.utcTime.firstSeenTimeStamp.Month, TagData.seenTime.utcTime.firstSeenTimeStamp.Day, TagData.seenTime.utcTime.firstSeenTimeStamp.Hour, TagData.seenTime.utcTime.firstSeenTimeStamp.Minute, TagData.seenTime.utcTime.firstSeenTimeStamp.Second, TagData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds);
                    tagData.SeenTime.UTCTime.m_FirstSeenTimeStamp = dtFirstSeenTime;
                }

                // Same zero check for the last-seen time; when it fails, m_LastSeenTimeStamp is
                // not touched.
                if ((TagData.seenTime.utcTime.lastSeenTimeStamp.Year != 0) && (TagData.seenTime.utcTime.lastSeenTimeStamp.Month != 0) && (TagData.seenTime.utcTime.lastSeenTimeStamp.Day != 0))
                {
                    DateTime dtLastSeenTime = new DateTime(TagData.seenTime.utcTime.lastSeenTimeStamp.Year, TagData.seenTime.utcTime.lastSeenTimeStamp.Month, TagData.seenTime.utcTime.lastSeenTimeStamp.Day, TagData.seenTime.utcTime.lastSeenTimeStamp.Hour, TagData.seenTime.utcTime.lastSeenTimeStamp.Minute, TagData.seenTime.utcTime.lastSeenTimeStamp.Second, TagData.seenTime.utcTime.lastSeenTimeStamp.Milliseconds);
                    tagData.SeenTime.UTCTime.m_LastSeenTimeStamp = dtLastSeenTime;
                }
            }
                
            tagData.m_PeakRSSI = TagData.peakRSSI;
            tagData.m_ChannelIndex = TagData.channelIndex;
            tagData.m_TagSeenCount = TagData.tagSeenCount;

            tagData.m_eOpCode = TagData.opCode;
            tagData.m_eOpStatus = TagData.opStatus;

            tagData.m_eMemoryBank = TagData.memoryBank;

            tagData.m_nMemoryBankDataOffset = TagData.memoryBankDataByteOffset;
            tagData.m_nMemoryBankDataAllocated = TagData.memoryBankDataAllocated;

            tagData.m_MemoryBankData = String.Empty; //empty the m_MemoryBankData each time new tag data arrives.
            // Same hex encoding as the tag ID: memoryBankDataLength 4 with bytes 0x30, 0x00, 0x12,
            // 0x34 gives "30001234".
            for (int k = 0; k < TagData.memoryBankDataLength; k++)
            {
                tagData.m_MemoryBankData += Marshal.ReadByte(TagData.pMemoryBankData, k).ToString("X2");
            }

            tagData.m_tagEvent = TagData.tagEvent;
            // Same zero check as the seen times; without a set date, m_tagEventTimeStamp keeps
            // whatever the TagData object already held.
            if ((TagData.tagEventTimeStamp.Day != 0) && (TagData.tagEventTimeStamp.Month != 0) && (TagData.tagEventTimeStamp.Year != 0))
            {
                DateTime dt = new DateTime(TagData.tagEventTimeStamp.Year, TagData.tagEventTimeStamp.Month, TagData.tagEventTimeStamp.Day, TagData.tagEventTimeStamp.Hour, TagData.tagEventTimeStamp.Minute, TagData.tagEventTimeStamp.Second, TagData.tagEventTimeStamp.Milliseconds);
                tagData.m_tagEventTimeStamp = dt;
            }

            // The flag tells callers whether LocationInfo was filled from this record. When the
            // pointer is zero, LocationInfo is not updated.
            tagData.m_bContainsLocationInfo = (TagData.lpLocation != IntPtr.Zero);
            if (TagData.lpLocation != IntPtr.Zero)
            {
                // Only relativeDistance is taken from the location structure, and it is narrowed
                // to short.
                LOCATION_INFO locationInfo = (LOCATION_INFO)Marshal.PtrToStructure(new IntPtr(((IntPtr)TagData.lpLocation).ToInt64()), typeof(LOCATION_INFO));
                tagData.LocationInfo.m_RelativeDistance = (short)locationInfo.value.info.relativeDistance;
            }

            // A fresh AccessOperationResult is created whenever a result pointer is present. Only
            // the branch matching opCode fills a sub-result, so other opcodes yield an object with
            // none set. When the pointer is zero, the property keeps its earlier value.
            if (TagData.lpAccessOperationResult != IntPtr.Zero)
            {
                ACCESS_OPERATION_RESULT accessOperationResult = (ACCESS_OPERATION_RESULT)Marshal.PtrToStructure(new IntPtr(((IntPtr)TagData.lpAccessOperationResult).ToInt64()), typeof(ACCESS_OPERATION_RESULT));

                tagData.AccessOperationResult = new AccessOperationResult();

                // accessOperationResult.value is read through the member that matches opCode.
                // Reading a different member would interpret the same bytes with another layout.
                if (TagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK)
                {
                    tagData.AccessOperationResult.FujitsuReadBlockLockResult = new FujitsuReadBlockLockResult();
                    tagData.AccessOperationResult.FujitsuReadBlockLockResult.m_blockLockStatus = accessOperationResult.value.ReadBlockLockResult.blockLockStatus;
                }
                else if (TagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE)
                {
                    tagData.AccessOperationResult.FujitsuBurstWriteResult = new FujitsuBurstWriteResult();
                    tagData.AccessOperationResult.FujitsuBurstWriteResult.m_NumberOfBytesNotWritten = accessOperationResult.value.BurstWriteResult.numberOfBytesNotWritten;
                }
                else if(TagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE)
                {
                    tagData.AccessOperationResult.FujitsuBurstEraseResult = new FujitsuBurstEraseResult();
                    tagData.AccessOperationResult.FujitsuBurstEraseResult.m_NumberOfBytesNotErased = accessOperationResult.value.BurstEraseResult.numberOfBytesNotErased;
                }
              else if (TagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ)
                {
                    tagData.AccessOperationResult.ImpinjQTData = new Impinj.QTData();
                    tagData.AccessOperationResult.ImpinjQTData.m_QTControlData = accessOperationResult.value.qtData.qtControlData;
                }
                else if (TagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG)
                {
                    tagData.AccessOperationResult.NXPChangeConfigResult = new NXP.ChangeConfigResult();
                    tagData.AccessOperationResult.NXPChangeConfigResult.m_ConfigWord = accessOperationResult.value.nxpChangeConfigWordResult.ChangeConfigWord;
                }

            }

            // Antenna port info is rebuilt on every call, unlike LocationInfo and TagZoneInfo, so
            // the transmit and receive ports always come from this record.
            tagData.m_AntennaPortInfo = new AntennaPortInfo();
            tagData.m_AntennaPortInfo.m_TransmitPort = TagData.transmitPort;
            tagData.m_AntennaPortInfo.m_ReceivePort = TagData.receivePort;

            tagData.m_PhaseInfo = TagData.phaseInfo;

            tagData.m_brandValid = TagData.brandValid;

            // Zone information is optional. Without the pointer, m_TagZoneInfo keeps its previous
            // value.
            if (TagData.lpZoneInformation != IntPtr.Zero)
            {
                TAG_ZONE_INFO tagZoneInfo = (TAG_ZONE_INFO)Marshal.PtrToStructure(new IntPtr(((IntPtr)TagData.lpZoneInformation).ToInt64()), typeof(TAG_ZONE_INFO));

                tagData.m_TagZoneInfo = new TagZoneInfo();
                tagData.TagZoneInfo.m_ZoneID = tagZoneInfo.zoneID;
                tagData.TagZoneInfo.m_ZoneName = tagZoneInfo.zoneName;

            }

         }

        /// <summary>
        /// Copies one native RF_SURVEY_DATA record into the caller's RFSurveyData. Only the
        /// first-seen time exists here, chosen by the clock flag with the same zero-date check as
        /// for tags; RSSI, average RSSI, bandwidth and frequency are copied directly.
        /// </summary>
        internal static void ConvertRFSurveyDataToManagedType(IntPtr lpRFSurveyData, RFSurveyData rFSurveyData, bool isUTCClockSupported)
        {
            RF_SURVEY_DATA rfSurveyData = new RF_SURVEY_DATA();
            rfSurveyData = (RF_SURVEY_DATA)Marshal.PtrToStructure(lpRFSurveyData, typeof(RF_SURVEY_DATA));

            if (!isUTCClockSupported)
            {
                rFSurveyData.SeenTime.UpTime.m_FirstSeenTimeStamp = rfSurveyData.seenTime.upTime.firstSeenTimeStamp;
            }
            else
            {
                if ((rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
                {
                    DateTime dtFirstSeenTime = new DateTime(rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Hour, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Minute, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Second, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds);
                    rFSurveyData.SeenTime.UTCTime.m_FirstSeenTimeStamp = dtFirstSeenTime;
                }
            }
            rFSurveyData.m_PeakRSSI = rfSurveyData.peakRSSI;
            rFSurveyData.m_averagePeakRSSI = rfSurveyData.averagePeakRSSI;
            rFSurveyData.m_bandWidth = rfSurveyData.bandWidth;
            rFSurveyData.m_Frequency = rfSurveyData.frequency;
        }

        /// <summary>
        /// Same field mapping as ConvertRFSurveyDataToManagedType, used by GetRFSurvey for its
        /// single survey record.
        /// </summary>
        internal static void ConvertSingleRFSurveyDataToManagedType(IntPtr lpRFSurveyData, RFSurveyData rFSurveyData, bool isUTCClockSupported)
        {
            RF_SURVEY_DATA rfSurveyData = new RF_SURVEY_DATA();
            if (rFSurveyData == null)
                rFSurveyData = new RFSurveyData();
            rfSurveyData = (RF_SURVEY_DATA)Marshal.PtrToStructure(lpRFSurveyData, typeof(RF_SURVEY_DATA));

            if (!isUTCClockSupported)
            {
                rFSurveyData.SeenTime.UpTime.m_FirstSeenTimeStamp = rfSurveyData.seenTime.upTime.firstSeenTimeStamp;
            }
            else
            {
                if ((rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year != 0) && (rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month != 0) && (rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day != 0))
                {
                    DateTime dtFirstSeenTime = new DateTime(rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Year, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Month, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Day, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Hour, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Minute, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Second, rfSurveyData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds);
                    rFSurveyData.SeenTime.UTCTime.m_FirstSeenTimeStamp = dtFirstSeenTime;
                }
            }
            rFSurveyData.m_PeakRSSI = rfSurveyData.peakRSSI;
            rFSurveyData.m_averagePeakRSSI = rfSurveyData.averagePeakRSSI;
            rFSurveyData.m_bandWidth = rfSurveyData.bandWidth;
            rFSurveyData.m_Frequency = rfSurveyData.frequency;
        }

        #endregion Data Marshalling

        #region General

        /// <summary>
        /// Fetches up to numberOfTags tag records from the native side and converts each into a new
        /// TagData. Returns null, not an empty array, when no tags came back.
        /// </summary>
        internal static TagData[] GetReadTags([In]IntPtr readerHandle, int numberOfTags, [In]bool isUTCClockSupported)
        {
            TagData tagData;
            TagData[] tagDataArray = null;
            ArrayList tagDataList = new ArrayList();

            uint rfidNumTags;
            uint numTags = 0;

            // The native call fills this array with pointers to records it owns. numberOfTags
            // bounds how many it may write, and numTags reports how many it did.
            IntPtr[] rfidTagData = new IntPtr[numberOfTags];

            rfidNumTags = (uint)numberOfTags;
            rfid_GetReadTags(readerHandle, rfidNumTags, rfidTagData, ref numTags);
            for (int i = 0; i < numTags; i++)
            {
                // Yields the thread every ten records: with 25 tags, Sleep(0) runs at i = 10 and i
                // = 20, and never at i = 0.
                if (i != 0 & i % 10 == 0)
                {
                    System.Threading.Thread.Sleep(0);
                }
                tagData = new TagData();
                ConvertTagDataToManagedType(rfidTagData[i], tagData, isUTCClockSupported);
                tagDataList.Add(tagData);
            }
            // tagDataArray stays null when nothing was converted, which is how callers see an
            // empty read.
            if (tagDataList.Count > 0)
            {
                tagDataArray = new TagData[tagDataList.Count];
                tagDataArray = ((TagData[])(tagDataList.ToArray(typeof(TagData))));
            }
            // Release comes only after every record is converted, because the conversion
            // dereferences the pointers inside those records. numTags tells the native side how
            // many entries to free.
            rfid_DeallocateTags(readerHandle, rfidTagData, numTags);
            return tagDataArray;
        }
        /// <summary>
        /// Same batch pattern as GetReadTags, applied to RF survey entries. It fills a pointer
        /// array, converts each entry, returns null when there are none, and then releases the
        /// native entries.
        /// </summary>
        internal static RFSurveyData[] GetRFSurveyData([In]IntPtr readerHandle, int dataCount, [In]bool isUTCClockSupported)
        {
            RFSurveyData surveyData;
            RFSurveyData[] surveyDataArray = null;
            ArrayList surveyDataList = new ArrayList();

            UInt32 dataCounts;
            UInt32 numEntries = 0;
            IntPtr[] surveyDatas = new IntPtr[dataCount];

            dataCounts = (UInt32)dataCount;
            // numEntries receives the count actually written, which may be below dataCount; the
            // loop reads only that many slots.
            rfid_GetRfSurveyData(readerHandle, dataCounts, surveyDatas, ref numEntries);
            for (int i = 0; i < numEntries; i++)
            {
                if (i != 0 & i % 10 == 0)
                {
                    System.Threading.Thread.Sleep(0);
                }
                surveyData = new RFSurveyData();
                ConvertRFSurveyDataToManagedType(surveyDatas[i], surveyData, isUTCClockSupported);
                surveyDataList.Add(surveyData);
            }
            if (surveyDataList.Count > 0)
            {
                surveyDataArray = new RFSurveyData[surveyDataList.Count];
                surveyDataArray = ((RFSurveyData[])(surveyDataList.ToArray(typeof(RFSurveyData))));
            }
            // Released after conversion, for the same reason as in GetReadTags.
            rfid_DeallocateRfSurveyData(readerHandle, surveyDatas, numEntries);
            return surveyDataArray;
        }
        /// <summary>
        /// Allocates an unmanaged buffer the size of RF_SURVEY_DATA, lets the native call fill it,
        /// converts it into a new RFSurveyData, and then hands the buffer to
        /// RFID_DeallocateRFSurvey.
        /// </summary>
        internal static RFSurveyData GetRFSurvey([In]IntPtr readerHandle, [In]bool isUTCClockSupported)
        {
            RFSurveyData rfSurveyData = new RFSurveyData();
            IntPtr rfSurvey = new IntPtr();
            rfSurvey = System.IntPtr.Zero;

            rfSurvey = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RF_SURVEY_DATA)));

            RFID_GetRFSurvey(readerHandle, rfSurvey);
            ConvertSingleRFSurveyDataToManagedType(rfSurvey, rfSurveyData, isUTCClockSupported);
            RFID_DeallocateRFSurvey(readerHandle, rfSurvey);

            return rfSurveyData;
        }

        internal static RFIDResults PurgeTags([In]IntPtr readerHandle, IntPtr rsvd)
        {
            return RFID_PurgeTags(readerHandle, rsvd);
        }

        /// <summary>
        /// Table index and tari come back through locals and are copied into pRFMode whatever the
        /// result code. Callers must check the returned RFIDResults before trusting them.
        /// </summary>
        internal static RFIDResults GetRFMode([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out]ref Antennas.RFMode pRFMode)
        {
            UInt32 tableIndex = 0;
            UInt32 tari = 0;
            RFIDResults result = RFID_GetRFMode(readerHandle, antennaID, ref tableIndex, ref tari);
            pRFMode.TableIndex = tableIndex;
            pRFMode.Tari = tari;
            return result;
        }

        /// <summary>
        /// Reads singulation settings for one antenna and copies them whatever the result code.
        /// perform counts as true only when it is exactly 1; 0, 2 or any other value gives false.
        /// </summary>
        internal static RFIDResults GetSingulationControl([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out]ref Antennas.SingulationControl pSingulationControl)
        {
            SINGULATION_CONTROL tmpSingulationControl = new SINGULATION_CONTROL();
            RFIDResults rfidResults = RFID_GetSingulationControl(readerHandle, antennaID, ref tmpSingulationControl);
            pSingulationControl.Session = tmpSingulationControl.session;
            pSingulationControl.TagPopulation = tmpSingulationControl.tagPopulation;
            pSingulationControl.TagTransitTime = tmpSingulationControl.tagTransitTimeMilliseconds;
            pSingulationControl.Action.InventoryState = tmpSingulationControl.stateAwareSingulationAction.inventoryState;
            pSingulationControl.Action.PerformStateAwareSingulationAction = (tmpSingulationControl.stateAwareSingulationAction.perform == 1 ? true : false);
            pSingulationControl.Action.SLFlag = tmpSingulationControl.stateAwareSingulationAction.slFlag;
            return rfidResults;
        }

        #endregion General

        #region System Functions

        /// <summary>
        /// Fills the caller's SystemInfo only on RFID_API_SUCCESS. On any other result, every field
        /// is left as it was passed in.
        /// </summary>
        internal static RFIDResults GetSystemInfo([In]IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
        {
            READER_SYSTEM_INFO pReaderSystemInfo = new READER_SYSTEM_INFO();

            RFIDResults rfidResults = RFID_GetSystemInfo(readerHandleManagementHandle, ref pReaderSystemInfo);
            if (rfidResults == RFIDResults.RFID_API_SUCCESS)
            {
                systemInfo.m_eMode = pReaderSystemInfo.powersourcetype;
                systemInfo.m_sRadioFirmwareVersion = pReaderSystemInfo.radioFirmwareVersion;
                systemInfo.m_sFPGAVersion = pReaderSystemInfo.fPGAVersion;
                systemInfo.m_sUpTime = pReaderSystemInfo.upTime;
                systemInfo.m_sReaderName = pReaderSystemInfo.readerName;
                systemInfo.m_sReaderLocation = pReaderSystemInfo.readerLocation;
                systemInfo.m_nRAMAvailable = pReaderSystemInfo.ramAvailable;
                systemInfo.m_nFlashAvailable = pReaderSystemInfo.flashAvailable;
                systemInfo.m_nRAMUsed = pReaderSystemInfo.ramUsed;
                systemInfo.m_nRAMTotal = pReaderSystemInfo.ramTotal;
                systemInfo.m_nCPUUsageForSystemProcesses = pReaderSystemInfo.cpuUsageForSystemProcesses;
                systemInfo.m_nCPUUsageForUserProcesses = pReaderSystemInfo.cpuUsageForUserProcesses;

                // The serial number arrives as a pointer to a UTF-16 string and is read
                // separately. The other strings marshal directly with the struct.
                systemInfo.m_sSerialNumber = Marshal.PtrToStringUni(pReaderSystemInfo.serialNumber);
            }
            return rfidResults;
        }

        internal static RFIDResults GetHealthStatus([In]IntPtr readerHandleManagementHandle, [In]SERVICE_ID serviceID, [In, Out]ref HEALTH_STATUS healthStatus, [In]IntPtr rsvd)
        {
            return RFID_GetHealthStatus(readerHandleManagementHandle, serviceID, ref healthStatus, rsvd);
        }

        /// <summary>
        /// Update text and percentage are copied only on success; otherwise updateStatus is left
        /// unchanged.
        /// </summary>
        internal static RFIDResults GetUpdateStatus([In]IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
        { 
            UPDATE_STATUS pUpdateStatus = new UPDATE_STATUS();

            RFIDResults rfidResults = RFID_GetUpdateStatus(readerHandleManagementHandle, ref pUpdateStatus);
            if (rfidResults == RFIDResults.RFID_API_SUCCESS)
            {
                updateStatus.m_sUpdateInfo = pUpdateStatus.updateInfo;
                updateStatus.m_nPercentage = pUpdateStatus.percentage;
            }


            return rfidResults;
        }

        /// <summary>
        /// Builds the DateTime from the SYSTEMTIME fields on success. Milliseconds are not carried
        /// over, so 12:30:45.250 comes back as 12:30:45.000.
        /// </summary>
        internal static RFIDResults GetLocalTime([In]IntPtr readerHandleManagementHandle, [In, Out]ref DateTime dateTime)
        {
            SYSTEMTIME systemTime = new SYSTEMTIME();

            RFIDResults rfidResults = RFID_GetLocalTime(readerHandleManagementHandle, ref systemTime);
            if (rfidResults == RFIDResults.RFID_API_SUCCESS)
            {
                dateTime = new DateTime(systemTime.Year, systemTime.Month, systemTime.Day, systemTime.Hour, systemTime.Minute, systemTime.Second);
            }
            return rfidResults;
        }

        internal static RFIDResults SetLocalTime([In]IntPtr readerHandleManagementHandle, [In] ref DateTime dateTime)
        {
            SYSTEMTIME systemTime = new SYSTEMTIME(dateTime);
            return RFID_SetLocalTime(readerHandleManagementHandle, ref systemTime);
        }

        /// <summary>
        /// The native list is a count plus a pointer to an array of string pointers, each read as
        /// UTF-16. With zero time zones, timeZoneList stays as the caller passed it, but
        /// activeTimeZoneIndex is still set on success.
        /// </summary>
        internal static RFIDResults GetTimeZoneList([In]IntPtr readerHandleManagementHandle, ref string[] timeZoneList, ref Int32 activeTimeZoneIndex)
        {
            RFIDResults result;
            TIME_ZONE_LIST_PRIVATE timeZoneListPrivate = new TIME_ZONE_LIST_PRIVATE();

            result = RFID_GetTimeZoneList(readerHandleManagementHandle, ref timeZoneListPrivate);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                int numTimeZones = timeZoneListPrivate.numTimeZones;
                if (numTimeZones > 0)
                {
                    timeZoneList = new string[numTimeZones];
                    IntPtr pStrings = timeZoneListPrivate.TimeZoneList;
                    for (int index = 0; index < numTimeZones; index++)
                    {
                        // Entries are pointer-sized, so entry index sits at base + index ×
                        // IntPtr.Size. In a 64-bit process, index 2 is read at base + 16; in a
                        // 32-bit process, at base + 8.
                        IntPtr pString = Marshal.ReadIntPtr(new IntPtr(pStrings.ToInt64() + (index * IntPtr.Size)));
                        timeZoneList[index] = Marshal.PtrToStringUni(pString);
                    }
                }
                activeTimeZoneIndex = timeZoneListPrivate.activeTimeZoneIndex;
            }
            return result;
        }

        internal static RFIDResults SetTimeZone([In]IntPtr readerHandleManagementHandle, [In] UInt16 timeZoneIndex)
        {
            return RFID_SetTimeZone(readerHandleManagementHandle, timeZoneIndex);
        }

        /// <summary>
        /// The byte flag maps to a bool, with any nonzero value meaning true. Both values are
        /// copied whatever the result code.
        /// </summary>
        internal static RFIDResults GetUSBOperationMode([In]IntPtr readerHandleManagementHandle, [In, Out]ref USBOperationMode pUSBOperationInfo)
        {
            USB_OPERATION_INFO pTMPUSBOperationInfo = new USB_OPERATION_INFO();

            RFIDResults rfidResults = RFID_GetUSBOperationMode(readerHandleManagementHandle, ref pTMPUSBOperationInfo);
            pUSBOperationInfo.AllowLLRPConnectionOverride = (pTMPUSBOperationInfo.allowLLRPConnectionOverride == 0 ? false : true);
            pUSBOperationInfo.Mode = pTMPUSBOperationInfo.mode;
            return rfidResults;
        }

        internal static RFIDResults GetPowerNegotiationState([In]IntPtr readerHandleManagementHandle, [In, Out]ref bool pPowerNegInfo)
        {
            RFIDResults rfidResults = RFID_GetPowerNegotiationState(readerHandleManagementHandle, ref pPowerNegInfo);
            pPowerNegInfo = (pPowerNegInfo == false ? false : true);
            return rfidResults;
        }

        internal static RFIDResults GetPowerNegotiationStatus([In]IntPtr readerHandleManagementHandle, [In, Out]ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
        {
            return RFID_GetPowerNegotiationStatus(readerHandleManagementHandle, ref pPowerNegotiationInfo);
        }

        internal static RFIDResults SetPowerNegotiationState([In]IntPtr readerHandleManagementHandle, [In]bool pPowerNegInfo)
        {
            bool tmpSPowerNeg = (pPowerNegInfo == false ? false : true);
            return RFID_SetPowerNegotiationState(readerHandleManagementHandle, tmpSPowerNeg);
        }

        /// <summary>
        /// Writes the bool as 1 or 0 into the native byte field, the inverse of the mapping in
        /// GetUSBOperationMode.
        /// </summary>
        internal static RFIDResults SetUSBOperationMode([In]IntPtr readerHandleManagementHandle, [In, Out]ref USBOperationMode pUSBOperationInfo)
        {
            USB_OPERATION_INFO tmpUSBOperationInfo = new USB_OPERATION_INFO();
            tmpUSBOperationInfo.allowLLRPConnectionOverride = (byte)(pUSBOperationInfo.AllowLLRPConnectionOverride == false ? 0 : 1);
            tmpUSBOperationInfo.mode = pUSBOperationInfo.Mode;
            return RFID_SetUSBOperationMode(readerHandleManagementHandle, ref tmpUSBOperationInfo);
        }

        internal static RFIDResults GetGPIDebounceTime([In]IntPtr readerHandleManagementHandle, [In, Out]ref UInt32 pDebounceTime, [In]IntPtr rsvd)
        {
            return RFID_GetGPIDebounceTime(readerHandleManagementHandle, ref pDebounceTime, rsvd);
        }

        internal static RFIDResults SetGPIDebounceTime([In]IntPtr readerHandleManagementHandle, [In]UInt32 debounceTime, [In]IntPtr rsvd)
        {
            return RFID_SetGPIDebounceTime(readerHandleManagementHandle, debounceTime, rsvd);
        }

        /// <summary>
        /// A null ledInfo sends a default LED_INFO whose fields are all zero. Otherwise color,
        /// duration and blink are copied, with blink written as 1 or 0.
        /// </summary>
        internal static RFIDResults SetUserLED([In]IntPtr readerHandleManagementHandle, [In]ref LedInfo ledInfo)
        {
            LED_INFO tmpLedInfo = new LED_INFO();
            if (ledInfo != null)
            {
                tmpLedInfo.ledColor = ledInfo.LEDColor;
                tmpLedInfo.duration = ledInfo.DurationSeconds;
                tmpLedInfo.blink = (byte)(ledInfo.Blink == false ? 0 : 1);
            }


            return RFID_SetUserLED(readerHandleManagementHandle, ref tmpLedInfo);
        }

        #endregion System Functions

        #region Reader Management Functions

        /// <summary>
        /// Name, description, location and contact are copied only on success.
        /// </summary>
        internal static RFIDResults GetReaderInfo([In]IntPtr readerHandleManagementHandle, [In, Out]ref ReaderInfo readerInfo)
        {
            READER_INFO tmpReaderInfo = new READER_INFO();
            RFIDResults rfidResults = RFID_GetReaderInfo(readerHandleManagementHandle, ref tmpReaderInfo);
            if (rfidResults == RFIDResults.RFID_API_SUCCESS)
            {
                readerInfo.m_sName = tmpReaderInfo.name;
                readerInfo.m_sDescription = tmpReaderInfo.description;
                readerInfo.m_sLocation = tmpReaderInfo.location;
                readerInfo.m_sContact = tmpReaderInfo.contact;
            }
            return rfidResults;
        }

        /// <summary>
        /// As in SetUserLED, a null readerInfo sends a default structure with null strings instead
        /// of failing here.
        /// </summary>
        internal static RFIDResults SetReaderInfo([In]IntPtr readerHandleManagementHandle, [In]ref ReaderInfo readerInfo)
        {
            READER_INFO tmpReaderInfo = new READER_INFO();
            if (readerInfo != null)
            {
                tmpReaderInfo.name = readerInfo.m_sName;
                tmpReaderInfo.description = readerInfo.m_sDescription;
                tmpReaderInfo.location = readerInfo.m_sLocation;
                tmpReaderInfo.contact = readerInfo.m_sContact;
            }

            return RFID_SetReaderInfo(readerHandleManagementHandle, ref tmpReaderInfo);
        }

        /// <summary>
        /// Username, old password and new password are copied into the native structure. A null
        /// argument sends the default structure.
        /// </summary>
        internal static RFIDResults ChangePassword([In]IntPtr readerHandleManagementHandle, [In]ref UserInfo changePassword)
        {
            CHANGE_PASSWORD tmpPasswordInfo = new CHANGE_PASSWORD();
            if (changePassword != null)
            {
                tmpPasswordInfo.userName = changePassword.Username;
                tmpPasswordInfo.oldPassword = changePassword.OldPassword;
                tmpPasswordInfo.newPassword = changePassword.NewPassword;
            }
            return RFID_ChangePassword(readerHandleManagementHandle, ref tmpPasswordInfo);
        }

        /// <summary>
        /// isClient counts as true only when it is exactly 1, while the secure-mode bytes use
        /// Convert.ToBoolean, where any nonzero value is true.
        /// </summary>
        internal static RFIDResults GetLLRPConnectionConfig([In]IntPtr readerHandleManagementHandle, [In, Out]ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            LLRP_CONNECTION_CONFIG tmpLLRPConfig = new LLRP_CONNECTION_CONFIG();
            RFIDResults rfidResults = RFID_GetLLRPConnectionConfig(readerHandleManagementHandle, ref tmpLLRPConfig);
            if (rfidResults == RFIDResults.RFID_API_SUCCESS)
            {
                LLRPConnectionConfig.IsClient = (tmpLLRPConfig.isClient == 1 ? true : false);
                LLRPConnectionConfig.Port = tmpLLRPConfig.port;
                LLRPConnectionConfig.HostServerIP = tmpLLRPConfig.hostServerIP;

                // The secure-mode block is optional. If its pointer is zero, SecureModeConfig
                // keeps its previous values.
                if (tmpLLRPConfig.pSecureModeConfig != IntPtr.Zero)
                {
                    SEC_LLRP_CONFIG llrpSecConfig = (SEC_LLRP_CONFIG)Marshal.PtrToStructure(new IntPtr(((IntPtr)tmpLLRPConfig.pSecureModeConfig).ToInt64()), typeof(SEC_LLRP_CONFIG));

                    LLRPConnectionConfig.SecureModeConfig.SecureMode = Convert.ToBoolean(llrpSecConfig.secureMode);
                    LLRPConnectionConfig.SecureModeConfig.ValidatePeerCert = Convert.ToBoolean(llrpSecConfig.validatePeerCert);
                }
        }

            return rfidResults;
    }

        /// <summary>
        /// The secure-mode structure is built only when SecureMode is true. Otherwise
        /// pSecureModeConfig stays zero in the structure sent to the native call.
        /// </summary>
        internal static RFIDResults SetLLRPConnectionConfig([In]IntPtr readerHandleManagementHandle, [In]ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            var tmpLLRPConfig = new LLRP_CONNECTION_CONFIG();

            IntPtr secModeCfgPtr = IntPtr.Zero;
            secModeCfgPtr = IntPtr.Zero;

            if (LLRPConnectionConfig != null)
            {
                tmpLLRPConfig.isClient = (byte)(LLRPConnectionConfig.IsClient ? 1 : 0);
                tmpLLRPConfig.port = LLRPConnectionConfig.Port;
                tmpLLRPConfig.hostServerIP = LLRPConnectionConfig.HostServerIP;

                tmpLLRPConfig.pSecureModeConfig = secModeCfgPtr;
                if (LLRPConnectionConfig.SecureModeConfig.SecureMode)
                {
                    var tmpSecConfig = new SEC_LLRP_CONFIG();
                    tmpSecConfig.secureMode = Convert.ToByte(LLRPConnectionConfig.SecureModeConfig.SecureMode);
                    tmpSecConfig.validatePeerCert = Convert.ToByte(LLRPConnectionConfig.SecureModeConfig.ValidatePeerCert);

                    // The block must stay valid for the whole native call, so it is freed only
                    // after RFID_SetLLRPConnectionConfig returns. StructureToPtr gets false
                    // because the fresh block holds no earlier structure to release.
                    secModeCfgPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tmpSecConfig));
                    Marshal.StructureToPtr(tmpSecConfig, secModeCfgPtr, false);
                    tmpLLRPConfig.pSecureModeConfig = secModeCfgPtr;
                }
            }

            var result = RFID_SetLLRPConnectionConfig(readerHandleManagementHandle, ref tmpLLRPConfig);
            // Marshal.FreeHGlobal does nothing for IntPtr.Zero, so this single call covers both
            // the secure and the plain path.
            Marshal.FreeHGlobal(secModeCfgPtr);
            return result;
        }

        internal static RFIDResults InitiateLLRPConnectionFromReader([In]IntPtr readerHandleManagementHandle, [In]IntPtr rsvd)
        {
            return RFID_InitiateLLRPConnectionFromReader(readerHandleManagementHandle, rsvd);
        }

        internal static RFIDResults DisconnectLLRPConnectionFromReader([In]IntPtr readerHandleManagementHandle)
        {
            return RFID_DisconnectLLRPConnectionFromReader(readerHandleManagementHandle);
        }
        #endregion Reader Management Functions
     
        internal static RFIDResults InitializeAccessSequence([In]IntPtr readerHandle)
        {
            return RFID_InitializeAccessSequence(readerHandle);
        }

        #region Logon Functions

        /// <summary>
        /// LoginInfo is marshaled into an unmanaged block that the native login reads, and the
        /// block is freed after the call. With a null loginInfo, pLoginOptions stays zero and
        /// forceLogin stays false.
        /// </summary>
        internal static RFIDResults Login([In, Out]ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, [In]IntPtr rsvd)
        {
            bool forceLogin = false;
            IntPtr pLoginOptions = IntPtr.Zero;
            pLoginOptions = IntPtr.Zero;

            var tmpLoginInfo = new LOGIN_INFO();

            if (loginInfo != null)
            {
                tmpLoginInfo.hostName = loginInfo.HostName;
                tmpLoginInfo.userName = loginInfo.UserName;
                tmpLoginInfo.password = loginInfo.Password;
                // The version field is set to this RFID_VERSION constant instead of being taken
                // from loginInfo.
                tmpLoginInfo.version = RFID_VERSION.RFID_API3_5_5;
                tmpLoginInfo.forceLogin = (byte)(loginInfo.ForceLogin ? 1 : 0);
                pLoginOptions = Marshal.AllocHGlobal(Marshal.SizeOf(tmpLoginInfo));
                Marshal.StructureToPtr(tmpLoginInfo, pLoginOptions, false);

                // The bool passed to RFID_Login comes from SecureMode, where any nonzero value
                // gives true. The struct's forceLogin byte comes from ForceLogin, and the two are
                // set independently.
                if (loginInfo.SecureMode != 0)
                {
                    forceLogin = true;
                }
                else
                {
                    forceLogin = false;
                }
            }

            // The handle is passed by ref, so the value RFID_Login writes reaches the caller's
            // readerHandleManagementHandle.
            var result = RFID_Login(ref readerHandleManagementHandle, pLoginOptions, readerType, forceLogin, rsvd);

            // The block is freed only when it was allocated, which happens exactly when loginInfo
            // is not null.
            if (loginInfo != null)
            {
                Marshal.FreeHGlobal(pLoginOptions);
            }

            return result;
        }
        internal static RFIDResults Logout([In]IntPtr readerHandleManagementHandle)
        {
            return RFID_Logout(readerHandleManagementHandle);
        }
        #endregion Login Functions
    }


}
