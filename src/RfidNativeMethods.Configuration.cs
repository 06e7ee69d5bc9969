internal partial class RfidNativeMethods {
    /// <summary>
    /// Copies each field of the managed antenna RF configuration, including the nested stop-trigger
    /// type and value, into a zeroed native struct. It then passes that struct by reference to the
    /// native setter for antennaId. The struct is a stack local that lives only for the call, so
    /// nothing needs freeing. Any native field that is not assigned here reaches the reader as
    /// zero, so a new field needs its own copy line.
    /// </summary>
    internal static rfid.api.RFIDResults SetAntennaRfConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort antennaId, [System.Runtime.InteropServices.In] rfid.api.Antennas.AntennaRfConfig antennaRfConfig) {
        AntennaRfConfigNative nativeConfig = default(AntennaRfConfigNative);
        nativeConfig.antennaStopTrigger.stopTriggerType = antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
        nativeConfig.antennaStopTrigger.stopTriggerValue = antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
        nativeConfig.receivePort = antennaRfConfig.ReceivePort;
        nativeConfig.receiveSensitivityIndex = antennaRfConfig.ReceiveSensitivityIndex;
        nativeConfig.rfModeTableIndex = antennaRfConfig.RfModeTableIndex;
        nativeConfig.tari = antennaRfConfig.Tari;
        nativeConfig.transmitFrequencyIndex = antennaRfConfig.TransmitFrequencyIndex;
        nativeConfig.transmitPort = antennaRfConfig.TransmitPort;
        nativeConfig.transmitPowerIndex = antennaRfConfig.TransmitPowerIndex;
        return RFID_SetAntennaRfConfig(readerHandle, antennaId, ref nativeConfig);
    }
    /// <summary>
    /// Writes into the caller's existing AntennaRfConfig object instead of creating one. The Out
    /// attribute never replaces the reference, so antennaRfConfig and its AntennaStopTriggerConfig
    /// must be non-null on entry. The caller sees the new values only through the object it passed
    /// in.
    /// </summary>
    internal static rfid.api.RFIDResults GetAntennaRfConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort antennaId, [System.Runtime.InteropServices.Out] rfid.api.Antennas.AntennaRfConfig antennaRfConfig) {
        rfid.api.RFIDResults result;
        AntennaRfConfigNative nativeConfig = default(AntennaRfConfigNative);
        result = RFID_GetAntennaRfConfig(readerHandle, antennaId, ref nativeConfig);
        // On any result other than success the caller's object is left untouched and keeps the
        // values it held before the call. Callers must check the returned code rather than inspect
        // the object.
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType = nativeConfig.antennaStopTrigger.stopTriggerType;
            antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue = nativeConfig.antennaStopTrigger.stopTriggerValue;
            antennaRfConfig.ReceivePort = nativeConfig.receivePort;
            antennaRfConfig.ReceiveSensitivityIndex = nativeConfig.receiveSensitivityIndex;
            antennaRfConfig.RfModeTableIndex = nativeConfig.rfModeTableIndex;
            antennaRfConfig.Tari = nativeConfig.tari;
            antennaRfConfig.TransmitFrequencyIndex = nativeConfig.transmitFrequencyIndex;
            antennaRfConfig.TransmitPort = nativeConfig.transmitPort;
            antennaRfConfig.TransmitPowerIndex = nativeConfig.transmitPowerIndex;
        }
        return result;
    }
    /// <summary>
    /// Reads both temperature values from a zeroed native struct. It allocates a TemperatureStatus
    /// only when the call succeeds and the caller passed null. Otherwise the passed object is
    /// reused and updated in place. On failure a null reference stays null and a non-null one keeps
    /// its old values.
    /// </summary>
    internal static rfid.api.RFIDResults GetTemperatureStatus([System.Runtime.InteropServices.In] nint readerHandle, ref rfid.api.TemperatureStatus temperatureStatus) {
        rfid.api.RFIDResults result;
        TemperatureReading reading = default(TemperatureReading);
        result = RFID_GetTemperatureStatus(readerHandle, ref reading);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            if (temperatureStatus == null) {
                temperatureStatus = new rfid.api.TemperatureStatus();
            }
            temperatureStatus.AmbientTemperature = reading.ambientTemp;
            temperatureStatus.PATemperature = reading.paTemp;
        }
        return result;
    }
    /// <summary>
    /// Forwards the enum value unchanged. No range or validity check is made on this side.
    /// </summary>
    internal static rfid.api.RFIDResults SetAntennaMode([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.ANTENNA_MODE antennaMode) {
        return RFID_SetAntennaMode(readerHandle, antennaMode);
    }
    /// <summary>
    /// Passes port and state through unchanged, with no range check here on either value.
    /// </summary>
    internal static rfid.api.RFIDResults SetGPOState([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] uint port, [System.Runtime.InteropServices.In] byte state) {
        return RFID_SetGPOState(readerHandle, port, state);
    }
    /// <summary>
    /// Duty cycle set and get both pass IntPtr.Zero as the trailing native argument, so no extra
    /// data is supplied.
    /// </summary>
    internal static rfid.api.RFIDResults SetDutyCycle([System.Runtime.InteropServices.In] nint readerHandle, ushort dutyCycle) {
        return RFID_SetDutyCycle(readerHandle, dutyCycle, System.IntPtr.Zero);
    }
    /// <summary>
    /// dutyCycle is written through ref by the native call and is not reset on failure, so callers
    /// should trust it only when the result is success.
    /// </summary>
    internal static rfid.api.RFIDResults GetDutyCycle([System.Runtime.InteropServices.In] nint readerHandle, ref ushort dutyCycle) {
        return RFID_GetDutyCycle(readerHandle, ref dutyCycle, System.IntPtr.Zero);
    }
    /// <summary>
    /// Collapses the enum to a bool. Only OFF gives false, and every other RADIO_POWER_STATE value
    /// turns the radio power on.
    /// </summary>
    internal static rfid.api.RFIDResults SetRadioPowerState([System.Runtime.InteropServices.In] nint readerHandle, rfid.api.RADIO_POWER_STATE powerState) {
        bool powerOn = true;
        if (powerState == rfid.api.RADIO_POWER_STATE.OFF) {
            powerOn = false;
        }
        return RFID_SetRadioPowerState(readerHandle, powerOn);
    }
    internal static rfid.api.RFIDResults SetRfMode([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort antennaId, [System.Runtime.InteropServices.In] rfid.api.Antennas.RFMode rfMode) {
        // Only TableIndex and Tari are read from rfMode, which must be non-null. The antenna id
        // selects which antenna receives the mode.
        return RFID_SetRFMode(readerHandle, antennaId, rfMode.TableIndex, rfMode.Tari);
    }
    /// <summary>
    /// Flattens the managed singulation settings, including the nested state-aware action, into a
    /// stack-only native struct that is passed by reference. Nothing is allocated on the unmanaged
    /// heap, so no cleanup follows the call.
    /// </summary>
    internal static rfid.api.RFIDResults SetSingulationControl([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort antennaId, [System.Runtime.InteropServices.In] rfid.api.Antennas.SingulationControl singulationControl) {
        SingulationControlNative nativeSingulation = default(SingulationControlNative);
        nativeSingulation.session = singulationControl.Session;
        nativeSingulation.tagPopulation = singulationControl.TagPopulation;
        nativeSingulation.tagTransitTimeMilliseconds = singulationControl.TagTransitTime;
        nativeSingulation.stateAwareSingulationAction.inventoryState = singulationControl.Action.InventoryState;
        // The native field is a byte, so the managed bool becomes 1 for true and 0 for false. For
        // example, PerformStateAwareSingulationAction = true is sent as 1.
        nativeSingulation.stateAwareSingulationAction.perform = singulationControl.Action.PerformStateAwareSingulationAction ? (byte)1 : (byte)0;
        nativeSingulation.stateAwareSingulationAction.slFlag = singulationControl.Action.SLFlag;
        return RFID_SetSingulationControl(readerHandle, antennaId, ref nativeSingulation);
    }
    internal static rfid.api.RFIDResults SetTraceLevel([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] uint traceLevel) {
        // The trace level is forwarded as a raw uint, with no mapping or bounds check here.
        return RFID_SetTraceLevel(readerHandle, traceLevel);
    }
    internal static rfid.api.RFIDResults StopAccessSequence([System.Runtime.InteropServices.In] nint readerHandle) {
        // This and the two stop calls that follow take only the reader handle and forward the
        // native result code unchanged.
        return RFID_StopAccessSequence(readerHandle);
    }
    internal static rfid.api.RFIDResults StopInventory([System.Runtime.InteropServices.In] nint readerHandle) {
        return RFID_StopInventory(readerHandle);
    }
    internal static rfid.api.RFIDResults StopRFSurvey([System.Runtime.InteropServices.In] nint readerHandle) {
        return RFID_StopRFSurvey(readerHandle);
    }
    /// <summary>
    /// Builds a ZoneConfigNative that points at two optional unmanaged buffers: one global antenna
    /// config and a contiguous array of per-antenna configs, each filled by MarshalAntennaConfig.
    /// The native zone struct holds only pointers, so both configs must be copied into unmanaged
    /// memory first. Both buffers are freed right after RFID_AddZone returns, whatever result it
    /// gives, so they exist only for the duration of that call.
    /// </summary>
    internal static rfid.api.RFIDResults AddZone([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort zoneId, [System.Runtime.InteropServices.In] rfid.api.Zones.ZoneConfig zoneConfig) {
        ZoneConfigNative nativeZone = default(ZoneConfigNative);
        // antennaCount is read from antennaConfigs, which must be non-null or Length throws. The
        // per-antenna buffer below is built from the AntennaConfig property under its own null
        // check.
        nativeZone.antennaCount = (uint)zoneConfig.antennaConfigs.Length;
        nativeZone.zoneName = zoneConfig.zoneName;
        // Both pointers start at IntPtr.Zero so a buffer that is never allocated stays zero.
        // Marshal.FreeHGlobal does nothing for IntPtr.Zero, so the unconditional frees after the
        // call stay valid.
        nativeZone.lpAntennaConfigurarations = System.IntPtr.Zero;
        nativeZone.lpzoneGlobalAntennaConfig = System.IntPtr.Zero;
        if (zoneConfig.ZoneAntennaConfig != null) {
            AntennaConfigStruct globalConfig = default(AntennaConfigStruct);
            MarshalAntennaConfig(zoneConfig.globalAntennaConfig, ref globalConfig);
            // The block is sized by Marshal.SizeOf of the filled struct, which is the unmanaged
            // size the StructureToPtr copy below writes.
            nativeZone.lpzoneGlobalAntennaConfig = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<AntennaConfigStruct>(globalConfig));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure whose owned memory would need releasing.
            System.Runtime.InteropServices.Marshal.StructureToPtr<AntennaConfigStruct>(globalConfig, nativeZone.lpzoneGlobalAntennaConfig, false);
        }
        if (zoneConfig.AntennaConfig != null) {
            // One block holds every entry back to back, sized as the struct size times the entry
            // count. For example, a 40-byte struct with 3 antennas gives 120 bytes, with entries
            // at offsets 0, 40 and 80.
            nativeZone.lpAntennaConfigurarations = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(AntennaConfigStruct)) * zoneConfig.AntennaConfig.Length);
            for (int index = 0; index < zoneConfig.AntennaConfig.Length; index++) {
                AntennaConfigStruct antennaConfig = default(AntennaConfigStruct);
                MarshalAntennaConfig(zoneConfig.AntennaConfig[index], ref antennaConfig);
                // The entry address is base plus index times struct size, computed through ToInt64
                // so the pointer is not truncated in a 64-bit process. For index 2 of a 40-byte
                // struct the entry starts 80 bytes past the base.
                nint entryPtr = new System.IntPtr(((System.IntPtr)nativeZone.lpAntennaConfigurarations).ToInt64() + index * System.Runtime.InteropServices.Marshal.SizeOf(typeof(AntennaConfigStruct)));
                System.Runtime.InteropServices.Marshal.StructureToPtr<AntennaConfigStruct>(antennaConfig, entryPtr, false);
            }
        }
        // The trailing IntPtr.Zero fills the native reserved argument. The result is held while
        // both buffers are freed.
        rfid.api.RFIDResults result = RFID_AddZone(readerHandle, zoneId, ref nativeZone, System.IntPtr.Zero);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(nativeZone.lpzoneGlobalAntennaConfig);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(nativeZone.lpAntennaConfigurarations);
        return result;
    }
    internal static rfid.api.RFIDResults DeleteZone([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] ushort zoneId) {
        // Removes a zone by id and passes IntPtr.Zero as the reserved argument, as AddZone does.
        return RFID_DeleteZone(readerHandle, zoneId, System.IntPtr.Zero);
    }
    /// <summary>
    /// Converts four optional managed inputs into unmanaged blocks through the Marshal* helpers.
    /// Each helper receives a pointer variable preset to IntPtr.Zero and a stack struct to fill.
    /// The method then passes the four pointers to the native zone inventory call and releases
    /// everything it allocated. The filled stack structs keep the nested buffer addresses that the
    /// cleanup needs, so the cleanup never reads back from unmanaged memory. reserved is forwarded
    /// exactly as given.
    /// </summary>
    internal static rfid.api.RFIDResults PerformZoneInventory([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.PostFilter postFilter, [System.Runtime.InteropServices.In] rfid.api.AntennaInfo antennaInfo, [System.Runtime.InteropServices.In] rfid.api.TriggerInfo triggerInfo, [System.Runtime.InteropServices.In] rfid.api.ZoneSequence zoneSequence, [System.Runtime.InteropServices.In] nint reserved) {
        nint postFilterPtr = default(nint);
        postFilterPtr = System.IntPtr.Zero;
        nint antennaInfoPtr = System.IntPtr.Zero;
        nint triggerInfoPtr = System.IntPtr.Zero;
        nint zoneSequencePtr = System.IntPtr.Zero;
        // These locals must stay in scope until cleanup finishes, because the frees below take the
        // nested pointers from them.
        PostFilterNative matchCriteria = default(PostFilterNative);
        AntennaList antennaList = default(AntennaList);
        TriggerInfoNative startConfig = default(TriggerInfoNative);
        TagPatternNative tagPatternA = default(TagPatternNative);
        TagPatternNative tagPatternB = default(TagPatternNative);
        NativeZoneSequence nativeZoneSequence = default(NativeZoneSequence);
        MarshalPostFilter(postFilter, ref postFilterPtr, ref matchCriteria, ref tagPatternA, ref tagPatternB);
        MarshalAntennaInfo(antennaInfo, ref antennaList, ref antennaInfoPtr);
        MarshalTriggerInfo(triggerInfo, ref startConfig, ref triggerInfoPtr);
        MarshalZoneSequence(zoneSequence, ref nativeZoneSequence, ref zoneSequencePtr);
        // The result is stored rather than returned at once, so the cleanup below runs whatever
        // code the native call returns.
        rfid.api.RFIDResults result = RFID_PerformZoneInventory(readerHandle, postFilterPtr, antennaInfoPtr, triggerInfoPtr, zoneSequencePtr, reserved);
        // Each free is gated on the same managed condition that decides whether its buffer exists.
        // Pattern B buffers apply only when MatchPattern is not A. A pattern or mask buffer
        // applies only when its bit count is nonzero and its byte array is non-null. The RSSI
        // block applies only when UseRSSIRangeFilter is set. Changing one condition without the
        // other leaks memory or frees a pointer that was never allocated.
        if (postFilter != null) {
            // For example, with MatchPattern A only the pattern A buffers and their container are
            // freed. Any other value frees the pattern B set as well.
            if (postFilter.MatchPattern != rfid.api.MATCH_PATTERN.A) {
                // For example, a TagPatternBitCount of 0 or a null TagPattern leaves pTagPattern
                // alone, even when the mask for the same pattern is freed.
                if (postFilter.TagPatternB.TagPatternBitCount != 0u && postFilter.TagPatternB.TagPattern != null) {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternB.pTagPattern);
                }
                if (postFilter.TagPatternB.TagMaskBitCount != 0u && postFilter.TagPatternB.TagMask != null) {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternB.pTagMask);
                }
                // The pattern B container is freed in this branch whatever its bit counts are,
                // after the pattern and mask buffers it pointed to.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpTagPatternB);
            }
            if (postFilter.TagPatternA.TagPatternBitCount != 0u && postFilter.TagPatternA.TagPattern != null) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternA.pTagPattern);
            }
            if (postFilter.TagPatternA.TagMaskBitCount != 0u && postFilter.TagPatternA.TagMask != null) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternA.pTagMask);
            }
            // The pattern A container is freed whenever a post filter was supplied, since pattern
            // A is taken to exist in every match mode.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpTagPatternA);
            if (postFilter.UseRSSIRangeFilter) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpRSSIRangeFilter);
            }
            // The outer filter block is freed last. Its nested addresses come from the local
            // matchCriteria copy, so freeing the inner buffers first never reads the freed block.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(postFilterPtr);
        }
        if (antennaInfo != null) {
            // FreeAntennaInfo needs both the filled AntennaList, for any nested buffer, and the
            // outer pointer that the native call received.
            FreeAntennaInfo(antennaList, antennaInfoPtr);
        }
        // The trigger buffers include the report trigger, the tag event report info and the
        // periodic start time, all held inside startConfig.
        if (triggerInfo != null) {
            FreeTriggerInfo(startConfig, triggerInfoPtr);
        }
        // The zone list buffer is freed before the block that pointed to it. Both are skipped when
        // no sequence was given.
        if (zoneSequence != null) {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(nativeZoneSequence.pZoneList);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(zoneSequencePtr);
        }
        return result;
    }
    internal static rfid.api.RFIDResults UpdateRadioFirmware([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] string firmwarePath) {
        // The firmware path is forwarded unchanged, with no existence or format check made here.
        return RFID_UpdateRadioFirmware(readerHandle, firmwarePath);
    }
    internal static rfid.api.RFIDResults UpdateRadioConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] string configPath) {
        // The config path is forwarded unchanged, like the firmware path above.
        return RFID_UpdateRadioConfig(readerHandle, configPath);
    }
    /// <summary>
    /// With a null updateInfo the credentials struct keeps all three strings null, and the native
    /// update is still called with it.
    /// </summary>
    internal static rfid.api.RFIDResults UpdateSoftware([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.SoftwareUpdateInfo updateInfo) {
        LoginCredentials credentials = default(LoginCredentials);
        if (updateInfo != null) {
            credentials.hostName = updateInfo.HostName;
            credentials.userName = updateInfo.UserName;
            credentials.password = updateInfo.Password;
        }
        return RFID_UpdateSoftware(readerHandle, ref credentials);
    }
    internal static rfid.api.RFIDResults ExportProfileToReader([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] string profileName, [System.Runtime.InteropServices.In] string profilePath, [System.Runtime.InteropServices.In] bool activate) {
        // The profile name, path and activate flag pass straight through to the native export.
        return RFID_ExportProfileToReader(readerHandle, profileName, profilePath, activate);
    }
    /// <summary>
    /// The native call returns a count and a pointer to an array of pointers, each pointing to a
    /// UTF-16 string. The method reads each slot, converts it to a managed string and replaces
    /// regionNames with the new array. On failure, or when the count is zero, regionNames is not
    /// assigned and keeps whatever the caller passed.
    /// </summary>
    internal static rfid.api.RFIDResults GetRegionNames([System.Runtime.InteropServices.In] nint readerHandle, ref string[] regionNames) {
        rfid.api.RFIDResults result;
        NativeRegionList regionList = default(NativeRegionList);
        result = RFID_GetSupportedRegionList(readerHandle, ref regionList);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            int regionCount = (int)regionList.numRegions;
            if (regionCount > 0) {
                regionNames = new string[regionCount];
                System.IntPtr namesListPtr = regionList.regionNamesList;
                for (int index = 0; index < regionCount; index++) {
                    // Each slot is pointer-sized, so slot index sits at base plus IntPtr.Size
                    // times index. For example, in a 64-bit process slot 2 is read 16 bytes past
                    // the base.
                    nint namePtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(new System.IntPtr(namesListPtr.ToInt64() + System.IntPtr.Size * index));
                    // PtrToStringUni reads UTF-16 characters up to the terminating null, and a
                    // zero pointer yields null.
                    regionNames[index] = System.Runtime.InteropServices.Marshal.PtrToStringUni(namePtr);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Walks a native array of CommunicationStandardInfoNative entries laid out back to back and
    /// builds one managed CommunicationStandardInfo per entry. standards is replaced only when the
    /// call succeeds, the list pointer is non-null and the count is above zero. Otherwise the
    /// caller's array stays as passed.
    /// </summary>
    internal static rfid.api.RFIDResults GetCommunicationStandards([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] string regionName, ref rfid.api.ReaderRegion.CommunicationStandardInfo[] standards) {
        rfid.api.RFIDResults result;
        NativeStandardList standardList = default(NativeStandardList);
        result = RFID_GetRegionStandardList(readerHandle, regionName, ref standardList);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            uint standardCount = standardList.numStds;
            if (standardList.StandardList != System.IntPtr.Zero) {
                int entrySize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CommunicationStandardInfoNative));
                int offset = 0;
                if (standardCount > 0u) {
                    // The array is sized from the uint count cast to int, before any entry is
                    // read.
                    standards = new rfid.api.ReaderRegion.CommunicationStandardInfo[(int)standardCount];
                    for (int index = 0; index < (long)(ulong)standardCount; index++) {
                        standards[index] = new rfid.api.ReaderRegion.CommunicationStandardInfo();
                        // Each entry is copied out by value from base plus offset, and offset then
                        // grows by the marshalled entry size. For example, with entry size S the
                        // third entry is read at 2S.
                        CommunicationStandardInfoNative standard = (CommunicationStandardInfoNative)System.Runtime.InteropServices.Marshal.PtrToStructure(new System.IntPtr(((System.IntPtr)standardList.StandardList).ToInt64() + offset), typeof(CommunicationStandardInfoNative));
                        offset += entrySize;
                        standards[index].InfoRegionName = standard.regionName;
                        standards[index].InfoStandardName = standard.standardName;
                        // Convert.ToBoolean turns any nonzero value into true, so the native flag
                        // need not be exactly 1.
                        standards[index].InfoHoppingConfigurable = System.Convert.ToBoolean(standard.IsHoppingConfigurable);
                        int channelCount = (int)standard.numChannels;
                        // Channel arrays are built only for hopping-configurable standards with at
                        // least one channel. Otherwise both array properties keep the values the
                        // constructor gave them.
                        if (standards[index].InfoHoppingConfigurable && channelCount > 0) {
                            standards[index].InfoChannelIndexList = new int[channelCount];
                            standards[index].InfoChannelFrequencyValues = new int[channelCount];
                            nint channelIndexPtr = standard.pChannelIndexList;
                            nint channelFrequencyPtr = standard.pChannelFreqValueList;
                            for (int channel = 0; channel < channelCount; channel++) {
                                // Both lists hold 32-bit values, so channel n is read 4n bytes
                                // past its list start. For example, channel 3 is read at offset
                                // 12.
                                standards[index].InfoChannelIndexList[channel] = System.Runtime.InteropServices.Marshal.ReadInt32(channelIndexPtr, 4 * channel);
                                standards[index].InfoChannelFrequencyValues[channel] = System.Runtime.InteropServices.Marshal.ReadInt32(channelFrequencyPtr, 4 * channel);
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    internal static rfid.api.RFIDResults SetRegionStandard([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] string regionName, [System.Runtime.InteropServices.In] string standardName) {
        // Region and standard names are forwarded unchanged to the native active-region setter.
        return RFID_SetActiveRegion(readerHandle, regionName, standardName);
    }
    /// <summary>
    /// Copies the active region's names, hopping flag and channel indices into activeRegion, but
    /// only on success. Unlike the standard queries, this reads no frequency values, and it fills
    /// the index list whenever the count is positive, whatever the hopping flag says. The success
    /// value set at declaration is always overwritten by the native result.
    /// </summary>
    internal static rfid.api.RFIDResults GetActiveRegion([System.Runtime.InteropServices.In] nint readerHandle, ref rfid.api.ReaderRegion.ActiveRegionInfo activeRegion) {
        rfid.api.RFIDResults result = rfid.api.RFIDResults.RFID_API_SUCCESS;
        ActiveRegionInfoNative regionStatus = default(ActiveRegionInfoNative);
        result = RFID_GetActiveRegionInfo(readerHandle, ref regionStatus);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            activeRegion.ActiveRegionName = regionStatus.regionName;
            activeRegion.ActiveStandardName = regionStatus.standardName;
            activeRegion.ActiveHoppingOn = System.Convert.ToBoolean(regionStatus.IsHoppingOn);
            int channelCount = (int)regionStatus.numChannels;
            if (channelCount > 0) {
                activeRegion.ActiveChannelIndexList = new int[channelCount];
                nint channelIndexPtr = regionStatus.pChannelIndexList;
                for (int channel = 0; channel < channelCount; channel++) {
                    activeRegion.ActiveChannelIndexList[channel] = System.Runtime.InteropServices.Marshal.ReadInt32(channelIndexPtr, 4 * channel);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Performs the same per-entry conversion as GetCommunicationStandards, but for the single
    /// active standard returned by value in a stack struct. standardInfo is changed only on
    /// success.
    /// </summary>
    internal static rfid.api.RFIDResults GetCommunicationStandard([System.Runtime.InteropServices.In] nint readerHandle, ref rfid.api.ReaderRegion.CommunicationStandardInfo standardInfo) {
        rfid.api.RFIDResults result = rfid.api.RFIDResults.RFID_API_SUCCESS;
        CommunicationStandardInfoNative standard = default(CommunicationStandardInfoNative);
        result = RFID_GetActiveRegionStandardInfo(readerHandle, ref standard);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            standardInfo.InfoRegionName = standard.regionName;
            standardInfo.InfoStandardName = standard.standardName;
            standardInfo.InfoHoppingConfigurable = System.Convert.ToBoolean(standard.IsHoppingConfigurable);
            int channelCount = (int)standard.numChannels;
            if (standardInfo.InfoHoppingConfigurable && channelCount > 0) {
                standardInfo.InfoChannelIndexList = new int[channelCount];
                standardInfo.InfoChannelFrequencyValues = new int[channelCount];
                nint channelIndexPtr = standard.pChannelIndexList;
                nint channelFrequencyPtr = standard.pChannelFreqValueList;
                for (int channel = 0; channel < channelCount; channel++) {
                    standardInfo.InfoChannelIndexList[channel] = System.Runtime.InteropServices.Marshal.ReadInt32(channelIndexPtr, 4 * channel);
                    standardInfo.InfoChannelFrequencyValues[channel] = System.Runtime.InteropServices.Marshal.ReadInt32(channelFrequencyPtr, 4 * channel);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Copies the managed channel numbers into one unmanaged buffer and stores its address and
    /// count in a ChannelListInfo. That struct is copied into a second buffer, whose address is
    /// what the native setter receives. channels must be non-null. Both buffers are freed after the
    /// call whatever its result.
    /// </summary>
    internal static rfid.api.RFIDResults SetChannelList([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] byte hoppingOn, [System.Runtime.InteropServices.In] int[] channels) {
        nint channelInfoPtr = System.IntPtr.Zero;
        ChannelListInfo channelInfo = default(ChannelListInfo);
        channelInfo.numChannels = (uint)channels.Length;
        // Each element takes SizeOf(uint), 4 bytes, which matches the int size Marshal.Copy
        // writes. For example, 3 channels need 12 bytes.
        channelInfo.ChannelList = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)) * channels.Length);
        System.Runtime.InteropServices.Marshal.Copy(channels, 0, channelInfo.ChannelList, channels.Length);
        // The info struct is copied to unmanaged memory only after ChannelList is set, so the
        // copied struct carries the buffer address.
        channelInfoPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<ChannelListInfo>(channelInfo));
        System.Runtime.InteropServices.Marshal.StructureToPtr<ChannelListInfo>(channelInfo, channelInfoPtr, false);
        rfid.api.RFIDResults result = RFID_SetFrequencySetting(readerHandle, hoppingOn, channelInfoPtr);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(channelInfo.ChannelList);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(channelInfoPtr);
        return result;
    }
    /// <summary>
    /// Post filter, antenna info and trigger info go through the same marshalling helpers, and
    /// brandId is forwarded as given. Like PerformZoneInventory, the helper locals must stay alive
    /// until the cleanup below finishes.
    /// </summary>
    internal static rfid.api.RFIDResults PerformNXPBrandCheck([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.PostFilter postFilter, [System.Runtime.InteropServices.In] rfid.api.AntennaInfo antennaInfo, [System.Runtime.InteropServices.In] rfid.api.TriggerInfo triggerInfo, [System.Runtime.InteropServices.In] ushort brandId) {
        nint postFilterPtr = System.IntPtr.Zero;
        nint antennaInfoPtr = System.IntPtr.Zero;
        nint triggerInfoPtr = System.IntPtr.Zero;
        PostFilterNative matchCriteria = default(PostFilterNative);
        AntennaList antennaList = default(AntennaList);
        TriggerInfoNative startConfig = default(TriggerInfoNative);
        TagPatternNative tagPatternA = default(TagPatternNative);
        TagPatternNative tagPatternB = default(TagPatternNative);
        // This follows the same marshal, call and free sequence as PerformZoneInventory, minus the zone
        // sequence. The native call also gets brandId.
        MarshalPostFilter(postFilter, ref postFilterPtr, ref matchCriteria, ref tagPatternA, ref tagPatternB);
        MarshalAntennaInfo(antennaInfo, ref antennaList, ref antennaInfoPtr);
        MarshalTriggerInfo(triggerInfo, ref startConfig, ref triggerInfoPtr);
        rfid.api.RFIDResults result = RFID_NXPBrandCheck(readerHandle, postFilterPtr, antennaInfoPtr, triggerInfoPtr, brandId);
        // Same release rules as PerformZoneInventory. These frees must stay in step with the marshalling
        // helpers.
        if (postFilter != null) {
            if (postFilter.MatchPattern != rfid.api.MATCH_PATTERN.A) {
                if (postFilter.TagPatternB.TagPatternBitCount != 0u && postFilter.TagPatternB.TagPattern != null) {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternB.pTagPattern);
                }
                if (postFilter.TagPatternB.TagMaskBitCount != 0u && postFilter.TagPatternB.TagMask != null) {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternB.pTagMask);
                }
                System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpTagPatternB);
            }
            if (postFilter.TagPatternA.TagPatternBitCount != 0u && postFilter.TagPatternA.TagPattern != null) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternA.pTagPattern);
            }
            if (postFilter.TagPatternA.TagMaskBitCount != 0u && postFilter.TagPatternA.TagMask != null) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(tagPatternA.pTagMask);
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpTagPatternA);
            if (postFilter.UseRSSIRangeFilter) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(matchCriteria.lpRSSIRangeFilter);
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(postFilterPtr);
        }
        if (antennaInfo != null) {
            FreeAntennaInfo(antennaList, antennaInfoPtr);
        }
        if (triggerInfo != null) {
            FreeTriggerInfo(startConfig, triggerInfoPtr);
        }
        return result;
    }
    internal static rfid.api.RFIDResults StopNXPBrandCheck([System.Runtime.InteropServices.In] nint readerHandle) {
        // Takes only the reader handle and forwards the native stop result.
        return RFID_NXPStopBrandCheck(readerHandle);
    }
    internal static rfid.api.RFIDResults ActivateLicense([System.Runtime.InteropServices.In] nint readerHandle, string licenseServer, string activationId, bool refresh) {
        // Online acquisition sends a server and activation id, plus a refresh flag, to the native
        // call.
        return RFID_AcquireLicenseOnLine(readerHandle, licenseServer, activationId, refresh);
    }
    internal static rfid.api.RFIDResults SetLicenseEnabled([System.Runtime.InteropServices.In] nint readerHandle, string licenseFile, bool refresh) {
        // Offline acquisition takes a license file path and the refresh flag instead of a server.
        return RFID_AcquireLicenseOffLine(readerHandle, licenseFile, refresh);
    }
    internal static rfid.api.RFIDResults RegisterLicense([System.Runtime.InteropServices.In] nint readerHandle, string licenseServer, string activationId) {
        // Forwards the server and activation id to the native return-license call.
        return RFID_ReturnLicense(readerHandle, licenseServer, activationId);
    }
    /// <summary>
    /// licenseCount is assigned whatever the result. After a failure it holds numMaxLicense from
    /// the struct, which starts at zero unless the native side wrote to it.
    /// </summary>
    internal static rfid.api.RFIDResults GetMaxLicenseCount([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref uint licenseCount) {
        AvailableLicenses licenses = default(AvailableLicenses);
        rfid.api.RFIDResults result = RFID_GetAvailableLicenses(readerHandle, ref licenses);
        licenseCount = licenses.numMaxLicense;
        return result;
    }
    /// <summary>
    /// The body matches GetMaxLicenseCount: the same native query and the same unconditional copy
    /// of numMaxLicense.
    /// </summary>
    internal static rfid.api.RFIDResults GetMaxLicenseCountAlternate([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref uint licenseCount) {
        AvailableLicenses licenses = default(AvailableLicenses);
        rfid.api.RFIDResults result = RFID_GetAvailableLicenses(readerHandle, ref licenses);
        licenseCount = licenses.numMaxLicense;
        return result;
    }
    /// <summary>
    /// Fills the caller's array in place from a contiguous native array of LicenseInfo2 entries.
    /// The result code is not checked before reading, but a zero LicenseListData or a zero count
    /// skips the loop. licenseList must hold at least numMaxLicense entries, or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal static rfid.api.RFIDResults GetLicenseList([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] rfid.api.LicenseInfo[] licenseList) {
        rfid.api.RFIDResults result = rfid.api.RFIDResults.RFID_API_SUCCESS;
        AvailableLicenses licenses = default(AvailableLicenses);
        result = RFID_GetAvailableLicenses(readerHandle, ref licenses);
        uint licenseCount = licenses.numMaxLicense;
        if (licenses.LicenseListData != System.IntPtr.Zero) {
            int entrySize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(LicenseInfo2));
            int offset = 0;
            if (licenseCount > 0u) {
                for (int index = 0; index < (long)(ulong)licenseCount; index++) {
                    // The entry at offset k times the LicenseInfo2 size is copied out by value,
                    // then passed field by field to the managed setters.
                    LicenseInfo2 license = (LicenseInfo2)System.Runtime.InteropServices.Marshal.PtrToStructure(new System.IntPtr(((System.IntPtr)licenses.LicenseListData).ToInt64() + offset), typeof(LicenseInfo2));
                    offset += entrySize;
                    licenseList[index].SetIndex(license.licenseindex);
                    licenseList[index].SetName(license.licenseName);
                    licenseList[index].SetVersion(license.licenseVersion);
                    licenseList[index].SetExpiryDate(license.licenseExpiryDate);
                    licenseList[index].SetCount(license.licenseCount);
                    licenseList[index].SetHostId(license.licenseHostID);
                }
            }
        }
        return result;
    }
    internal static rfid.api.RFIDResults SetAutoLicenseRenewal([System.Runtime.InteropServices.In] nint readerHandle, bool enroll, string cloudUrl) {
        // Forwards the enroll flag and cloud URL to the native cloud-enrollment call.
        return RFID_EnrollToCloud(readerHandle, enroll, cloudUrl);
    }
    internal static rfid.api.RFIDResults RemoveLicense([System.Runtime.InteropServices.In] nint readerHandle, string cloudUrl) {
        // Forwards the cloud URL to the native disenrollment call.
        return RFID_DisEnrollFromCloud(readerHandle, cloudUrl);
    }
    internal static rfid.api.RFIDResults GetLicenseEnabled([System.Runtime.InteropServices.In] nint readerHandle, ref bool isEnrolled) {
        // isEnrolled is written through ref by the native enrollment query.
        return RFID_IsEnrolledToCloud(readerHandle, ref isEnrolled);
    }
    internal static rfid.api.RFIDResults ReleaseLicenses([System.Runtime.InteropServices.In] nint readerHandle) {
        // Forwards only the handle to the native connect-to-cloud call.
        return RFID_ConnectToCloud(readerHandle);
    }
    internal static rfid.api.RFIDResults GetAutoLicenseRenewal([System.Runtime.InteropServices.In] nint readerHandle, ref bool isConnected) {
        // isConnected receives the native connection flag through ref.
        return RFID_IsConnectedToCloud(readerHandle, ref isConnected);
    }
    internal static rfid.api.RFIDResults CheckLicenseValidity([System.Runtime.InteropServices.In] nint readerHandle) {
        // Forwards only the handle to the native disconnect-from-cloud call.
        return RFID_DisconnectFromCloud(readerHandle);
    }
    /// <summary>
    /// networkInfo is both input and output and must be non-null on entry. Its Interface and
    /// isCoreConfig go into the request. On success a new NetworkInfo replaces the caller's
    /// reference, so fields of the old object are not carried over. On failure the caller keeps the
    /// original object unchanged.
    /// </summary>
    internal static rfid.api.RFIDResults GetNetworkInfo([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref rfid.api.NetworkInfo networkInfo) {
        NetworkConfig nativeNetwork = default(NetworkConfig);
        nativeNetwork.isCoreConfig = System.Convert.ToByte(networkInfo.isCoreConfig);
        nativeNetwork.Interface = networkInfo.Interface;
        rfid.api.RFIDResults result = RFID_GetNetworkInterfaceSettings(readerHandle, ref nativeNetwork);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            networkInfo = new rfid.api.NetworkInfo();
            networkInfo.DNSServer = nativeNetwork.DNSServer;
            // Byte flags become true only when they equal exactly 1. For example, a native value
            // of 2 reads as false.
            networkInfo.EnableRAPAckets = (nativeNetwork.EnableRAPAckets == 1 ? 1 : 0) != 0;
            networkInfo.Gateway = nativeNetwork.Gateway;
            networkInfo.Interface = nativeNetwork.Interface;
            networkInfo.IPAddress = nativeNetwork.IPAddress;
            networkInfo.IPV6Address = nativeNetwork.IPV6Address;
            networkInfo.IPV6DNS = nativeNetwork.IPV6DNS;
            networkInfo.IPV6GateWay = nativeNetwork.IPV6GateWay;
            networkInfo.IPV6Suffix = nativeNetwork.IPV6Suffix;
            networkInfo.IPVersion = nativeNetwork.IPVersion;
            networkInfo.MACAddress = nativeNetwork.MACAddress;
            networkInfo.SubnetMask = nativeNetwork.SubnetMask;
            networkInfo.isCoreConfig = (nativeNetwork.isCoreConfig == 1 ? 1 : 0) != 0;
            networkInfo.isDHCPEnabled = (nativeNetwork.isDHCPEnabled == 1 ? 1 : 0) != 0;
            networkInfo.isDHCPv6Enabled = (nativeNetwork.isDHCPv6Enabled == 1 ? 1 : 0) != 0;
            networkInfo.DomainName = nativeNetwork.DomainName;
        }
        return result;
    }
    /// <summary>
    /// Copies every managed field into a zeroed native struct. Each bool becomes byte 1 or 0
    /// through Convert.ToByte, so true is sent as 1.
    /// </summary>
    internal static rfid.api.RFIDResults SetNetworkInfo([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.NetworkInfo networkInfo) {
        NetworkConfig nativeNetwork = default(NetworkConfig);
        nativeNetwork.DNSServer = networkInfo.DNSServer;
        nativeNetwork.EnableRAPAckets = System.Convert.ToByte(networkInfo.EnableRAPAckets);
        nativeNetwork.Gateway = networkInfo.Gateway;
        nativeNetwork.Interface = networkInfo.Interface;
        nativeNetwork.IPAddress = networkInfo.IPAddress;
        nativeNetwork.IPV6Address = networkInfo.IPV6Address;
        nativeNetwork.IPV6DNS = networkInfo.IPV6DNS;
        nativeNetwork.IPV6GateWay = networkInfo.IPV6GateWay;
        nativeNetwork.DomainName = networkInfo.DomainName;
        nativeNetwork.IPV6Suffix = networkInfo.IPV6Suffix;
        nativeNetwork.IPVersion = networkInfo.IPVersion;
        nativeNetwork.MACAddress = networkInfo.MACAddress;
        nativeNetwork.SubnetMask = networkInfo.SubnetMask;
        nativeNetwork.isCoreConfig = System.Convert.ToByte(networkInfo.isCoreConfig);
        nativeNetwork.isDHCPEnabled = System.Convert.ToByte(networkInfo.isDHCPEnabled);
        nativeNetwork.isDHCPv6Enabled = System.Convert.ToByte(networkInfo.isDHCPv6Enabled);
        nativeNetwork.isCoreConfig = System.Convert.ToByte(networkInfo.isCoreConfig);
        return RFID_SetNetworkInterfaceSettings(readerHandle, ref nativeNetwork);
    }
    /// <summary>
    /// The passKey field is preset before the call. On success a new BluetoothInfo replaces the
    /// caller's reference, and its passKey is whatever the native struct holds afterward. On
    /// failure the caller's object is unchanged.
    /// </summary>
    internal static rfid.api.RFIDResults GetBluetoothInfo([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref rfid.api.BluetoothInfo bluetoothInfo) {
        BluetoothSettings nativeBluetooth = default(BluetoothSettings);
        nativeBluetooth.passKey = "test";
        rfid.api.RFIDResults result = RFID_GetBTConfig(readerHandle, ref nativeBluetooth);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            bluetoothInfo = new rfid.api.BluetoothInfo();
            bluetoothInfo.endIP = nativeBluetooth.endIP;
            // As with the network flags, only a native value of exactly 1 maps to true.
            bluetoothInfo.isDiscoverable = (nativeBluetooth.isDiscoverable == 1 ? 1 : 0) != 0;
            bluetoothInfo.isPairable = (nativeBluetooth.isPairable == 1 ? 1 : 0) != 0;
            bluetoothInfo.isPasskeyenabled = (nativeBluetooth.isPasskeyenabled == 1 ? 1 : 0) != 0;
            bluetoothInfo.passKey = nativeBluetooth.passKey;
            bluetoothInfo.startIP = nativeBluetooth.startIP;
        }
        return result;
    }
    internal static rfid.api.RFIDResults SetBluetoothInfo([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] rfid.api.BluetoothInfo bluetoothInfo) {
        // Every field is copied from bluetoothInfo, which must be non-null. Bools become 1 or 0.
        BluetoothSettings nativeBluetooth = default(BluetoothSettings);
        nativeBluetooth.endIP = bluetoothInfo.endIP;
        nativeBluetooth.isDiscoverable = System.Convert.ToByte(bluetoothInfo.isDiscoverable);
        nativeBluetooth.isPairable = System.Convert.ToByte(bluetoothInfo.isPairable);
        nativeBluetooth.isPasskeyenabled = System.Convert.ToByte(bluetoothInfo.isPasskeyenabled);
        nativeBluetooth.passKey = bluetoothInfo.passKey;
        nativeBluetooth.startIP = bluetoothInfo.startIP;
        return RFID_SetBTConfig(readerHandle, ref nativeBluetooth);
    }
    internal static rfid.api.RFIDResults SetDHCPConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref rfid.api.NetworkInfo networkInfo) {
        // Only Interface, isDHCPEnabled and isCoreConfig are sent, and every other field stays
        // zero or null. networkInfo is taken by ref but is not reassigned here.
        NetworkConfig nativeNetwork = default(NetworkConfig);
        nativeNetwork.Interface = networkInfo.Interface;
        nativeNetwork.isDHCPEnabled = System.Convert.ToByte(networkInfo.isDHCPEnabled);
        nativeNetwork.isCoreConfig = System.Convert.ToByte(networkInfo.isCoreConfig);
        return RFID_SetDHCPConfig(readerHandle, ref nativeNetwork);
    }
    internal static rfid.api.RFIDResults FactoryReset([System.Runtime.InteropServices.In] nint readerHandle) {
        // Takes only the reader handle and forwards the native result.
        return RFID_FactoryReset(readerHandle);
    }
    /// <summary>
    /// readDefault goes to the native call unchanged. On success a new SerialPortConfig replaces
    /// the caller's reference. On failure the caller's object is left as it was.
    /// </summary>
    internal static rfid.api.RFIDResults GetSerialPortConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref rfid.api.SerialPortConfig serialConfig, bool readDefault) {
        SerialPortConfigNative nativeSerial = default(SerialPortConfigNative);
        rfid.api.RFIDResults result = RFID_GetSerialConfig(readerHandle, ref nativeSerial, readDefault);
        if (result == rfid.api.RFIDResults.RFID_API_SUCCESS) {
            serialConfig = new rfid.api.SerialPortConfig();
            serialConfig.Baudrate = nativeSerial.baudrate;
            serialConfig.Databits = nativeSerial.databits;
            // isAutostart maps to true only when the native byte is exactly 1.
            serialConfig.IsAutostart = (nativeSerial.isAutostart == 1 ? 1 : 0) != 0;
            serialConfig.InventoryControl = nativeSerial.inventoryControl;
            serialConfig.Mode = nativeSerial.mode;
            serialConfig.Parity = nativeSerial.parity;
            serialConfig.Stopbits = nativeSerial.stopbits;
            serialConfig.TagMetaData = nativeSerial.tagMetaData;
            serialConfig.Flowcontrol = nativeSerial.flowcontrol;
        }
        return result;
    }
    internal static rfid.api.RFIDResults SetSerialPortConfig([System.Runtime.InteropServices.In] nint readerHandle, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref rfid.api.SerialPortConfig serialConfig) {
        // Copies each managed field into a zeroed native struct, turning IsAutostart into 1 or 0.
        // serialConfig is taken by ref but never reassigned.
        SerialPortConfigNative nativeSerial = default(SerialPortConfigNative);
        nativeSerial.baudrate = serialConfig.Baudrate;
        nativeSerial.databits = serialConfig.Databits;
        nativeSerial.isAutostart = System.Convert.ToByte(serialConfig.IsAutostart);
        nativeSerial.inventoryControl = serialConfig.InventoryControl;
        nativeSerial.mode = serialConfig.Mode;
        nativeSerial.parity = serialConfig.Parity;
        nativeSerial.stopbits = serialConfig.Stopbits;
        nativeSerial.tagMetaData = serialConfig.TagMetaData;
        nativeSerial.flowcontrol = serialConfig.Flowcontrol;
        return RFID_SetSerialConfig(readerHandle, ref nativeSerial);
    }
}
