/*
 * Builds the reader's capability description and runs single tag-read operations. InitializeReader
 * fills fields step by step: board type and power range, then firmware, serial and region data,
 * then the link profile table, then RF modes and the power table. PushCapabilities later copies
 * those fields into globalData.Capabilities, and BuildCapabilityTables turns the lists into the
 * arrays and tables it reports. Each step reads fields set by an earlier one, so the order of
 * calls matters. ReadWait and Read set up the password and read operations, the per-antenna access
 * settings, tag packets and triggers through ngeApi, and then start the read. ReadWait also polls
 * through WaitForTag and returns the matching tag's data or a mapped access status.
 */
using rfid.api;
using static rfid.api.TagAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zebra.NGE.API;
using NGEAPIAdapter = rfid.api.NGEAPIAdapter;
using TagData = rfid.api.TagData;
using ACCESS_OPERATION_STATUS = rfid.api.ACCESS_OPERATION_STATUS;
using InvalidUsageException = rfid.api.InvalidUsageException;

internal partial class ReaderController
{
    /// <summary>
    /// Maps a port configuration code to the antenna IDs the ports use and returns how many ports
    /// there are. Codes 1, 2 and 4 give consecutive IDs starting at 1. Code 3 gives two ports with
    /// IDs 1 and 4, so port index 1 maps to antenna 4. Any other code returns 0 and leaves
    /// AntennaIdMap as it was.
    /// </summary>
    private int BuildPortList(uint portConfig)
    {
        int portCount = 0;
        switch (portConfig)
        {
            case 1u:
                {
                    globalData.AntennaIdMap = new ushort[1];
                    globalData.AntennaIdMap[0] = 1;
                    portCount = 1;
                    break;
                }
            case 2u:
                {
                    globalData.AntennaIdMap = new ushort[2];
                    globalData.AntennaIdMap[0] = 1;
                    globalData.AntennaIdMap[1] = 2;
                    portCount = 2;
                    break;
                }
            case 3u:
                {
                    globalData.AntennaIdMap = new ushort[2];
                    globalData.AntennaIdMap[0] = 1;
                    globalData.AntennaIdMap[1] = 4;
                    portCount = 2;
                    break;
                }
            case 4u:
                {
                    globalData.AntennaIdMap = new ushort[4];
                    globalData.AntennaIdMap[0] = 1;
                    globalData.AntennaIdMap[1] = 2;
                    globalData.AntennaIdMap[2] = 3;
                    globalData.AntennaIdMap[3] = 4;
                    portCount = 4;
                    break;
                }
        }
        return portCount;
    }

    /// <summary>
    /// Returns the HARDWARE_ID_PIXIE constant converted to uint; it does not read a value from the
    /// device. DetectRadioBoard's switch therefore always takes the case that matches this
    /// constant.
    /// </summary>
    private uint GetHardwareId()
    {
        return Convert.ToUInt32(NGEAPIAdapter.HardwareId.HARDWARE_ID_PIXIE);
    }

    /// <summary>
    /// Sets hardwareId, modelName and radioBoardType, and for known IDs also the power range
    /// through SetPowerRange. The default branch leaves minPower, maxPower and the other power
    /// fields as they were.
    /// </summary>
    private void DetectRadioBoard()
    {
        hardwareId = GetHardwareId();
        switch (hardwareId)
        {
            // IDs 6 and 5 share the range 1000 to 3000 in steps of 10 with default 3000.
            // SetPowerRange gives stepCount 200 and defaultPowerIndex 200, so both the maximum and
            // the default stay 3000.
            case 6:
                modelName = "96004";
                radioBoardType = NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_4;
                SetPowerRange(1000, 3000, 10, 3000);
                break;
            case 5:
                modelName = "96008";
                radioBoardType = NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_8;
                SetPowerRange(1000, 3000, 10, 3000);
                break;
            // Only this ID queries the model name from the device and calls InitializeRadioBoard.
            // If the parameter query throws, a fixed model string is used instead and the failure
            // is not reported.
            case 13:
                try
                {
                    PixieModelInfo pixieModelInfo = new PixieModelInfo();
                    ngeApi.Commands.NGE_getParam(Parameters.BIN_PARAM_MODEL_NAME, pixieModelInfo);
                    modelName = pixieModelInfo.ModelName;
                }
                catch
                {
                    modelName = "RE40";
                }
                radioBoardType = NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_PIXIE;
                InitializeRadioBoard(radioBoardType);
                SetPowerRange(1000, 2700, 10, 2400);
                break;
            default:
                modelName = "Not Known";
                radioBoardType = NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_UNKNOWN;
                break;
        }
    }

    /// <summary>
    /// Fills powerTableValues with power levels from 1000 upward in steps of 10, stopping at the
    /// first value above ten times the active region's maximum RF power, with a cap of 256 entries.
    /// For a region maximum of 300 the limit is 3000, giving 201 entries: 1000, 1010, up to 3000.
    /// </summary>
    private void BuildTransmitPowerTable()
    {
        int i = 0;
        int power = 0;
        ushort count = 0;
        ushort powerMinIndex = (ushort)(GetMinPowerSupported() * 10);
        ushort powerMaxIndex = (ushort)(GetMaxRfPower() * 10);
        ushort step = 10;
        // This replaces the scaled value from GetMinPowerSupported, so the table always starts at
        // 1000.
        powerMinIndex = 1000;
        // If the scaled region maximum is below 1000, the first value already exceeds it. The
        // table then stays empty with powerTableLength 0, and BuildCapabilityTables keeps its
        // earlier transmitPowerLevelValues.
        for (i = 0; i <= 255; i++)
        {
            power = (short)(powerMinIndex + i * step);
            if (power > powerMaxIndex)
            {
                break;
            }
            // Values are appended to whatever powerTableValues already holds. This method runs
            // from both PopulateRegionSettings and BuildRadioModes, and BuildCapabilityTables
            // reads only the first powerTableLength entries.
            powerTableValues.Add(power);
            count = (ushort)(count + 1);
        }
        // BuildCapabilityTables copies exactly this many entries from powerTableValues.
        powerTableLength = count;
    }

