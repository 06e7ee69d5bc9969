/*
 * Converts managed reader settings into the native structures a reader library expects, calls the
 * native RFID_ entry points, and copies results back into managed objects. Simple calls pass the
 * handle and values straight through. Calls that carry variable-length data, such as post filters,
 * debug masks and zone antenna lists, allocate unmanaged memory with AllocHGlobal, write
 * structures into it with StructureToPtr and pass the pointers. That memory is freed once the
 * native call returns. ConvertPostFilterToPtr and PerformZoneInventory share one contract: the
 * converter returns both the outer pointer and the struct copies that hold the inner pointers, so
 * the caller can release every buffer afterwards. Getters that read native lists walk pointer
 * arrays or packed struct arrays and copy them into new managed arrays.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace rfid.api
{
    internal partial class CAPIAccess
    {
        /// <summary>
        /// Builds the unmanaged POST_FILTER for a native call. The ref parameters return the outer
        /// pointer plus the struct copies whose pattern, mask and RSSI pointers the caller must
        /// free after the call, as PerformZoneInventory does. With a null filter nothing is
        /// written, so lpPostFilter keeps its incoming value, which is IntPtr.Zero when
        /// PerformZoneInventory calls it.
        /// </summary>
        private static void ConvertPostFilterToPtr(PostFilter postFilter,
            ref IntPtr lpPostFilter, ref POST_FILTER postFilterStruct, ref TAG_PATTERN tagPatternA, ref TAG_PATTERN tagPatternB)
        {
            if (postFilter != null)
            {
                tagPatternA.memoryBank = postFilter.TagPatternA.MemoryBank;
                // The ushort casts truncate, so offsets or bit counts above 65535 wrap around.
                tagPatternA.bitOffset = (ushort)(postFilter.TagPatternA.BitOffset);
                tagPatternA.tagPatternBitCount = (ushort)(postFilter.TagPatternA.TagPatternBitCount);
                // A pattern is marshalled only when it has both bits and data. Otherwise
                // lpTagPatternA is zero and the native side sees no pattern A.
                if (postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
                {
                    byte[] tagPattern1Data = new byte[postFilter.TagPatternA.TagPattern.Length];
                    postFilter.TagPatternA.TagPattern.CopyTo(tagPattern1Data, 0);
                    tagPatternA.pTagPattern = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(byte) * (int)postFilter.TagPatternA.TagPatternBitCount);
                    // Only the whole bytes that cover the bit count are copied: (bits + 7) / 8, so
                    // 12 bits copy 2 bytes and 16 bits also copy 2. TagPattern must hold at least
                    // that many bytes, or Marshal.Copy throws.
                    System.Runtime.InteropServices.Marshal.Copy((byte[])tagPattern1Data, 0, (IntPtr)(tagPatternA.pTagPattern), (tagPatternA.tagPatternBitCount + 7) / 8);
                    if (postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
                    {
                        tagPatternA.tagMaskBitCount = (ushort)(postFilter.TagPatternA.TagMaskBitCount);
                        byte[] tagMask1Data = new byte[postFilter.TagPatternA.TagMask.Length];
                        postFilter.TagPatternA.TagMask.CopyTo(tagMask1Data, 0);
                        // The mask buffer is sized in whole bytes. Because sizeof(byte) is 1, the
                        // expression reduces to (bits + 7) / 8, so 9 mask bits give 2 bytes.
                        tagPatternA.pTagMask = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(byte) * (int)((int)postFilter.TagPatternA.TagMaskBitCount + 7) / 8);
                        System.Runtime.InteropServices.Marshal.Copy((byte[])tagMask1Data, 0, (IntPtr)(tagPatternA.pTagMask), (tagPatternA.tagMaskBitCount + 7) / 8);
                    }

                    // The TAG_PATTERN is written only after its pattern and mask pointers are set,
                    // so the unmanaged copy carries them. fDeleteOld is false because the
                    // destination is freshly allocated memory with no old contents.
                    postFilterStruct.lpTagPatternA = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<TAG_PATTERN>(tagPatternA));
                    System.Runtime.InteropServices.Marshal.StructureToPtr<TAG_PATTERN>(tagPatternA, postFilterStruct.lpTagPatternA, false);
                }
                else
                {
                    postFilterStruct.lpTagPatternA = System.IntPtr.Zero;
                }

                // Pattern B is marshalled for every match mode except A. For A, lpTagPatternB
                // keeps whatever the caller's struct held, which is zero for a new POST_FILTER.
                if (postFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    tagPatternB.memoryBank = postFilter.TagPatternB.MemoryBank;
                    tagPatternB.bitOffset = (ushort)(postFilter.TagPatternB.BitOffset);
                    tagPatternB.tagPatternBitCount = (ushort)(postFilter.TagPatternB.TagPatternBitCount);
                    if (postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
                    {
                        byte[] tagPattern2Data = new byte[postFilter.TagPatternB.TagPattern.Length];
                        postFilter.TagPatternB.TagPattern.CopyTo(tagPattern2Data, 0);
                        tagPatternB.pTagPattern = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(byte) * (int)((int)postFilter.TagPatternB.TagPatternBitCount + 7) / 8);
                        System.Runtime.InteropServices.Marshal.Copy((byte[])tagPattern2Data, 0, (IntPtr)(tagPatternB.pTagPattern), (tagPatternB.tagPatternBitCount + 7) / 8);
                        tagPatternB.tagMaskBitCount = (ushort)(postFilter.TagPatternB.TagMaskBitCount);
                        if (postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
                        {
                            byte[] tagMask2Data = new byte[postFilter.TagPatternB.TagMask.Length];
                            postFilter.TagPatternB.TagMask.CopyTo(tagMask2Data, 0);
                            tagPatternB.pTagMask = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(byte) * (int)((int)postFilter.TagPatternB.TagMaskBitCount + 7) / 8);
                            System.Runtime.InteropServices.Marshal.Copy((byte[])tagMask2Data, 0, (IntPtr)(tagPatternB.pTagMask), (tagPatternB.tagMaskBitCount + 7) / 8);
                        }
                        postFilterStruct.lpTagPatternB = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<TAG_PATTERN>(tagPatternB));
                        System.Runtime.InteropServices.Marshal.StructureToPtr<TAG_PATTERN>(tagPatternB, postFilterStruct.lpTagPatternB, false);
                    }
                    else
                    {
                        postFilterStruct.lpTagPatternB = System.IntPtr.Zero;
                    }

                }
                // The managed match mode is cast straight to the native enum, so both enums must
                // keep the same numeric values.
                postFilterStruct.matchPattern = (FILTER_MATCH_PATTERN)(postFilter.MatchPattern);

                // When the RSSI flag is off, lpRSSIRangeFilter keeps its incoming value and the
                // RssiRangeFilter limits are not read.
                if (postFilter.UseRSSIRangeFilter)
                {
                    RSSI_RANGE_FILTER rssiRangeFilter = new RSSI_RANGE_FILTER();
                    rssiRangeFilter.matchRange = postFilter.RssiRangeFilter.MatchRange;
                    rssiRangeFilter.peakRSSILowerLimit = postFilter.RssiRangeFilter.PeakRSSILowerLimit;
                    rssiRangeFilter.peakRSSIUpperLimit = postFilter.RssiRangeFilter.PeakRSSIUpperLimit;
                    postFilterStruct.lpRSSIRangeFilter = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<RSSI_RANGE_FILTER>(rssiRangeFilter));
                    System.Runtime.InteropServices.Marshal.StructureToPtr<RSSI_RANGE_FILTER>(rssiRangeFilter, postFilterStruct.lpRSSIRangeFilter, false);
                }

                // The outer struct is written last, after every nested pointer field is filled.
                // Writing it earlier would snapshot zero pointers into unmanaged memory.
                lpPostFilter = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(postFilterStruct));
                System.Runtime.InteropServices.Marshal.StructureToPtr(postFilterStruct, lpPostFilter, false);
            }
        }


        /// <summary>
        /// Passes the event type and the event handle held in eventInfo to the native registration
        /// call and returns its result code unchanged.
        /// </summary>
        internal static RFIDResults RegisterEventNotification([In] IntPtr readerHandle, Events.EventInfo eventInfo)
        {
            RFIDResults ret = RFID_RegisterEventNotification(readerHandle, eventInfo.m_eEventType, eventInfo.m_hEventHandle);
            return ret;
        }

        /// <summary>
        /// Sends debug-event parameters. debugMask is a hex string parsed two characters per byte,
        /// so "0A1F" yields {0x0A, 0x1F}. An odd trailing character is ignored because the loop
        /// runs Length / 2 times. An empty string sends no mask and a byte count of zero. debugMask
        /// must not be null, since only string.Empty is tested before Length is read. Non-hex
        /// characters make Convert.ToByte throw.
        /// </summary>
        internal static RFIDResults SetEventNotificationParams([In] IntPtr readerHandle, RFID_EVENT_TYPE eventType, string debugMask, ushort offSet)
        {
            IntPtr ptr = IntPtr.Zero;
            byte[] byteArray = null;
            DEBUG_INFO_PARAMS requestedDebugInfoParams = new DEBUG_INFO_PARAMS();
            if (debugMask != string.Empty)
            {
                byteArray = new byte[debugMask.Length / 2];
                for (int count = 0; count < debugMask.Length / 2; count++)
                {
                    byteArray[count] = Convert.ToByte(debugMask.Substring(count * 2, 2), 16);

                }
                requestedDebugInfoParams.pDebugMask = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(byte) * byteArray.Length);
                System.Runtime.InteropServices.Marshal.Copy((byte[])byteArray, 0, (IntPtr)(requestedDebugInfoParams.pDebugMask), byteArray.Length);
            }
            // The byte count is zero when no mask was parsed, matching the unset mask pointer.
            requestedDebugInfoParams.debugMaskByteCount = (ushort)(byteArray == null ? 0 : byteArray.Length);
            requestedDebugInfoParams.byteOffset = offSet;
            ptr = IntPtr.Zero;
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<DEBUG_INFO_PARAMS>(requestedDebugInfoParams));
            System.Runtime.InteropServices.Marshal.StructureToPtr<DEBUG_INFO_PARAMS>(requestedDebugInfoParams, ptr, false);
            // Both the mask buffer and the parameter block are freed right after this call
            // returns, so they are valid only for the duration of the call.
            RFIDResults results = RFID_SetEventNotificationParams(readerHandle, eventType, ptr);

            // pDebugMask is allocated only when parsing produced bytes, so it is freed under that
            // same condition.
            if (byteArray != null && byteArray.Length != 0)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(requestedDebugInfoParams.pDebugMask);
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            return results;
        }

        internal static RFIDResults ResetConfigToFactoryDefaults([In] IntPtr readerHandle)
        {
            return RFID_ResetConfigToFactoryDefaults(readerHandle);

        }

        /// <summary>
        /// rsvd is passed through unchanged to the native call.
        /// </summary>
        internal static RFIDResults SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr rsvd)
        {
            return RFID_SaveLlrpConfig(readerHandle, rsvd);
        }

        /// <summary>
        /// The native call fills pSaveStatus, and its value is passed back without interpretation.
        /// </summary>
        internal static RFIDResults GetSaveLlrpConfigStatus([In] IntPtr readerHandle, [In, Out] ref byte pSaveStatus)
        {
            return RFID_GetSaveLlrpConfigStatus(readerHandle, ref pSaveStatus);
        }

        internal static RFIDResults Restart([In] IntPtr readerHandleManagementHandle)
        {
            return RFID_Restart(readerHandleManagementHandle);
        }

        /// <summary>
        /// Fields are copied back whether or not the call succeeded, so on failure they reflect the
        /// zero-initialized struct. A flag byte maps to true only when it is exactly 0x01; 0x00,
        /// 0x02 or any other value maps to false. tagStorageSettings must be non-null.
        /// </summary>
        internal static RFIDResults GetTagStorageSettings([In] System.IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
        {
            TAG_STORAGE_SETTINGS tagStorageSettingsStruct = new TAG_STORAGE_SETTINGS();
            RFIDResults results = RFID_GetTagStorageSettings(readerHandle, ref (tagStorageSettingsStruct));
            tagStorageSettings.MaxSizeMemoryBank = tagStorageSettingsStruct.maxMemoryBankByteCount;
            tagStorageSettings.MaxTagCount = tagStorageSettingsStruct.maxTagCount;
            tagStorageSettings.MaxTagIDLength = tagStorageSettingsStruct.maxTagIDByteCount;
            tagStorageSettings.TagFields = (TAG_FIELD)tagStorageSettingsStruct.tagFields;
            tagStorageSettings.EnableAccessReports = tagStorageSettingsStruct.enableAccessReports == 0x01 ? true : false;
            tagStorageSettings.DiscardTagsOnInventoryStop = tagStorageSettingsStruct.discardTagsOnInventoryStop == 0x01 ? true : false;
            return results;
        }

        /// <summary>
        /// Reverse of GetTagStorageSettings: the booleans become 1 or 0, and TagFields is cast to
        /// its ushort bit value.
        /// </summary>
        internal static RFIDResults SetTagStorageSettings([In] IntPtr readerHandle, TagStorageSettings tagStorageSettings)
        {
            TAG_STORAGE_SETTINGS tagStorageSettingsStruct = new TAG_STORAGE_SETTINGS();
            tagStorageSettingsStruct.maxMemoryBankByteCount = tagStorageSettings.MaxSizeMemoryBank;
            tagStorageSettingsStruct.maxTagCount = tagStorageSettings.MaxTagCount;
            tagStorageSettingsStruct.maxTagIDByteCount = tagStorageSettings.MaxTagIDLength;
            tagStorageSettingsStruct.tagFields = (ushort)(tagStorageSettings.TagFields);
            tagStorageSettingsStruct.enableAccessReports = (byte)(tagStorageSettings.EnableAccessReports ? 1 : 0);
            tagStorageSettingsStruct.discardTagsOnInventoryStop = (byte)(tagStorageSettings.DiscardTagsOnInventoryStop ? 1 : 0);
            return RFID_SetTagStorageSettings(readerHandle, ref (tagStorageSettingsStruct));
        }

        /// <summary>
        /// Only the three index values from antennaConfig reach the native call.
        /// </summary>
        internal static RFIDResults SetAntennaConfig([In] System.IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.Config antennaConfig)
        {
            return RFID_SetAntennaConfig(readerHandle, antennaID, antennaConfig.ReceiveSensitivityIndex, antennaConfig.TransmitPowerIndex, antennaConfig.TransmitFrequencyIndex);
        }

        /// <summary>
        /// Copies each managed RF setting into an ANTENNA_RF_CONFIG, which is passed by reference.
        /// The native struct is filled field by field, so its layout does not depend on the managed
        /// class.
        /// </summary>
        internal static RFIDResults SetAntennaRfConfig([In] System.IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.AntennaRfConfig antennaRfConfig)
        {
            ANTENNA_RF_CONFIG antennaRfConfigParams = new ANTENNA_RF_CONFIG();
            antennaRfConfigParams.antennaStopTrigger.stopTriggerType = antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
            antennaRfConfigParams.antennaStopTrigger.stopTriggerValue = antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
            antennaRfConfigParams.receivePort = antennaRfConfig.ReceivePort;
            antennaRfConfigParams.receiveSensitivityIndex = antennaRfConfig.ReceiveSensitivityIndex;
            antennaRfConfigParams.rfModeTableIndex = antennaRfConfig.RfModeTableIndex;
            antennaRfConfigParams.tari = antennaRfConfig.Tari;
            antennaRfConfigParams.transmitFrequencyIndex = antennaRfConfig.TransmitFrequencyIndex;
            antennaRfConfigParams.transmitPort = antennaRfConfig.TransmitPort;
            antennaRfConfigParams.transmitPowerIndex = antennaRfConfig.TransmitPowerIndex;
            return RFID_SetAntennaRfConfig(readerHandle, antennaID, ref (antennaRfConfigParams));
        }

        /// <summary>
        /// Despite the [Out] attribute, antennaRfConfig is an existing object that is filled in
        /// place. It and its AntennaStopTriggerConfig must be non-null. On a failure result the
        /// object is left untouched.
        /// </summary>
        internal static RFIDResults GetAntennaRfConfig([In] System.IntPtr readerHandle, [In] ushort antennaID, [Out] Antennas.AntennaRfConfig antennaRfConfig)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            ANTENNA_RF_CONFIG rfConfig = new ANTENNA_RF_CONFIG();
            ret = RFID_GetAntennaRfConfig(readerHandle, antennaID, ref (rfConfig));
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType = rfConfig.antennaStopTrigger.stopTriggerType;
                antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue = rfConfig.antennaStopTrigger.stopTriggerValue;
                antennaRfConfig.ReceivePort = rfConfig.receivePort;
                antennaRfConfig.ReceiveSensitivityIndex = rfConfig.receiveSensitivityIndex;
                antennaRfConfig.RfModeTableIndex = rfConfig.rfModeTableIndex;
                antennaRfConfig.Tari = rfConfig.tari;
                antennaRfConfig.TransmitFrequencyIndex = rfConfig.transmitFrequencyIndex;
                antennaRfConfig.TransmitPort = rfConfig.transmitPort;
                antennaRfConfig.TransmitPowerIndex = rfConfig.transmitPowerIndex;
            }
            return ret;
        }

        /// <summary>
        /// On success, a null temperatureStatus is replaced by a new object before the readings are
        /// copied. On failure it is returned unchanged and may still be null.
        /// </summary>
        internal static RFIDResults GetTemperatureStatus([In] IntPtr readerHandle, ref TemperatureStatus temperatureStatus)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            TEMPERATURE_STATUS tempStatus = new TEMPERATURE_STATUS();
            ret = RFID_GetTemperatureStatus(readerHandle, ref (tempStatus));
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                if (temperatureStatus == null)
                {
                    temperatureStatus = new TemperatureStatus();
                }
                temperatureStatus.AmbientTemperature = tempStatus.ambientTemp;
                temperatureStatus.PATemperature = tempStatus.paTemp;
            }
            return ret;
        }

        internal static RFIDResults SetAntennaMode([In] System.IntPtr readerHandleManagementHandle, [In] ANTENNA_MODE antennaMode)
        {
            return RFID_SetAntennaMode(readerHandleManagementHandle, antennaMode);
        }

        internal static RFIDResults SetGPOState([In] System.IntPtr readerHandle, [In] uint portNumber, [In] byte gpoState)
        {
            return RFID_SetGPOState(readerHandle, portNumber, gpoState);
        }

        internal static RFIDResults SetDutyCycle([In] System.IntPtr m_hReaderHandle, ushort dutyCycleIndex)
        {
            // The last native argument is always IntPtr.Zero here, and GetDutyCycle below does the
            // same.
            return RFID_SetDutyCycle(m_hReaderHandle, dutyCycleIndex, IntPtr.Zero);
        }

        internal static RFIDResults GetDutyCycle([In] System.IntPtr m_hReaderHandle, ref ushort dutyCycleIndex)
        {
            return RFID_GetDutyCycle(m_hReaderHandle, ref dutyCycleIndex, IntPtr.Zero);
        }

        /// <summary>
        /// Any state other than RADIO_POWER_STATE_OFF turns the radio on, because the native call
        /// takes only a boolean.
        /// </summary>
        internal static RFIDResults SetRadioPowerState([In] IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
        {
            bool state = true;
            if (powerState == RADIO_POWER_STATE.RADIO_POWER_STATE_OFF)
                state = false;
            return RFID_SetRadioPowerState(m_hReaderHandle, state);
        }

        internal static RFIDResults SetRFMode([In] System.IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.RFMode pRFMode)
        {
            return (RFID_SetRFMode(readerHandle, antennaID, pRFMode.TableIndex, pRFMode.Tari));
        }

        internal static RFIDResults SetSingulationControl([In] System.IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.SingulationControl pSingulationControl)
        {
            SINGULATION_CONTROL pSingulationControlStruct = new SINGULATION_CONTROL();
            pSingulationControlStruct.session = pSingulationControl.Session;
            pSingulationControlStruct.tagPopulation = pSingulationControl.TagPopulation;
            pSingulationControlStruct.tagTransitTimeMilliseconds = pSingulationControl.TagTransitTime;
            pSingulationControlStruct.stateAwareSingulationAction.inventoryState = pSingulationControl.Action.InventoryState;
            // The boolean action flag travels as a byte: 1 for true and 0 for false.
            pSingulationControlStruct.stateAwareSingulationAction.perform = (byte)(pSingulationControl.Action.PerformStateAwareSingulationAction == true ? 1 : 0);
            pSingulationControlStruct.stateAwareSingulationAction.slFlag = pSingulationControl.Action.SLFlag;
            return (RFID_SetSingulationControl(readerHandle, antennaID, ref (pSingulationControlStruct)));
        }

        internal static RFIDResults SetTraceLevel([In] System.IntPtr readerHandle, [In] uint traceLevel)
        {
            return RFID_SetTraceLevel(readerHandle, traceLevel);
        }

        internal static RFIDResults StopAccessSequence([In] System.IntPtr readerHandle)
        {
            return RFID_StopAccessSequence(readerHandle);
        }

        internal static RFIDResults StopInventory([In] System.IntPtr readerHandle)
        {
            return RFID_StopInventory(readerHandle);
        }

        internal static RFIDResults StopRFSurvey([In] System.IntPtr readerHandle)
        {
            return RFID_StopRFSurvey(readerHandle);
        }

        /// <summary>
        /// Builds a ZONE_CONFIG with an optional zone-wide antenna config and an optional packed
        /// array of per-antenna configs, both in unmanaged memory. antennaCount is taken from
        /// m_nAntennaConfig, which must be non-null, while the array written below is sized from
        /// AntennaConfig.
        /// </summary>
        internal static RFIDResults AddZone([In] IntPtr readerHandle, [In] ushort zoneId, [In] Zones.ZoneConfig zoneConfig)
        {
            IntPtr ptrZoneConfig = IntPtr.Zero;

            ZONE_CONFIG zoneConfigStructure = new ZONE_CONFIG();
            zoneConfigStructure.antennaCount = (uint)zoneConfig.m_nAntennaConfig.Length;
            zoneConfigStructure.zoneName = zoneConfig.m_ZoneName;
            // Both pointers start at zero, so the unconditional FreeHGlobal calls after the native
            // call do nothing when a part was never allocated. FreeHGlobal ignores IntPtr.Zero.
            zoneConfigStructure.lpAntennaConfigurarations = IntPtr.Zero;
            zoneConfigStructure.lpzoneGlobalAntennaConfig = IntPtr.Zero;

            if (zoneConfig.ZoneAntennaConfig != null)
            {
                ANTENNA_CONFIG zoneGlobalAntennaConfigStruct = new ANTENNA_CONFIG();
                convertAntennaConfigToUnmangedType(zoneConfig.m_ZoneAntennaConfig, ref zoneGlobalAntennaConfigStruct);
                zoneConfigStructure.lpzoneGlobalAntennaConfig = Marshal.AllocHGlobal(Marshal.SizeOf<ANTENNA_CONFIG>(zoneGlobalAntennaConfigStruct));
                Marshal.StructureToPtr<ANTENNA_CONFIG>(zoneGlobalAntennaConfigStruct, zoneConfigStructure.lpzoneGlobalAntennaConfig, false);               
            }

            if (zoneConfig.AntennaConfig != null)
            {
                zoneConfigStructure.lpAntennaConfigurarations = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ANTENNA_CONFIG)) * zoneConfig.AntennaConfig.Length);
                for (int i = 0; i < zoneConfig.AntennaConfig.Length; i++)
                {
                    ANTENNA_CONFIG antennaConfigStruct = new ANTENNA_CONFIG();
                    convertAntennaConfigToUnmangedType(zoneConfig.AntennaConfig[i], ref antennaConfigStruct);
                    // Element i starts i * SizeOf(ANTENNA_CONFIG) bytes past the base, so the
                    // native side can read all the configs as one contiguous array.
                    IntPtr ptr = new IntPtr(zoneConfigStructure.lpAntennaConfigurarations.ToInt64() + i * Marshal.SizeOf(typeof(ANTENNA_CONFIG)));
                    Marshal.StructureToPtr(antennaConfigStruct, ptr, false);
                }
            }
            // ptrZoneConfig is still IntPtr.Zero here, so the last native argument is a null
            // pointer.
            RFIDResults ret = RFID_AddZone(readerHandle, zoneId, ref zoneConfigStructure, ptrZoneConfig);
            // Only the two nested buffers need freeing. The ZONE_CONFIG itself lives on the
            // managed side and is passed by ref.
            Marshal.FreeHGlobal(zoneConfigStructure.lpzoneGlobalAntennaConfig);
            Marshal.FreeHGlobal(zoneConfigStructure.lpAntennaConfigurarations);
            return ret;
        }

        internal static RFIDResults DeleteZone([In] System.IntPtr readerHandle, [In] ushort zoneId)
        {
            return RFID_DeleteZone(readerHandle, zoneId, IntPtr.Zero);
        }

        /// <summary>
        /// Marshals the optional post filter, antenna list, trigger and zone sequence, starts the
        /// native zone inventory, then frees what was allocated. Each input may be null; its
        /// pointer then stays IntPtr.Zero and its cleanup block is skipped. The frees run after the
        /// native call returns, so the native side must not keep these pointers.
        /// </summary>
        internal static RFIDResults PerformZoneInventory([In] System.IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] ZoneSequence zoneSequence, [In] IntPtr rsvd)
        {
            IntPtr ptrPostFilter = new IntPtr();
            IntPtr ptrAntennaInfo = new IntPtr();
            IntPtr ptrTriggerInfo = new IntPtr();
            IntPtr ptrZoneSeqInfo = new IntPtr();
            POST_FILTER lpPostFilterStruct = new POST_FILTER();
            TAG_PATTERN tagPatternA = new TAG_PATTERN();
            TAG_PATTERN tagPatternB = new TAG_PATTERN();
            ANTENNA_INFO lpAntennaInfo = new ANTENNA_INFO();
            TRIGGER_INFO lpTriggerInfo = new TRIGGER_INFO();
            ZONE_SEQUENCE lpzoneseq = new ZONE_SEQUENCE();
            // The tag patterns and the post-filter struct are passed by ref so that their inner
            // pointers come back here for cleanup.
            ConvertPostFilterToPtr(postFilter, ref ptrPostFilter, ref lpPostFilterStruct, ref tagPatternA, ref tagPatternB);
            ConvertAntennaInfoToUnmanagedType(antennaInfo, lpAntennaInfo, ref ptrAntennaInfo);
            ConvertTriggerInfoToUnmanagedType(triggerInfo, lpTriggerInfo, ref ptrTriggerInfo);

            ConvertzoneSequenceToUnmanagedType(zoneSequence, lpzoneseq, ref ptrZoneSeqInfo);
           
            RFIDResults ret = RFID_PerformZoneInventory(readerHandle, ptrPostFilter, ptrAntennaInfo, ptrTriggerInfo, ptrZoneSeqInfo, rsvd);

            // Cleanup follows the same conditions as the allocations in ConvertPostFilterToPtr.
            // Nested pattern and mask buffers are freed first, then the pattern blocks, then the
            // outer filter block. A pointer field that was never set is still zero, so freeing it
            // does nothing.
            if (postFilter != null)
            {
                if (postFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    if (postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
                    {
                        Marshal.FreeHGlobal(tagPatternB.pTagPattern);
                    }
                    if (postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
                    {
                        Marshal.FreeHGlobal(tagPatternB.pTagMask);
                    }
                    Marshal.FreeHGlobal(lpPostFilterStruct.lpTagPatternB);
                }
                if (postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
                {
                    Marshal.FreeHGlobal(tagPatternA.pTagPattern);
                }
                if (postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
                {
                    Marshal.FreeHGlobal(tagPatternA.pTagMask);
                }
                Marshal.FreeHGlobal(lpPostFilterStruct.lpTagPatternA);

                if (postFilter.UseRSSIRangeFilter)
                {
                    Marshal.FreeHGlobal(lpPostFilterStruct.lpRSSIRangeFilter);
                }
                Marshal.FreeHGlobal(ptrPostFilter);
            }

            if (antennaInfo != null)
            {
                // The antenna list buffer is released before the ANTENNA_INFO block that points to
                // it.
                Marshal.FreeHGlobal(lpAntennaInfo.pAntennaList);
                Marshal.FreeHGlobal(ptrAntennaInfo);
            }

            if (triggerInfo != null)
            {
                Marshal.FreeHGlobal(lpTriggerInfo.lpTagEventReportInfo);
                Marshal.FreeHGlobal(lpTriggerInfo.startTrigger.value.periodic.startTime);
                Marshal.FreeHGlobal(ptrTriggerInfo);
            }

            if (zoneSequence != null)
            {
                // The zone list is freed before the ZONE_SEQUENCE block that refers to it.
                Marshal.FreeHGlobal(lpzoneseq.pZoneList);
                Marshal.FreeHGlobal(ptrZoneSeqInfo);
            }

            return ret;
        }

        internal static RFIDResults UpdateRadioFirmware([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
        {
            return RFID_UpdateRadioFirmware(readerHandleManagementHandle, pFileName);
        }

        internal static RFIDResults UpdateRadioConfig([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
        {
            return RFID_UpdateRadioConfig(readerHandleManagementHandle, pFileName);
        }

        /// <summary>
        /// With a null softwareUpdateInfo, a default LOGIN_INFO whose host name, user name and
        /// password are null is still sent.
        /// </summary>
        internal static RFIDResults UpdateSoftware([In] IntPtr readerHandleManagementHandle, [In] SoftwareUpdateInfo softwareUpdateInfo)
        {
            LOGIN_INFO loginInfo = new LOGIN_INFO();
            if (softwareUpdateInfo != null)
            {
                loginInfo.hostName = softwareUpdateInfo.HostName;
                loginInfo.userName = softwareUpdateInfo.UserName;
                loginInfo.password = softwareUpdateInfo.Password;
            }

            return RFID_UpdateSoftware(readerHandleManagementHandle, ref loginInfo);
        }

        internal static RFIDResults ExportProfileToReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath, [In] bool activation)
        {
            return RFID_ExportProfileToReader(readerHandleManagementHandle, pProfileName, pProfilePath, activation);
        }

        /// <summary>
        /// The native list is an array of numRegions pointers, each pointing to a UTF-16 string.
        /// Entry i sits IntPtr.Size * i bytes past regionNamesList, which is 8 bytes per slot in a
        /// 64-bit process. regionNameList is replaced only when the call succeeds with at least one
        /// region; otherwise the caller's array stays as it was.
        /// </summary>
        internal static RFIDResults GetSupportedRegionList([In] System.IntPtr readerHandleManagementHandle, ref String[] regionNameList)
        {
            RFIDResults ret;
            REGION_LIST regionList = new REGION_LIST();

            ret = RFID_GetSupportedRegionList(readerHandleManagementHandle, ref (regionList));

            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                int listsize = (int)(regionList.numRegions);
                if (listsize > 0)
                {
                    regionNameList = new string[listsize];

                    IntPtr pArrays = regionList.regionNamesList;

                    for (int i = 0; i < listsize; i++)
                    {
                        IntPtr pc = Marshal.ReadIntPtr(new IntPtr(pArrays.ToInt64() + (IntPtr.Size * i)));
                        regionNameList[i] = Marshal.PtrToStringUni(pc);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The native standards arrive as numStds COMMUNICATION_STANDARD_DATA records laid end to
        /// end. sizeOfRegionList advances by one record size per step, so record i is read at i *
        /// SizeOf bytes. standardInfoList is replaced only on success with a non-null list and a
        /// positive count.
        /// </summary>
        internal static RFIDResults GetRegionStandardList([In] System.IntPtr readerManagementHandle, [In] string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
        {
            RFIDResults retVal;

            COMMUNICATION_STANDARD_LIST regionStandardList = new COMMUNICATION_STANDARD_LIST();

            retVal = RFID_GetRegionStandardList(readerManagementHandle, regionName, ref (regionStandardList));

            int i;
            int infoSize = Marshal.SizeOf(typeof(COMMUNICATION_STANDARD_DATA));
            int sizeOfRegionList = 0;
            if (retVal == RFIDResults.RFID_API_SUCCESS)
            {
                uint standardInfoListCnt = regionStandardList.numStds;
                if (regionStandardList.StandardList != IntPtr.Zero)
                {
                    if (standardInfoListCnt > 0)
                    {
                        standardInfoList = new ReaderRegion.CommunicationStandardInfo[standardInfoListCnt];
                        for (i = 0; i < standardInfoListCnt; i++)
                        {
                            standardInfoList[i] = new ReaderRegion.CommunicationStandardInfo();
                            COMMUNICATION_STANDARD_DATA regionInfo = (COMMUNICATION_STANDARD_DATA)Marshal.PtrToStructure(new IntPtr(regionStandardList.StandardList.ToInt64() + sizeOfRegionList), typeof(COMMUNICATION_STANDARD_DATA));
                            sizeOfRegionList = sizeOfRegionList + infoSize;
                            standardInfoList[i].m_sRregionName = regionInfo.regionName;
                            standardInfoList[i].m_sStandardName = regionInfo.standardName;
                            standardInfoList[i].m_bIsHoppingConfigurable = Convert.ToBoolean(regionInfo.IsHoppingConfigurable);
                            int nChannels = (int)regionInfo.numChannels;
                            // The channel index and frequency arrays are read only when hopping is
                            // configurable and channels exist; otherwise both stay null. Each list
                            // holds numChannels Int32 values, with entry n at 4 * n bytes.
                            if ((standardInfoList[i].m_bIsHoppingConfigurable) && (nChannels > 0))
                            {
                                int iSize = sizeof(Int32);
                                standardInfoList[i].m_ChanneIndexList = new int[nChannels];
                                standardInfoList[i].m_ChanneFrequencyValueList = new int[nChannels];
                                IntPtr pChannelIndexList = regionInfo.pChannelIndexList;
                                IntPtr pChannelFrequencyList = regionInfo.pChannelFreqValueList;
                                for (int nIndex = 0; nIndex < nChannels; nIndex++)
                                {
                                    standardInfoList[i].m_ChanneIndexList[nIndex] = Marshal.ReadInt32(pChannelIndexList, iSize * nIndex);
                                    standardInfoList[i].m_ChanneFrequencyValueList[nIndex] = Marshal.ReadInt32(pChannelFrequencyList, iSize * nIndex);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        internal static RFIDResults SetActiveRegion([In] System.IntPtr readerManagementHandle, [In] string regionName, [In] string CommunicationStandardName)
        {
            return RFID_SetActiveRegion(readerManagementHandle, regionName, CommunicationStandardName);
        }

        /// <summary>
        /// activeRegionInfo must be non-null. Channel indexes are read whenever numChannels is
        /// positive, whatever IsHoppingOn says. With zero channels, the existing m_ChanneIndexList
        /// is left as it was.
        /// </summary>
        internal static RFIDResults GetActiveRegion([In] System.IntPtr readerManagementHandle, ref ReaderRegion.ActiveRegionInfo activeRegionInfo)
        {
            RFIDResults retVal = RFIDResults.RFID_API_SUCCESS;
            ACTIVE_REGION_INFO activeRegionInfoStruct = new ACTIVE_REGION_INFO();
            retVal = RFID_GetActiveRegionInfo(readerManagementHandle, ref activeRegionInfoStruct);

            int sizeOfInt = Marshal.SizeOf(typeof(Int32));
            if (retVal == RFIDResults.RFID_API_SUCCESS)
            {
                activeRegionInfo.m_sRregionName = activeRegionInfoStruct.regionName;
                activeRegionInfo.m_sStandardName = activeRegionInfoStruct.standardName;
                activeRegionInfo.m_bIsHoppingOn = Convert.ToBoolean(activeRegionInfoStruct.IsHoppingOn);
                int nChannels = (int)activeRegionInfoStruct.numChannels;
                if (nChannels > 0)
                {
                    activeRegionInfo.m_ChanneIndexList = new int[nChannels];
                    IntPtr pChannelIndexList = activeRegionInfoStruct.pChannelIndexList;
                    for (int nIndex = 0; nIndex < nChannels; nIndex++)
                    {
                        activeRegionInfo.m_ChanneIndexList[nIndex] = Marshal.ReadInt32(pChannelIndexList, sizeOfInt * nIndex);
                    }
                }
            }
            return retVal;
        }
    }
}
