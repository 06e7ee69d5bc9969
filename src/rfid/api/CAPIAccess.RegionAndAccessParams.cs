/*
 * Converts between managed reader types and the unmanaged structures taken by the RFID_ native
 * entry points, for region standard info, frequency settings and the NXP brand check. Each wrapper
 * builds or fills its unmanaged data and calls the native function once. It then copies results
 * back or frees the unmanaged memory it allocated, and returns the native result code unchanged.
 * AccessOperationParams groups one operation code with a parameter object for each kind of tag
 * access, all starting unset.
 */
using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// This class defines PInvoke methods for Unmanaged CAPI
    /// </summary>
    partial class CAPIAccess
    {
        #region UnmanagedCalls

        /// <summary>
        /// Fills communicationStandardInfo from the native active-region data. Fields are copied
        /// only when the native call succeeds, so on any other result the caller's object is left
        /// as it was and the code is returned as is.
        /// </summary>
        internal static RFIDResults GetActiveRegionStandardInfo([In] IntPtr readerManagementHandle, ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            COMMUNICATION_STANDARD_DATA structCommunicationStandardInfo = new COMMUNICATION_STANDARD_DATA();

            result = RFID_GetActiveRegionStandardInfo(readerManagementHandle, ref structCommunicationStandardInfo);

            if (RFIDResults.RFID_API_SUCCESS == result)
            {
                communicationStandardInfo.m_sRregionName = structCommunicationStandardInfo.regionName;
                communicationStandardInfo.m_sStandardName = structCommunicationStandardInfo.standardName;
                communicationStandardInfo.m_bIsHoppingConfigurable = Convert.ToBoolean(structCommunicationStandardInfo.IsHoppingConfigurable);

                // numChannels is turned into an int so it can size both arrays and bound the copy
                // loop.
                int numChannels = Convert.ToInt32(structCommunicationStandardInfo.numChannels);

                // Channel lists are copied only when hopping is configurable and the count is
                // positive; otherwise the two array fields keep whatever the object already held.
                if (communicationStandardInfo.m_bIsHoppingConfigurable && (numChannels > 0))
                {
                    communicationStandardInfo.m_ChanneIndexList = new int[numChannels];
                    communicationStandardInfo.m_ChanneFrequencyValueList = new int[numChannels];

                    // Both pointers refer to native arrays of numChannels 32-bit values; this
                    // method reads them and does not free them.
                    IntPtr ptrChannelIndexList = structCommunicationStandardInfo.pChannelIndexList;
                    IntPtr ptrChannelFreqValueList = structCommunicationStandardInfo.pChannelFreqValueList;

                    for (int nChannelIndex = 0; nChannelIndex < numChannels; nChannelIndex++)
                    {
                        // Each entry is four bytes, so the byte offset is the index times 4; for
                        // channel 2 the read starts at offset 8 in both arrays.
                        communicationStandardInfo.m_ChanneIndexList[nChannelIndex] = Marshal.ReadInt32(ptrChannelIndexList, (nChannelIndex * 4));
                        communicationStandardInfo.m_ChanneFrequencyValueList[nChannelIndex] = Marshal.ReadInt32(ptrChannelFreqValueList, (nChannelIndex * 4));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Packs channelIndexList into a native CHANNEL_LIST, passes a pointer to it along with the
        /// hopping flag, and frees both allocations after the call returns. A null list throws at
        /// the Length read, before anything is allocated.
        /// </summary>
        internal static RFIDResults SetFrequencySetting([In] IntPtr readerManagementHandle, [In] byte enableFrequencyHopping, [In] int[] channelIndexList)
        {
            IntPtr lpChannelList = IntPtr.Zero;

            CHANNEL_LIST channelList = new CHANNEL_LIST();

            channelList.numChannels = Convert.ToUInt32(channelIndexList.Length);

            // The buffer takes 4 bytes per channel, so 3 channels give 12 bytes; an empty list
            // passes numChannels 0.
            channelList.ChannelList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)) * channelIndexList.Length);

            Marshal.Copy(channelIndexList, 0, channelList.ChannelList, channelIndexList.Length);

            // The struct is copied into a second unmanaged block because the native call takes a
            // pointer. That copy holds the channel buffer pointer, so the buffer has to be
            // allocated and filled first.
            lpChannelList = Marshal.AllocHGlobal(Marshal.SizeOf(channelList));

            // fDeleteOld is false because the freshly allocated block holds no earlier structure
            // to release.
            Marshal.StructureToPtr(channelList, lpChannelList, false);

            RFIDResults result = RFID_SetFrequencySetting(readerManagementHandle, enableFrequencyHopping, lpChannelList);

            // Both blocks are freed only after the native call, since the call reads through them.
            Marshal.FreeHGlobal(channelList.ChannelList);
            Marshal.FreeHGlobal(lpChannelList);

            return result;
        }

        /// <summary>
        /// Converts the post filter, antenna and trigger info to unmanaged blocks, starts the
        /// native NXP brand check for brandID, then frees the blocks and returns the native code.
        /// The conversions fill the pointers and structs that the cleanup reads later, so they run
        /// before the call and the frees run after it.
        /// </summary>
        internal static RFIDResults PerformNXPBrandCheck([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] ushort brandID)
        {
            IntPtr lpPostFilter = IntPtr.Zero;
            IntPtr lpAntennaInfo = IntPtr.Zero;
            IntPtr lpTriggerInfo = IntPtr.Zero;

            POST_FILTER filter = new POST_FILTER();
            ANTENNA_INFO ai = new ANTENNA_INFO();
            TRIGGER_INFO ti = new TRIGGER_INFO();
            TAG_PATTERN tagPatA = new TAG_PATTERN();
            TAG_PATTERN tagPatB = new TAG_PATTERN();

            // Both TAG_PATTERN structs are passed by ref so their buffer pointers are available to
            // the frees below.
            ConvertPostFilterToPtr(postFilter, ref lpPostFilter, ref filter, ref tagPatA, ref tagPatB);

            ConvertAntennaInfoToUnmanagedType(antennaInfo, ai, ref lpAntennaInfo);

            ConvertTriggerInfoToUnmanagedType(triggerInfo, ti, ref lpTriggerInfo);

            RFIDResults result = RFID_NXPBrandCheck(readerHandle, lpPostFilter, lpAntennaInfo, lpTriggerInfo, brandID);

            // Cleanup follows the inputs: a null postFilter, antennaInfo or triggerInfo skips all
            // freeing for that part.
            if (postFilter != null)
            {
                // Pattern B buffers are freed for every match pattern except A.
                if (postFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    // A pattern or mask buffer is freed only when its bit count is non-zero and
                    // its managed array is non-null.
                    if (postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
                    {
                        Marshal.FreeHGlobal(tagPatB.pTagPattern);
                    }
                    if (postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
                    {
                        Marshal.FreeHGlobal(tagPatB.pTagMask);
                    }
                    Marshal.FreeHGlobal(filter.lpTagPatternB);
                }
                if (postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
                {
                    Marshal.FreeHGlobal(tagPatA.pTagPattern);
                }
                if (postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
                {
                    Marshal.FreeHGlobal(tagPatA.pTagMask);
                }
                Marshal.FreeHGlobal(filter.lpTagPatternA);
                // The RSSI range buffer is freed only when the filter uses it.
                if (postFilter.UseRSSIRangeFilter)
                {
                    Marshal.FreeHGlobal(filter.lpRSSIRangeFilter);
                }
                // The outer filter block is freed last, after the blocks whose pointers it holds.
                Marshal.FreeHGlobal(lpPostFilter);
            }

            if (antennaInfo != null)
            {
                Marshal.FreeHGlobal(ai.pAntennaList);
                Marshal.FreeHGlobal(lpAntennaInfo);
            }

            if (triggerInfo != null)
            {
                Marshal.FreeHGlobal(ti.lpTagEventReportInfo);
                // Besides the report info, the trigger cleanup frees the periodic start-time
                // buffer stored in the start trigger.
                Marshal.FreeHGlobal(ti.startTrigger.value.periodic.startTime);
                Marshal.FreeHGlobal(lpTriggerInfo);
            }

            return result;
        }

        /// <summary>
        /// Stops a running NXP brand check by passing the reader handle straight to the native
        /// call.
        /// </summary>
        internal static RFIDResults StopNXPBrandCheck([In] IntPtr readerHandle)
        {
            return RFID_NXPStopBrandCheck(readerHandle);
        }
        #endregion

        #region params class
        /// <summary>
        /// Class for unmanaged call
        /// </summary>
        public class AccessOperationParams
        {
            /// <summary>
            /// Denotes isPerformingAccessSequence
            /// </summary>
            public bool isPerformingAccessSequence;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public ACCESS_OPERATION_CODE m_AccessOperationCode;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.ReadAccessParams m_ReadAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.WriteAccessParams m_WriteAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.WriteSpecificFieldAccessParams m_writeSpecificFieldAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.KillAccessParams m_KillAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.LockAccessParams m_LockAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.BlockEraseAccessParams m_BlockEraseAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.RecommisionAccessParams m_RecommisionAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public TagAccess.BlockPermalockAccessParams m_BlockPermalockAccessParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public NXP.SetEASParams m_SetEASParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public NXP.ReadProtectParams m_ReadProtectParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public NXP.ResetReadProtectParams m_ResetReadProtectParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public NXP.ChangeConfigParams m_NXPChangeConfigParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.ChangeWordLockAccessParams m_ChangeWordLockParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.ChangeBlockLockAccessParams m_ChangeBlockLockParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.ReadBlockLockAccessParams m_ReadBlockLockParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams m_ChangeBlockOrAreaGroupPasswordParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.BurstWriteAccessParams m_BurstWriteParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.BurstEraseAccessParams m_BurstEraseParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.AreaReadLockAccessParams m_AreaReadLockParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.AreaWriteLockAccessParams m_AreaWriteLockParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Fujitsu.AreaWriteLockWOPasswordAccessParams m_AreaWriteLockWOPasswordParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Impinj.QTWriteAccessParams m_ImpinjQTWriteParams;
            /// <summary>
            /// Represents member variable
            /// </summary>
            public Impinj.QTReadAccessParams m_ImpinjQTReadParams;

            /// <summary>
            /// Initializes a new instance of the AccessOperationParams class.
            /// </summary>
            public AccessOperationParams()
            {
                // Only the flag and the listed parameter objects are reset here. Fields not
                // assigned here, such as the Fujitsu ones and m_writeSpecificFieldAccessParams,
                // still start at their type's default value, and m_AccessOperationCode keeps its
                // enum's zero value.
                isPerformingAccessSequence = false;
                m_ReadAccessParams = null;
                m_WriteAccessParams = null;
                m_KillAccessParams = null;
                m_LockAccessParams = null;
                m_BlockEraseAccessParams = null;
                m_BlockPermalockAccessParams = null;
                m_RecommisionAccessParams = null;
                m_SetEASParams = null;
                m_ReadProtectParams = null;
                m_ResetReadProtectParams = null;
                m_NXPChangeConfigParams = null;
                m_ImpinjQTWriteParams = null;
                m_ImpinjQTReadParams = null;
            }
        }
        #endregion
    }
}