    /// <summary>
    /// Always reports 0; BuildTransmitPowerTable scales this and then overrides it with a fixed
    /// 1000.
    /// </summary>
    private ushort GetMinPowerSupported()
    {
        return 0;
    }

    /// <summary>
    /// Takes the first regulatory configuration that IsActiveRegulatoryCode accepts and returns its
    /// maxRFPower; BuildTransmitPowerTable multiplies this by 10.
    /// </summary>
    private ushort GetMaxRfPower()
    {
        return RegionConfig.RegulatoryConfiguration.FirstOrDefault(IsActiveRegulatoryCode).maxRFPower;
    }

    /// <summary>
    /// The range is snapped to whole steps above the minimum. With 1000, 2700, 10, 2400: stepCount
    /// = 170, so the max stays 2700; defaultPowerIndex = 140, so the default stays 2400. A max of 2705
    /// would become 2700.
    /// </summary>
    private void SetPowerRange(short minimum, short maximum, short step, short defaultValue)
    {
        minPower = minimum;
        maxPower = maximum;
        powerStep = step;
        defaultPower = defaultValue;
        defaultPowerIndex = 0;
        if (defaultPower == 0 && defaultPower > maxPower)
        {
            defaultPower = maxPower;
        }
        // A step of zero or less skips snapping, and defaultPowerIndex stays 0.
        if (powerStep > 0)
        {
            short stepCount = Convert.ToInt16((maxPower - minPower) / powerStep);
            maxPower = Convert.ToInt16((int)minPower + (int)stepCount * (int)powerStep);
            // defaultPowerIndex counts whole steps from the minimum. A default below the minimum
            // gives a negative index: 900 with minimum 1000 and step 10 gives -10, and the default
            // stays 900.
            defaultPowerIndex = Convert.ToInt16((defaultPower - minPower) / powerStep);
            defaultPower = Convert.ToInt16((int)minPower + (int)defaultPowerIndex * (int)powerStep);
        }
    }

    /// <summary>
    /// Chooses the link profile table, its default profile index and regulatoryRegionDomain from a
    /// region index. Indexes 2, 6, 24, 25, 28, 31 and also 4 select the ETSI 302 208 table with
    /// default 21, and 12 and 18 select a Japan table. Every other index selects the FCC Part 15
    /// table with default 23 and a domain value of 1. InitializeReader passes activeRegionIndex,
    /// which PopulateRegionSettings has just set to 0, so that call takes the FCC branch.
    /// </summary>
    private void SelectLinkProfiles(ushort regionIndex)
    {
        if (regionIndex != 2 && regionIndex != 6 && regionIndex != 24 && regionIndex != 25 && regionIndex != 28 && regionIndex != 31)
        {
            if (regionIndex != 4)
            {
                if (regionIndex == 12 || regionIndex == 18)
                {
                    regulatoryRegionDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD);
                    // boardType is built from the constant 6, so the first test holds and the 9600
                    // Japan table with default index 11 is chosen.
                    ushort boardType = Convert.ToUInt16(6u);
                    if (6 == boardType || 5 == boardType)
                    {
                        linkProfiles = LinkProfileTables.ngeLinkProfileData_Japan_9600;
                        linkProfileCount = LinkProfileTables.ngeLinkProfileData_Japan_9600.Length;
                        defaultLinkProfileIndex = 11;
                    }
                    else
                    {
                        linkProfiles = LinkProfileTables.ngeLinkProfileData_Japan_7500;
                        linkProfileCount = LinkProfileTables.ngeLinkProfileData_Japan_7500.Length;
                        defaultLinkProfileIndex = 5;
                    }
                }
                else
                {
                    regulatoryRegionDomain = 1;
                    linkProfiles = LinkProfileTables.ngeLinkProfileData_FCC_Part_15;
                    linkProfileCount = LinkProfileTables.ngeLinkProfileData_FCC_Part_15.Length;
                    defaultLinkProfileIndex = 23;
                }
                return;
            }
            regulatoryRegionDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_US_FCC_Part_15_STD);
            linkProfiles = LinkProfileTables.ngeLinkProfileData_ETSI_302_208;
            linkProfileCount = LinkProfileTables.ngeLinkProfileData_ETSI_302_208.Length;
            defaultLinkProfileIndex = 21;
            return;
        }
        regulatoryRegionDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD);
        linkProfiles = LinkProfileTables.ngeLinkProfileData_ETSI_302_208;
        linkProfileCount = LinkProfileTables.ngeLinkProfileData_ETSI_302_208.Length;
        defaultLinkProfileIndex = 21;
    }

    /// <summary>
    /// This turns the selected link profile table into UhfC1G2RfModeEntry items and sets the capability
    /// flags that PushCapabilities reports. numRfModesSupported ends up equal to
    /// rfModeEntries.Count, and BuildCapabilityTables relies on that.
    /// </summary>
    private void BuildRadioModes()
    {
        try
        {
            // The counter and the list are reset first, so a second call rebuilds the modes
            // instead of adding to the earlier ones.
            numRfModesSupported = 0u;
            rfModeEntries = new List<UhfC1G2RfModeEntry>();
            uint index = 0u;
            uint profileIndex = 0u;
            // These capability flags are fixed here, whatever the board or region;
            // PushCapabilities copies them into globalData.Capabilities.
            isUtcClockSupported = true;
            isBlockEraseSupported = true;
            isBlockWriteSupported = true;
            isStateAwareSingulationSupported = true;
            isRecommissionSupported = false;
            isBlockPermalockSupported = true;
            isWriteUmiSupported = false;
            isRadioPowerControlSupported = false;
            isRadioTransmitDelaySupported = false;
            isTagEventReportingSupported = false;
            isRssiFilterSupported = true;
            isNxpCommandSupported = true;
            isTagLocationingSupported = false;
            isFujitsuCommandSupported = false;
            isImpinjCommandSupported = true;
            isSledBatteryStatusSupported = false;
            isPeriodicTagReportsSupported = true;
            isTagPhaseReportingSupported = true;
            isZoneSupported = false;
            isAntennaRfConfigSupported = true;
            isTagMovingStationarySupported = false;
            UhfC1G2RfModeEntry preferredSettings = null;
            // index and profileIndex advance together, so both point at the same table row. Only
            // rows whose radioLPStartId is 202, 808 or 908 become RF modes.
            for (index = 0u; index < linkProfileCount; index += 1)
            {
                if (linkProfiles[(int)profileIndex].radioLPStartId == 202 || linkProfiles[(int)profileIndex].radioLPStartId == 808 || linkProfiles[(int)profileIndex].radioLPStartId == 908)
                {
                    UhfC1G2RfModeEntry linkSettings = new UhfC1G2RfModeEntry();
                    if (index == 0)
                    {
                        linkSettings.modeId = 1u;
                    }
                    else
                    {
                        // modeId is the row position plus one, so it follows the table row and not
                        // the count of modes kept. For index 0 the branch above gives the same
                        // value 1. For example, keeping rows 0 and 3 gives modeIds 1 and 4.
                        linkSettings.modeId = (uint)((ulong)index + 1uL);
                    }
                    linkSettings.drValue = Convert.ToByte(linkProfiles[(int)profileIndex].DRValue);
                    linkSettings.bdr = linkProfiles[(int)profileIndex].BDRValue;
                    linkSettings.mValue = Convert.ToByte(linkProfiles[(int)profileIndex].MValue);
                    linkSettings.forwardLinkModulation = Convert.ToByte(linkProfiles[(int)profileIndex].forwardLinkModulation);
                    linkSettings.pie = linkProfiles[(int)profileIndex].PIEValue;
                    linkSettings.minTari = linkProfiles[(int)profileIndex].minTari;
                    linkSettings.maxTari = linkProfiles[(int)profileIndex].maxTari;
                    linkSettings.stepTari = linkProfiles[(int)profileIndex].stepTari;
                    linkSettings.spectralMaskIndicator = Convert.ToByte(linkProfiles[(int)profileIndex].spectralMaskIndicator);
                    linkSettings.epcHagConformance = 1;
                    rfModeEntries.Add(linkSettings);
                    // If several kept rows have start ID 808, the last of them becomes
                    // preferredSettings.
                    if (linkProfiles[(int)profileIndex].radioLPStartId == 808)
                    {
                        preferredSettings = linkSettings;
                    }
                    numRfModesSupported += 1u;
                }
                profileIndex += 1u;
            }
            // The preferred mode is inserted again at position 0, so it appears twice. Keeping
            // rows 0 and 3, with row 3 at start ID 808, gives entries with modeIds 4, 1, 4 and
            // numRfModesSupported 3, so the count still equals the list length.
            if (rfModeEntries.Count > 0 && preferredSettings != null)
            {
                rfModeEntries.Insert(0, preferredSettings);
                numRfModesSupported += 1u;
            }
        }
        catch (Exception)
        {
        }
        // An exception while building modes is swallowed and leaves the entries added so far. The
        // power table is rebuilt in either case.
        BuildTransmitPowerTable();
    }

    public void adjustLinkProfileTari(RadioLinkProfile pLinkProfile)
    {
    }

    /// <summary>
    /// Reads the firmware revision and serial number from the device, fills the duty cycle list and
    /// finishes with PopulateRegionSettings. Only when both firmware queries fail does it throw, as
    /// OperationFailureException with RFID_API_PARAM_ERROR. A failed serial query only leaves the
    /// identifier empty.
    /// </summary>
    private void LoadReaderInfo()
    {
        try
        {
            PixieModelInfo pixieModelInfo = new PixieModelInfo();
            ngeApi.Commands.NGE_getParam(Parameters.BIN_PARAM_PRODUCT_REV_STR, pixieModelInfo);
            firmwareRevision = pixieModelInfo.RevStr;
        }
        catch
        {
            try
            {
                ReleaseVersion releaseVersion = new ReleaseVersion();
                ngeApi.Params.ReleaseVersion.Get(releaseVersion);
                // The fallback revision joins major, minor, build and flag with dots.
                firmwareRevision = releaseVersion.major + "." + releaseVersion.minor + "." + releaseVersion.build + "." + releaseVersion.flag;
            }
            catch
            {
                throw new rfid.api.OperationFailureException("Failed to get Release Version", rfid.api.RFIDResults.RFID_API_PARAM_ERROR, false);
            }
        }
        readerId = new ReaderId();
        readerId.identificationType = NGEAPIAdapter.EIdentificationTypeT.IdType_EPC;
        try
        {
            PixieModelInfo pixieModelInfo2 = new PixieModelInfo();
            ngeApi.Commands.NGE_getParam(Parameters.BIN_PARAM_DCS_SERIAL_NUMBER, pixieModelInfo2);
            readerId.identificationValue = pixieModelInfo2.SerialNumber;
        }
        catch
        {
            readerId.identificationValue = "";
        }
        isRadioPowerControlSupported = false;
        isRadioTransmitDelaySupported = false;
        dutyCycleInfo.dutyCycleValues = new List<ushort>();
        // Duty cycle values run from 20 to 100 in steps of 5, which is 17 values;
        // BuildCapabilityTables copies this list into the capabilities.
        for (int j = 20; j <= 100; j += 5)
        {
            dutyCycleInfo.dutyCycleValues.Add((ushort)j);
        }
        PopulateRegionSettings();
    }

    /// <summary>
    /// Derives the country code, communication standard, channel count, hopping state, active
    /// frequencies and default power from the active region. It then rebuilds the power table and
    /// fills either the hop table or the fixed frequency list. Both lookups take the first entry
    /// their predicate accepts.
    /// </summary>
    private void PopulateRegionSettings()
    {
        RFID_GetActiveRegionInfo();
        // activeRegionIndex is reset to 0 after the region info call, and InitializeReader later
        // passes this value to SelectLinkProfiles.
        activeRegionIndex = 0;
        REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault(MatchesActiveRegulatoryCode);
        countryCode = (ushort)RegionConfig.RegionConfiguration.FirstOrDefault(MatchesActiveCommunicationStandard).countryCode;
        // Any domain other than FCC Part 15, ETSI 302 208 or Japan maps to UNSPECIFIED.
        switch (regulatoryConfig.regulatoryDomain)
        {
            case REG_REGION_DOMAIN.REG_REGION_US_FCC_Part_15_STD:
                communicationStandard = COMMUNICATION_STANDARD.US_FCC_PART_15;
                break;
            case REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD:
                communicationStandard = COMMUNICATION_STANDARD.ETSI_302_208;
                break;
            case REG_REGION_DOMAIN.REG_REGION_JAPAN:
                communicationStandard = COMMUNICATION_STANDARD.JAPAN_ARIB_STD_T89;
                break;
            default:
                communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;
                break;
        }
        numberOfChannels = (uint)regulatoryConfig.noOfChannels;
        isHoppingEnabled = globalData.ActiveRegionInfo.IsHoppingOn;
        // A region whose channels are not configurable uses its whole channel list. Otherwise only
        // the channels named in ActiveChannelIndexList are used, in that list's order.
        if (!regulatoryConfig.hop_channel_Configurable)
        {
            activeFrequencies = new List<uint>();
            for (int i = 0; i < regulatoryConfig.channelFreqList.Length; i++)
            {
                activeFrequencies.Add(regulatoryConfig.channelFreqList[i]);
            }
        }
        else
        {
            activeFrequencies = new List<uint>();
            // The entries in ActiveChannelIndexList are 1-based channel numbers, so item - 1
            // indexes channelFreqList.
            // A value of 0 or one past the list length throws.
            foreach (int item in globalData.ActiveRegionInfo.ActiveChannelIndexList)
            {
                activeFrequencies.Add(regulatoryConfig.channelFreqList[item - 1]);
            }
        }
        // The region's default power replaces the value that SetPowerRange left in defaultPower,
        // and defaultPowerLevel gets the same number.
        defaultPower = (short)regulatoryConfig.defaultRFPower;
        defaultPowerLevel = (ushort)defaultPower;
        BuildTransmitPowerTable();
        // When hopping is on, only frequencyHopInfo is filled and frequencyTable is left as it was;
        // when it is off, only frequencyTable is filled. BuildCapabilityTables reports whichever
        // of the two is set.
        if (isHoppingEnabled)
        {
            frequencyHopInfo.numTables = 1;
            frequencyHopInfo.pFreqTables = new List<FreqHopTable>();
            for (int j = 0; j < frequencyHopInfo.numTables; j++)
            {
                FreqHopTable hopTable = new FreqHopTable();
                hopTable.hopTableID = 1;
                // numFreq is the region's noOfChannels and not the count of active frequencies, so
                // the two can differ when only some channels are active.
                hopTable.numFreq = (ushort)numberOfChannels;
                hopTable.FreqList = new List<uint>();
                // FreqList ends up as the same list object as activeFrequencies, so the hop table
                // and the field share it.
                hopTable.FreqList = activeFrequencies;
                frequencyHopInfo.pFreqTables.Add(hopTable);
            }
        }
        else
        {
            frequencyTable = new FixedFrequencyList();
            // numFreq is 1 even when pFreqList holds several active frequencies.
            // BuildCapabilityTables only tests numFreq > 0 and then copies the whole list.
            frequencyTable.numFreq = 1;
            frequencyTable.pFreqList = new List<uint>();
            frequencyTable.pFreqList = activeFrequencies;
        }
    }

    /// <summary>
    /// Returns RFID_READER_FUNCTION_UNSUPPORTED whichever way the capability flag is set, and
    /// powerState is not read.
    /// </summary>
    public RFIDResults RFID_GetRadioPowerState(bool powerState)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (globalData.Capabilities.isRadioPowerControlSupported)
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        else
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        return result;
    }

    /// <summary>
    /// Both branches return RFID_READER_FUNCTION_UNSUPPORTED, and nothing is sent to the reader.
    /// </summary>
    public RFIDResults SetRadioPowerState(bool powerState)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (globalData.Capabilities.isRadioPowerControlSupported)
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        else
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        return result;
    }

    /// <summary>
    /// DetectRadioBoard sets the board type and power range. LoadReaderInfo reads device info and
    /// the region, which sets activeRegionIndex. SelectLinkProfiles uses that index to set
    /// linkProfiles and linkProfileCount, which BuildRadioModes then reads. PushCapabilities is
    /// called separately to publish the results.
    /// </summary>
    private void InitializeReader()
    {
        DetectRadioBoard();
        LoadReaderInfo();
        SelectLinkProfiles(activeRegionIndex);
        BuildRadioModes();
    }

    /// <summary>
    /// Copies the fields filled during InitializeReader into globalData.Capabilities, creating it
    /// when null. BuildCapabilityTables then converts the lists and tables. This method always
    /// returns success, and BuildCapabilityTables never returns anything else either.
    /// </summary>
    private RFIDResults PushCapabilities()
    {
        if (globalData.Capabilities == null)
        {
            globalData.Capabilities = new ReaderCapabilities();
        }
        globalData.Capabilities.firmwareVersion = firmwareRevision;
        globalData.Capabilities.modelName = modelName;
        globalData.Capabilities.numAntennaSupported = maxNumberOfAntennas;
        globalData.Capabilities.numGpiPorts = maxNumberOfGpi;
        globalData.Capabilities.numGpoPorts = maxNumberOfGpo;
        globalData.Capabilities.isUtcClockSupported = isUtcClockSupported;
        globalData.Capabilities.isBlockEraseSupported = isBlockEraseSupported;
        globalData.Capabilities.isBlockWriteSupported = isBlockWriteSupported;
        globalData.Capabilities.isTagInventoryStateAwareSingulationSupported = isStateAwareSingulationSupported;
        globalData.Capabilities.isRssiFilterSupported = isRssiFilterSupported;
        globalData.Capabilities.isTagEventReportingSupported = isTagEventReportingSupported;
        globalData.Capabilities.isBlockPermalockSupported = isBlockPermalockSupported;
        globalData.Capabilities.isRecommissionSupported = isRecommissionSupported;
        globalData.Capabilities.isWriteUmiSupported = isWriteUmiSupported;
        globalData.Capabilities.isRadioPowerControlSupported = isRadioPowerControlSupported;
        globalData.Capabilities.isRadioTransmitDelaySupported = isRadioTransmitDelaySupported;
        globalData.Capabilities.isNxpCommandSupported = isNxpCommandSupported;
        globalData.Capabilities.isFujitsuCommandSupported = isFujitsuCommandSupported;
        globalData.Capabilities.isTagLocationingSupported = isTagLocationingSupported;
        globalData.Capabilities.isImpinjCommandSupported = isImpinjCommandSupported;
        globalData.Capabilities.isSledBatteryStatusSupported = isSledBatteryStatusSupported;
        globalData.Capabilities.isPeriodicTagReportsSupported = isPeriodicTagReportsSupported;
        globalData.Capabilities.isTagPhaseReportingSupported = isTagPhaseReportingSupported;
        globalData.Capabilities.isZoneSupported = isZoneSupported;
        globalData.Capabilities.isAntennaRfConfigSupported = isAntennaRfConfigSupported;
        globalData.Capabilities.isTagMovingStationarySupported = isTagMovingStationarySupported;
        // The identification type is cast by its numeric value from the adapter enum to
        // READER_ID_TYPE.
        globalData.Capabilities.ReaderID.identifierType = (READER_ID_TYPE)readerId.identificationType;
        globalData.Capabilities.ReaderID.identifier = readerId.identificationValue;
        globalData.Capabilities.maxNumOperationsInAccessSequence = maxNumOperationsInAccessSequence;
        globalData.Capabilities.maxNumPreFilters = maxNumPreFilters;
        globalData.Capabilities.countryCode = countryCode;
        globalData.Capabilities.isHoppingEnabled = isHoppingEnabled;
        globalData.Capabilities.communicationStandard = communicationStandard;
        BuildCapabilityTables();
        return RFIDResults.RFID_API_SUCCESS;
    }

    /// <summary>
    /// Converts powerTableValues, rfModeEntries, the frequency lists and the duty cycle list into
    /// the arrays and tables of globalData.Capabilities, which must already exist. The mode table
    /// and hop table lists are cleared first, so repeat calls replace them. The power and fixed
    /// frequency arrays are replaced only when there is data, and the duty cycle array only when it
    /// is null or empty.
    /// </summary>
    private RFIDResults BuildCapabilityTables()
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        uint profileCount = 0u;
        // tableCount is fixed at 1, so exactly one mode table, with protocolId 1, is built.
        uint tableCount = 1u;
        if (powerTableLength > 0)
        {
            // Only the first powerTableLength values are copied; for a region maximum of 300 that
            // is 201 entries from 1000 to 3000.
            globalData.Capabilities.transmitPowerLevelValues = new int[powerTableLength];
            int i = 0;
            for (i = 0; i < powerTableLength; i++)
            {
                globalData.Capabilities.transmitPowerLevelValues[i] = powerTableValues[i];
            }
        }
        globalData.Capabilities.RFModes.modeTables.Clear();
        if (tableCount > 0)
        {
            for (int j = 0; j < tableCount; j++)
            {
                // profileCount comes from numRfModesSupported, which equals rfModeEntries.Count
                // after BuildRadioModes.
                profileCount = numRfModesSupported;
                RFModeTable modeTable = new RFModeTable();
                if (profileCount == 0)
                {
                    // With no RF modes the table keeps null entries and is still added. The loop
                    // below does not run, so nothing is added to it.
                    modeTable.entries = null;
                }
                modeTable.protocolId = 1;
                for (int k = 0; k < profileCount; k++)
                {
                    RFModeTableEntry modeEntry = new RFModeTableEntry();
                    modeEntry.modeIdentifier = rfModeEntries[k].modeId;
                    // The mValue, drValue and forwardLinkModulation fields hold the table's M, DR
                    // and forward link modulation values as copied in BuildRadioModes. Any value
                    // outside the listed cases leaves the entry at its default.
                    switch (rfModeEntries[k].mValue)
                    {
                        case 0:
                            modeEntry.modulation = MODULATION.MV_FM0;
                            break;
                        case 1:
                            modeEntry.modulation = MODULATION.MV_2;
                            break;
                        case 2:
                            modeEntry.modulation = MODULATION.MV_4;
                            break;
                        case 3:
                            modeEntry.modulation = MODULATION.MV_8;
                            break;
                    }
                    switch (rfModeEntries[k].drValue)
                    {
                        case 0:
                            modeEntry.divideRatio = DIVIDE_RATIO.DR_8;
                            break;
                        case 1:
                            modeEntry.divideRatio = DIVIDE_RATIO.DR_64_3;
                            break;
                    }
                    switch (rfModeEntries[k].forwardLinkModulation)
                    {
                        case 0:
                            modeEntry.forwardLinkModulation = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_PR_ASK;
                            break;
                        case 1:
                            modeEntry.forwardLinkModulation = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_SSB_ASK;
                            break;
                        case 2:
                            modeEntry.forwardLinkModulation = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_DSB_ASK;
                            break;
                    }
                    modeEntry.pieValue = rfModeEntries[k].pie;
                    modeEntry.minTariValue = rfModeEntries[k].minTari;
                    modeEntry.maxTariValue = rfModeEntries[k].maxTari;
                    modeEntry.stepTariValue = rfModeEntries[k].stepTari;
                    modeEntry.bdrValue = rfModeEntries[k].bdr;
                    // BuildRadioModes sets epcHagConformance to 1 for every entry, so this gives
                    // true.
                    modeEntry.epcHagtcConformance = Convert.ToBoolean(rfModeEntries[k].epcHagConformance);
                    modeEntry.spectralMaskIndicator = (SPECTRAL_MASK_INDICATOR)rfModeEntries[k].spectralMaskIndicator;
                    modeTable.entries.Add(modeEntry);
                }
                globalData.Capabilities.RFModes.modeTables.Add(modeTable);
            }
        }
        if (frequencyTable != null && frequencyTable.numFreq > 0)
        {
            globalData.Capabilities.fixedFreqValues = new int[frequencyTable.numFreq];
            // This replaces the array allocated on the line above, so the length is the number of
            // frequencies in the list and not numFreq. Each uint frequency is cast to int.
            globalData.Capabilities.fixedFreqValues = frequencyTable.pFreqList.ConvertAll((uint x) => (int)x).ToArray();
        }
        // Receive sensitivity is reported as a single value of 0.
        globalData.Capabilities.receiveSensitivityValues = new int[1];
        globalData.Capabilities.receiveSensitivityValues[0] = 0;
        globalData.Capabilities.FrequencyHopInfo.hopTables.Clear();
        if (frequencyHopInfo != null && frequencyHopInfo.numTables > 0)
        {
            uint numTables = frequencyHopInfo.numTables;
            globalData.Capabilities.isHoppingEnabled = isHoppingEnabled;
            // Hop tables are copied only while hopping is on and the capability's
            // FrequencyHopInfo.Length reads 0 after the Clear above; otherwise hopTables stays
            // empty.
            if (isHoppingEnabled && globalData.Capabilities.FrequencyHopInfo.Length == 0 && numTables > 0)
            {
                for (int l = 0; l < numTables; l++)
                {
                    FrequencyHopTable frequencyHopTable = new FrequencyHopTable();
                    frequencyHopTable.hopTableId = frequencyHopInfo.pFreqTables[l].hopTableID;
                    // A table with numFreq 0 is still added, but its hopFrequencies is not set.
                    if (frequencyHopInfo.pFreqTables[l].numFreq > 0)
                    {
                        frequencyHopTable.hopFrequencies = frequencyHopInfo.pFreqTables[l].FreqList.ConvertAll((uint x) => (int)x).ToArray();
                    }
                    globalData.Capabilities.FrequencyHopInfo.hopTables.Add(frequencyHopTable);
                }
            }
        }
        // Duty cycles are written only when the capability has none, so later calls keep the array
        // from the first call.
        if (globalData.Capabilities.dutyCycleValues == null || globalData.Capabilities.dutyCycleValues.Length == 0)
        {
            ushort numberOfDutyCycleValues = dutyCycleInfo.numValues;
            globalData.Capabilities.dutyCycleValues = new ushort[numberOfDutyCycleValues];
            // The array is replaced by dutyCycleValues, so its length is the list count and not numValues.
            globalData.Capabilities.dutyCycleValues = dutyCycleInfo.dutyCycleValues.ToArray();
        }
        return result;
    }

    /// <summary>
    /// Starts a read of one memory bank on the tag with ID tagID and waits for the result. It
    /// refuses while an inventory runs and checks the arguments. It then builds access criteria
    /// from the tag ID, sets up an optional password operation and the read operation, configures
    /// each antenna, enables tag packets, sets a stop trigger and starts. It returns success with
    /// tagData filled only when that tag reports ACCESS_SUCCESS.
    /// </summary>
    public RFIDResults ReadWait(string tagID, ReadAccessParams readAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        logger.Error("ReadWait: Started", null, null);
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start ReadWait Operation. Inventory is in progress.", null, null);
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        // A null or empty tagID passes this check. A non-empty one must have an even number of
        // characters, or InvalidUsageException is thrown.
        if (!string.IsNullOrEmpty(tagID) && tagID.Length % 2 != 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        if (readAccessParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ReadAccessParams = new ReadAccessParams();
        // The new object from the line above is replaced at once, so the global slot refers to the
        // caller's readAccessParams object.
        globalData.accessOperationParams.m_ReadAccessParams = readAccessParams;
        bool hasPassword = false;
        uint accessCriteriaIndex = 1u;
        uint selectOpsBitMask = 0u;
        ushort inventoryParamIndex = 0;
        int operationIndex = 0;
        BitArray operationMask = new BitArray(64);
        accessCriteriaIndex = SetTagIdCriteria(tagID);
        // A nonzero password puts a password operation at bit 0 of operationMask and moves the
        // read operation to bit 1. With a password bits 0 and 1 are set; without one only bit 0 is
        // set.
        if (readAccessParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(readAccessParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                return result;
            }
            operationMask[operationIndex] = true;
            operationIndex++;
            hasPassword = true;
        }
        result = ConfigureReadAccess(readAccessParams, hasPassword, accessCriteriaIndex, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"), null, null);
            return result;
        }
        operationMask[operationIndex] = true;
        operationIndex++;
        if (antennaInfo != null)
        {
            ushort[] antennaID = antennaInfo.AntennaID;
            // Each listed antenna gets its inventory target, a select operation for tagID and the
            // operation mask. When antennaInfo is null, every antenna from 1 to
            // NumAntennaSupported is configured the same way.
            foreach (ushort antennaId in antennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                selectOpsBitMask = ConfigureSelectOperation(tagID);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(operationMask));
            }
        }
        else
        {
            for (ushort antenna = 1; antenna <= globalData.Capabilities.NumAntennaSupported; antenna++)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antenna);
                selectOpsBitMask = ConfigureSelectOperation(tagID);
                SetAccessAntennaOlio(antenna, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(operationMask));
            }
        }
        ConfigureTagPackets();
        // The caller's triggerInfo is replaced by a new one, so its settings are not used, and the
        // null check below always passes.
        triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        // The stop trigger ends the operation after one tag observation or when the timeout of 500
        // passes.
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;
        if (triggerInfo != null && triggerInfo.StopTrigger != null)
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // The access flags are set before the start trigger, and a failed start clears
        // IsAccessOperation again. WaitForTag keeps waiting while this flag is set.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 1;
        ngeApi.SelectedMemoryBankAccessOperation = (int)readAccessParams.MemoryBank;
        ngeApi.MemoryBankOffSet = readAccessParams.ByteOffset;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        TagData foundTag = null;
        // WaitForTag is called after the start step, and its result becomes the method's return
        // value.
        result = WaitForTag(tagID, ref foundTag);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            // WaitForTag reports success only for a tag whose ID equals tagID, so this test turns
            // on the status. ACCESS_SUCCESS fills tagData, and any other status is mapped by
            // MapAccessStatus.
            if (foundTag != null && tagID == foundTag.TagID && foundTag.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS)
            {
                // tagData now refers to the same object as foundTag. The assignments below copy
                // its properties into its own fields, and memoryBank is taken from
                // readAccessParams.
                tagData = foundTag;
                tagData.tagId = foundTag.TagID;
                tagData.antennaId = foundTag.AntennaID;
                tagData.crc = foundTag.CRC;
                tagData.channelIndex = foundTag.ChannelIndex;
                tagData.memoryBank = readAccessParams.MemoryBank;
                tagData.opCode = foundTag.OpCode;
                tagData.opStatus = foundTag.opStatus;
                tagData.memoryBankData = foundTag.MemoryBankData;
            }
            else
            {
                result = MapAccessStatus(foundTag.opStatus);
            }
        }
        return result;
    }

    /// <summary>
    /// Maps each listed access status to the RFIDResults value of the same name. Any other status,
    /// including ACCESS_SUCCESS, becomes RFID_ACCESS_TAG_NON_SPECIFIC_ERROR.
    /// </summary>
    private RFIDResults MapAccessStatus(ACCESS_OPERATION_STATUS status)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        switch (status)
        {
            case ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR:
                result = RFIDResults.RFID_ACCESS_TAG_NON_SPECIFIC_ERROR;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR:
                result = RFIDResults.RFID_ACCESS_READER_NON_SPECIFIC_ERROR;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG:
                result = RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER:
                result = RFIDResults.RFID_ACCESS_INSUFFIFICENT_POWER;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR:
                result = RFIDResults.RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR:
                result = RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR;
                break;
            case ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR:
                result = RFIDResults.RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR;
                break;
            case ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR:
                result = RFIDResults.RFID_TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR;
                break;
            default:
                result = RFIDResults.RFID_ACCESS_TAG_NON_SPECIFIC_ERROR;
                break;
        }
        return result;
    }

    /// <summary>
    /// Copies the success and failure counters held by ngeApi into the ref arguments and always
    /// returns success.
    /// </summary>
    public RFIDResults RFID_GetLastAccessResult(ref uint pSuccessCount, ref uint pFailureCount)
    {
        pSuccessCount = (uint)ngeApi.SuccessCount;
        pFailureCount = (uint)ngeApi.FailureCount;
        return RFIDResults.RFID_API_SUCCESS;
    }

    /// <summary>
    /// Sets up and starts a read much as ReadWait does, but selects tags through accessFilter and
    /// stops after one attempt. It returns once the start trigger is set, without waiting for a
    /// tag, and it does not write tagData.
    /// </summary>
    public RFIDResults Read(ReadAccessParams readAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if (readAccessParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ReadAccessParams = new ReadAccessParams();
        globalData.accessOperationParams.m_ReadAccessParams = readAccessParams;
        bool hasPassword = false;
        uint accessCriteriaIndex = 1u;
        uint selectOpsBitMask = 0u;
        ushort inventoryParamIndex = 1;
        int operationIndex = 0;
        BitArray operationMask = new BitArray(64);
        // Here the access criteria index comes from the filter instead of from a tag ID.
        accessCriteriaIndex = ConfigureAccessFilter(accessFilter);
        if (readAccessParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(readAccessParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                return result;
            }
            operationMask[operationIndex] = true;
            operationIndex++;
            hasPassword = true;
        }
        result = ConfigureReadAccess(readAccessParams, hasPassword, accessCriteriaIndex, 0);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"), null, null);
            return result;
        }
        operationMask[operationIndex] = true;
        operationIndex++;
        if (antennaInfo != null)
        {
            ushort[] antennaID = antennaInfo.AntennaID;
            foreach (ushort antennaId in antennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                // No select operation is configured in this method, so every antenna gets a
                // selectOpsBitMask of 0.
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(operationMask));
            }
        }
        else
        {
            for (ushort antenna = 1; antenna <= globalData.Capabilities.NumAntennaSupported; antenna++)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antenna);
                SetAccessAntennaOlio(antenna, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(operationMask));
            }
        }
        ConfigureTagPackets();
        triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        // The stop condition is a single attempt; no timeout value is set here.
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;
        if (triggerInfo != null && triggerInfo.StopTrigger != null)
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 1;
        ngeApi.SelectedMemoryBankAccessOperation = (int)readAccessParams.MemoryBank;
        ngeApi.MemoryBankOffSet = readAccessParams.ByteOffset;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            // After a failed start the access flag is cleared and the failure result is returned.
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }

    /// <summary>
    /// Writes one select operation at filterIndex and turns exceptions into a result instead of
    /// throwing. An NGE operation failure is mapped through MapConnectionStatus, any other
    /// exception gives RFID_API_PARAM_ERROR, and both are logged.
    /// </summary>
    private RFIDResults SetSelectFilter(uint filterIndex, SelectOPs selectOps)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            ngeApi.Params.SelectOPs.Set(filterIndex, selectOps);
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to set Filter index " + filterIndex + ". Error: " + ex.Result.ToString("f"), null, null);
        }
        catch (Exception ex2)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to set Filter index " + filterIndex + ". Error: " + ex2.Message, null, null);
        }
        return result;
    }

    /// <summary>
    /// Enables a fixed set of packet types and writes a fixed custom tag info value. A failure
    /// partway leaves the earlier packet types enabled. An NGE operation failure is mapped and
    /// returned. Any other exception enables one more packet type and is logged, and the method
    /// still returns success.
    /// </summary>
    private RFIDResults ConfigureTagPackets()
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            ngeApi.Params.PacketTypeEnable.Set(1, 780);
            ngeApi.Params.PacketTypeEnable.Set(1, 776);
            ngeApi.Params.PacketTypeEnable.Set(1, 902);
            ngeApi.Params.PacketTypeEnable.Set(1, 901);
            ngeApi.Params.PacketTypeEnable.Set(1, 903);
            ngeApi.Params.PacketTypeEnable.Set(1, 657);
            ngeApi.Params.PacketTypeEnable.Set(1, 5);
            uint val = 42609u;
            ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_TAG_INFO_CUSTOM, val);
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to set custom tag filed: " + ex.Result.ToString("f"), null, null);
        }
        catch (Exception ex2)
        {
            ngeApi.Params.PacketTypeEnable.Set(1, 8);
            logger.Error("Faild to set custom tag filed: " + ex2.Message, null, null);
        }
        return result;
    }

    /// <summary>
    /// Polls for up to 10 seconds for a first tag whose ID equals tagId. It then spins until the
    /// access flag clears or the same deadline passes, and sleeps 200 ms before returning. A tag
    /// with a different ID is skipped and polling goes on.
    /// </summary>
    private RFIDResults WaitForTag(string tagId, ref TagData tagData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        TagData[] tags = null;
        int timeoutMs = 10000;
        DateTime startTime = DateTime.Now;
        bool found = false;
        // The loop calls RFID_GetReadTags back to back with no delay. It stops at a match or at
        // the 10000 ms deadline, measured with DateTime.Now from startTime.
        while (!found)
        {
            // Each pass compares only tags[0] with tagId. With a null or empty tagId, only a tag
            // whose TagID is exactly that value matches.
            tags = RFID_GetReadTags(1, false);
            if (tags != null && tags.Any() && tags[0].TagID == tagId)
            {
                tagData = tags[0];
                found = true;
                break;
            }
            if (DateTime.Now >= startTime.AddMilliseconds(timeoutMs))
            {
                break;
            }
        }
        // This wait uses the same deadline, so time spent finding the tag shortens how long it
        // waits for the access flag.
        while (ngeApi.IsAccessOperation && DateTime.Now < startTime.AddMilliseconds(timeoutMs))
        {
        }
        // A tag that was never found gives RFID_ACCESS_TAG_NOT_FOUND. A found tag gives success
        // whether or not the access flag cleared before the deadline.
        result = ((!found) ? RFIDResults.RFID_ACCESS_TAG_NOT_FOUND : RFIDResults.RFID_API_SUCCESS);
        Thread.Sleep(200);
        return result;
    }
}
