/*
 * Builds the capability description for an NGE-based radio and implements read access operations
 * on top of the NGE API. InitAllCapabilities drives setup: it reads firmware version, serial
 * number and active region from the device, writes the regulatory domain back, then derives
 * feature flags and an RF mode table from link profile data held in adapter fields.
 * PopulateReaderCapabilities and PopulateReaderCapabilityTables later copy those fields into
 * rfidGlobalData.ReaderCapabilities, so they only reflect the device after initialization has run.
 * ReadWait and Read configure the password and read steps, per-antenna access events, packet types
 * and a stop trigger, then start the radio; ReadWait also polls for the matching tag result and
 * can block for about ten seconds. The nGEApi flags IsInventoryOperation and IsAccessOperation are
 * shared state that gate and track these operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using SYSTEM = System;
using log4net;
using log4net.Config;
using PORTALIB = Zebra.NGE.API;
using TestTool.ExtendedCommands;
using rfid.constants;
using rfid.util;
using rfid.exception;
namespace rfid.api.NGEAPIAdapter
{
    // Adapts Nge API to serve myRadio
    internal partial class NGEAdapter
    {
        #region Initialization/Capabilities
        // Build the feature flags and RF mode table from the link profiles
        private void InitBoardCapabilities()
        {
            // Any exception while building the mode table is swallowed, so a partial table may
            // remain, but the transmit power table below is still generated.
            try
            {
                // The count and list are reset on every call, so calling this again rebuilds the
                // table rather than appending to it.
                numRfModesSupported = 0;
                rfModeData = new List<UhfC1G2RfModeEntryT>();
                uint i = 0;
                uint j = 0;
                // These flags are fixed here, not read from the device, and
                // PopulateReaderCapabilities copies them unchanged. GetCapabilitiesFromNge also
                // sets the power control and transmit delay flags, but this method runs after it,
                // so the values here are what gets reported.
                utcClockSupported = true;
                blockEraseSupported = true;
                blockWriteSupported = true;
                stateAwareSingulationSupported = true;
                recommissionSupported = false;
                blockPermalockSupported = true;
                writeUMISupported = false;
                radioPowerControlSupported = false;         // Hardware dependant
                radioTransmitDelaySupported = false;         // Hardware dependant
                tagEventReportingSupported = false;           // Hardware dependant
                rssiFilterSupported = true;
                nXPCommandsSupported = true;
                tagLocationingSupported = false;           // Not supported on any nge productline now
                fujitsuCommandsSupported = false;           // Not a requirement for any RFID3 enabled platform
                impinjCommandSupported = true;
                sledBatteryStatusSupported = false;           // No RFID SDK support, may need NGE support
                periodicTagReportsSupported = true;
                tagPhaseReportingSupported = true;
                zoneSuppported = false;
                antennaRFConfigSupported = true;
                tagMovingStationarySupported = false;
                UhfC1G2RfModeEntryT epcHAGCompliant = null;
                // j advances in step with i on every pass, so both index the same link profile.
                // Only profiles whose radioLPStartId is one of the three listed values become RF
                // modes.
                for (i = 0; i < maxLinkProfiles; i++)
                {
                    // 202- for supported regions, 808 FCC upper band, 908 on FX9500 where LP 808 is not available
                    if (ngeLinkProfileData[j].radioLPStartId == 202 ||
                         ngeLinkProfileData[j].radioLPStartId == 808 ||
                        ngeLinkProfileData[j].radioLPStartId == 908)
                    {
                        UhfC1G2RfModeEntryT uhfC1G2RfModeData = new UhfC1G2RfModeEntryT();
                        // Both branches yield i + 1, so the mode id follows the link profile
                        // position rather than the count of accepted modes: if only profiles 0 and
                        // 3 qualify they become modes 1 and 4, with no modes 2 or 3.
                        if (i == 0)
                        {
                            uhfC1G2RfModeData.modeId = 1; // modeId 1 is reserved for default mode
                        }
                        else
                        {
                            uhfC1G2RfModeData.modeId = i + 1; // increment from 2 so it doesn't overlap mode 1
                        }
                        // If a value cannot be converted to a byte, Convert.ToByte throws and the
                        // outer catch ends the build at this profile, keeping the modes already
                        // added.
                        uhfC1G2RfModeData.drValue = Convert.ToByte(ngeLinkProfileData[j].DRValue);
                        uhfC1G2RfModeData.bdr = ngeLinkProfileData[j].BDRValue;
                        uhfC1G2RfModeData.m = Convert.ToByte(ngeLinkProfileData[j].MValue);
                        uhfC1G2RfModeData.flm = Convert.ToByte(ngeLinkProfileData[j].forwardLinkModulation);
                        uhfC1G2RfModeData.pie = ngeLinkProfileData[j].PIEValue;
                        uhfC1G2RfModeData.minTari = ngeLinkProfileData[j].minTari;
                        uhfC1G2RfModeData.maxTari = ngeLinkProfileData[j].maxTari;
                        uhfC1G2RfModeData.stepTari = ngeLinkProfileData[j].stepTari;
                        uhfC1G2RfModeData.mod = Convert.ToByte(ngeLinkProfileData[j].spectralMaskIndicator);
                        // Every generated mode is marked EPC HAG conformant;
                        // PopulateReaderCapabilityTables turns this 1 into true.
                        uhfC1G2RfModeData.epcHagConf = 1;
                        rfModeData.Add(uhfC1G2RfModeData);
                        // The 808 profile is remembered so it can be put at the front of the list
                        // after the loop; if several 808 profiles qualify, only the last one is
                        // kept.
                        if (ngeLinkProfileData[j].radioLPStartId == 808)
                        {
                            epcHAGCompliant = uhfC1G2RfModeData;
                        }
                        numRfModesSupported++;
                    }
                    j++;
                }

                // The outer check is implied by the inner one, since epcHAGCompliant is only set
                // right after an Add.
                if (rfModeData.Count > 0)
                {
                    if (epcHAGCompliant != null)
                    {
                        // The same entry object is inserted at index 0 while it also stays at its
                        // original position, so it appears twice. The count is raised to keep
                        // numRfModesSupported equal to rfModeData.Count, which
                        // PopulateReaderCapabilityTables relies on when indexing rfModeData.
                        // Example: profiles 202 and 808 give modes [1, 2]; after the insert the
                        // list is [2, 1, 2] and the count is 3.
                        rfModeData.Insert(0, epcHAGCompliant);
                        numRfModesSupported++;
                    }
                }
            }
            catch (Exception)
            { }
            //Generate the Transmit Power Table
            GeneratetTransmitPowerTable();
        }

        /// <summary>
        /// Accepts a link profile and returns at once without changing it.
        /// </summary>
        public void adjustLinkProfileTari(LINK_PROFILE_DATA pLinkProfile)
        {
            return;
        }

        /// <summary>
        /// Reads identification and region data from the device into adapter fields;
        /// InitAllCapabilities calls it before the regulatory domain is written.
        /// </summary>
        private void GetCapabilitiesFromNge()
        {
            // The first attempt reads the revision string through a raw parameter request; if
            // anything in it throws, the structured ReleaseVersion query is tried instead.
            try
            {
                Zebra.NGE.API.PixieModelInfo model = new Zebra.NGE.API.PixieModelInfo();
                nGEApi.Commands.NGE_getParam(15, model); //Cmd.PIXIE_GET_FIRMWARE_VER
                firmWareVersion = model.RevStr;
            }
            catch
            {
                try
                {
                    // Text firmware version
                    Zebra.NGE.API.ReleaseVersion ngeFirmwareVersion = new Zebra.NGE.API.ReleaseVersion();
                    nGEApi.Params.ReleaseVersion.Get(ngeFirmwareVersion);
                    // The fallback version is formatted as major.minor.build.flag, for example
                    // 3.1.20.0.
                    firmWareVersion = ngeFirmwareVersion.major.ToString() + "." +
                        ngeFirmwareVersion.minor.ToString() + "." +
                        ngeFirmwareVersion.build.ToString() + "." +
                        ngeFirmwareVersion.flag.ToString();
                }
                catch
                {
                    // Initialization aborts only when both version queries fail, with the error
                    // reported as RFID_API_PARAM_ERROR.
                    throw new OperationFailureException("Failed to get Release Version", RFIDResults.RFID_API_PARAM_ERROR, false);
                }
            }
            //Get the reader ID.
            readerID = new ReaderID();
            // The reader ID is always reported as EPC type; a failed serial number read leaves an
            // empty ID instead of failing initialization.
            readerID.eIdType = EIdentificationTypeT.IdType_EPC;
            try
            {
                Zebra.NGE.API.PixieModelInfo model = new Zebra.NGE.API.PixieModelInfo();
                nGEApi.Commands.NGE_getParam(19, model); //Cmd.PIXIE_GET_SERIAL_NUM
                readerID.readerID = model.SerialNumber;
            }
            catch
            {
                readerID.readerID = "";
            }

            // RFID_GetRadioPowerState and SetRadioPowerState report unsupported whatever these
            // flags hold.
            radioPowerControlSupported = false;
            radioTransmitDelaySupported = false;

            //Duty Cycle - set after radioPowerControlSupported
            dutyCycle.DutyCycleValueList = new List<ushort>();
            // Produces 17 values: 20, 25, 30 and so on up to 100.
            for (int i = 20; i <= 100; i += 5) // default values, most likely not quite right
            {
                dutyCycle.DutyCycleValueList.Add((ushort)i);
            }

            // Region settings are read last; this call also builds the transmit power table from
            // the power values it sets.
            PopulateRegionSettingsFromNGE();
        }

        /// <summary>
        /// Fills the regulatory, channel, power and frequency fields by matching the device's
        /// active region against the static RegionConfig tables.
        /// </summary>
        private void PopulateRegionSettingsFromNGE()
        {
            // Refreshes rfidGlobalData.ActiveRegionInfo, which every lookup below reads.
            RFID_GetActiveRegionInfo();
            // The regulatory id is reset to 0 on every call, and InitAllCapabilities passes this
            // value to SetRegulatoryDomain right after GetCapabilitiesFromNge returns.
            uMACRegulatoryId = 0;
            // The regulatory entry is found by regulatory code, while the country code comes from
            // a separate lookup by communication standard in RegionConfiguration.
            REGULATORY_CONFIG_DATA activeRegConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault(e => e.regulatoryCode == rfidGlobalData.ActiveRegionInfo.m_ReualtoryCode);
            countryCode = (UInt16)(RegionConfig.RegionConfiguration.FirstOrDefault(e => e.commStnds == rfidGlobalData.ActiveRegionInfo.m_CommSTD).countryCode);
            // Only the FCC Part 15, ETSI 302 208 and Japan domains map to a named standard; every
            // other domain is reported as UNSPECIFIED.
            switch (activeRegConfig.regulatoryDomain)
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
            numberOfChannels = activeRegConfig.noOfChannels;
            isHoppingEnabled = rfidGlobalData.ActiveRegionInfo.IsHoppingOn;

            // For regions whose channels are not configurable, every frequency in the table is
            // used, in table order.
            if (activeRegConfig.hop_channel_Configurable == false)
            {
                //Non - configurable
                frequenciesOfChannels = new List<uint>();
                for (int frequency = 0; frequency < activeRegConfig.channelFreqList.Length; frequency++)
                {
                    frequenciesOfChannels.Add(activeRegConfig.channelFreqList[frequency]);
                }
            }
            else
            {
                frequenciesOfChannels = new List<uint>();
                // For configurable regions only the channels the device reports are used. The
                // indexes are 1-based: index 1 picks channelFreqList[0] and index 4 picks
                // channelFreqList[3]. An index of 0 or one past the array length throws
                // IndexOutOfRangeException.
                foreach (int currentChnl in rfidGlobalData.ActiveRegionInfo.m_ChanneIndexList)
                {
                    frequenciesOfChannels.Add(activeRegConfig.channelFreqList[currentChnl - 1]);
                }
            }

            // The region's default RF power also becomes the regulatory maximum.
            powerDefault = (Int16)activeRegConfig.defaultRFPower;
            uPowerMaxRegulatory = (ushort)powerDefault;

            // The power table is built after powerDefault and uPowerMaxRegulatory are set;
            // InitBoardCapabilities builds it again later in initialization.
            GeneratetTransmitPowerTable();
            // Only one of the two frequency descriptions is refreshed; the other keeps whatever it
            // held before.
            if (isHoppingEnabled)
            {
                // A single hop table with id 1 is built from all selected channels.
                freqHopInfo.numTables = 1;
                freqHopInfo.pFreqTables = new List<FREQ_HOP_TABLE>();
                for (int tableCounter = 0; tableCounter < freqHopInfo.numTables; tableCounter++)
                {
                    FREQ_HOP_TABLE freqHopTable = new FREQ_HOP_TABLE();
                    freqHopTable.hopTableID = 1;
                    // numFreq comes from the regulatory channel count, which can differ from the
                    // size of FreqList when the device selects only some channels.
                    freqHopTable.numFreq = (ushort)numberOfChannels;
                    freqHopTable.FreqList = new List<UInt32>();
                    // FreqList becomes the same list object as frequenciesOfChannels, not a copy,
                    // and the list created on the line above is discarded.
                    freqHopTable.FreqList = frequenciesOfChannels;
                    freqHopInfo.pFreqTables.Add(freqHopTable);
                }
            }
            else
            {
                fixedFreqInfo = new fixedFreqInfoT();
                // numFreq is 1 even when pFreqList holds several frequencies;
                // PopulateReaderCapabilityTables uses numFreq only as a non-zero check and copies
                // the whole list.
                fixedFreqInfo.numFreq = 1;
                fixedFreqInfo.pFreqList = new List<UInt32>();
                fixedFreqInfo.pFreqList = frequenciesOfChannels;
            }
        }

        /// <summary>
        /// Returns RFID_READER_FUNCTION_UNSUPPORTED in both branches; powerState is not used.
        /// </summary>
        public RFIDResults RFID_GetRadioPowerState(bool powerState)
        {

            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            if (rfidGlobalData.ReaderCapabilities.m_bIsRadioPowerControlSupported)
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
        /// Like RFID_GetRadioPowerState, reports unsupported whatever the capability flag says and
        /// does not touch the radio.
        /// </summary>
        public RFIDResults SetRadioPowerState(bool powerState)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            if (rfidGlobalData.ReaderCapabilities.m_bIsRadioPowerControlSupported)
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
        /// SetRegulatoryDomain reads uMACRegulatoryId, which PopulateRegionSettingsFromNGE sets
        /// inside GetCapabilitiesFromNge, so it has to follow that call; InitBoardCapabilities runs
        /// last and its feature flags override the ones set earlier.
        /// </summary>
        private void InitAllCapabilities()
        {
            SetBoardAndModelType();
            GetCapabilitiesFromNge();
            // Set UHF profile data on the device
            SetRegulatoryDomain(uMACRegulatoryId);
            InitBoardCapabilities();
        }


        // Populate capabilities from retrieved values
        private RFIDResults PopulateReaderCapabilities()
        {
            // result is never changed, so the method always returns 0 cast to RFIDResults; the
            // value returned by PopulateReaderCapabilityTables is not passed on.
            int result = 0;
            //
            // General
            //

            if (rfidGlobalData.ReaderCapabilities == null)
            {
                // Created on first use and reused afterwards, so any property not written below
                // keeps its earlier value.
                rfidGlobalData.ReaderCapabilities = new ReaderCapabilities();
            }

            // These adapter fields are filled by initialization; calling this before
            // InitAllCapabilities copies whatever values the fields hold at that point.
            rfidGlobalData.ReaderCapabilities.m_sFirwareVersion = firmWareVersion;
            rfidGlobalData.ReaderCapabilities.m_sModelName = modelName;
            rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported = maxNumberofAntennas;
            rfidGlobalData.ReaderCapabilities.m_nNumGPIPorts = maxNumberofGPI;
            rfidGlobalData.ReaderCapabilities.m_nNumGPOPorts = maxNumberofGPO;

            //
            // Feature supports
            //

            rfidGlobalData.ReaderCapabilities.m_bIsUTCClockSupported = utcClockSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsBlockEraseSupported = blockEraseSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsBlockWriteSupported = blockWriteSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsTagInventoryStateAwareSingulationSupported = stateAwareSingulationSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsRSSIFilterSupported = rssiFilterSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsTagEventReportingSupported = tagEventReportingSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsBlockPermalockSupported = blockPermalockSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsRecommisionSupported = recommissionSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsWriteUMISupported = writeUMISupported;
            rfidGlobalData.ReaderCapabilities.m_bIsRadioPowerControlSupported = radioPowerControlSupported;
            rfidGlobalData.ReaderCapabilities.m_radioTransmitDelaySupported = radioTransmitDelaySupported;
            rfidGlobalData.ReaderCapabilities.m_bIsNXPCommandSupported = nXPCommandsSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsFujitsuCommandSupported = fujitsuCommandsSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsTagLocationingSupported = tagLocationingSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsImpinjCommandSupported = impinjCommandSupported;
            rfidGlobalData.ReaderCapabilities.m_SledBatteryStatusSupported = sledBatteryStatusSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsPeriodicTagReportsSupported = periodicTagReportsSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsTagPhaseReportingSupported = tagPhaseReportingSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsZoneSuppported = zoneSuppported;
            rfidGlobalData.ReaderCapabilities.m_bIsAntennaRFConfigSupported = antennaRFConfigSupported;
            rfidGlobalData.ReaderCapabilities.m_bIsTagMovingStationarySupported = tagMovingStationarySupported;

            //
            // Reader description
            //

            // Reader ID
            rfidGlobalData.ReaderCapabilities.ReaderID.m_eType = (READER_ID_TYPE)readerID.eIdType;
            // The ID type is converted by a direct enum cast, so the numeric values of
            // EIdentificationTypeT and READER_ID_TYPE must line up.
            rfidGlobalData.ReaderCapabilities.ReaderID.m_sID = readerID.readerID;

            //
            // Access Operations capabilities
            //

            rfidGlobalData.ReaderCapabilities.m_nMaxNumOperationsInAccessSequence = maxNumOperationsInAccessSequence;
            rfidGlobalData.ReaderCapabilities.m_nMaxNumPreFilters = maxNumPreFilters;

            //
            // RF Mode Capabilities
            //
            rfidGlobalData.ReaderCapabilities.m_nCountryCode = countryCode;
            // These RF mode fields come from PopulateRegionSettingsFromNGE.
            rfidGlobalData.ReaderCapabilities.m_bIsHoppingEnabled = isHoppingEnabled;
            rfidGlobalData.ReaderCapabilities.m_eCommunicationStandard = communicationStandard;
            //
            // Additional capabilities in table form
            //
            PopulateReaderCapabilityTables();

            return (RFIDResults)result;
        }

        // Populate capabilies in table form
        private RFIDResults PopulateReaderCapabilityTables()
        {
            // Fills the power, RF mode, frequency, receive sensitivity and duty cycle tables;
            // result is never reassigned, so only the success value is returned.
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            uint currentRfMode = 0;
            uint numberOfRfModeEntriesInTable;

            //
            // transmitPowerTable
            //

            // power table provided by device is in dBm * 100, App uses dBm

            if (powerTableLength > 0)
            {
                //
                // rfid3 power table is in cdBm
                //
                rfidGlobalData.ReaderCapabilities.m_TransmitPowerLevelValues = new int[powerTableLength];
                // Values are copied without unit conversion; if powerTableLength is 0, any array
                // already in m_TransmitPowerLevelValues is kept.
                int power_i = 0;
                for (power_i = 0; power_i < powerTableLength; power_i++)
                {
                    //rfid3 power table is in cdBm
                    rfidGlobalData.ReaderCapabilities.m_TransmitPowerLevelValues[power_i] = powerTableValue[power_i];
                }
            }

            //
            // rfModeTable
            //
            rfidGlobalData.ReaderCapabilities.RFModes.m_RFModeTables.Clear();

            // populate the one (non-terminated) mode table for now
            numberOfRfModeEntriesInTable = 1;
            // The table count starts at 1 so that exactly one mode table is built. Inside the loop
            // the entry count is reassigned to numRfModesSupported.
            if (numberOfRfModeEntriesInTable > 0)
            {
                // numberOfRfModeTables is fixed at 1, so exactly one mode table is added per call.
                uint numberOfRfModeTables = numberOfRfModeEntriesInTable;
                // Retrieve RF Mode Table for each of the modes
                for (currentRfMode = 0; currentRfMode < numberOfRfModeTables; currentRfMode++)
                {
                    // The entry count is taken from numRfModesSupported; the table count is
                    // kept separately so it does not change here.
                    numberOfRfModeEntriesInTable = numRfModesSupported;
                    // We're going to populate this RF Mode Table
                    RFModeTable RFModeTableData = new RFModeTable();
                    // With zero entries the inner loop does not run, so the null entry list is
                    // never dereferenced.
                    if (numberOfRfModeEntriesInTable == 0)
                    {
                        // Number of entries is zero, so don't allocate this pointer.
                        RFModeTableData.m_RFModeTableEntries = null;
                    }

                    // The only table is given protocol id 1.
                    RFModeTableData.protocolID = 1;

                    // Retrieve RF Mode Table entry data and put into our RF Mode Table
                    for (uint rfModeEntryIndex = 0; rfModeEntryIndex < numberOfRfModeEntriesInTable; rfModeEntryIndex++)
                    {
                        // We will populate this entry in our RF Mode Table
                        RFModeTableEntry RFModeTableEntryData = new RFModeTableEntry();
                        // rfModeData is indexed directly, which requires numRfModesSupported to be
                        // no larger than rfModeData.Count; InitBoardCapabilities keeps the two
                        // equal.
                        RFModeTableEntryData.modeIdentifer = rfModeData[(int)rfModeEntryIndex].modeId;
                        // m values 0 to 3 map to FM0 and Miller 2, 4 and 8; any other value leaves
                        // modulation at its default.
                        switch (rfModeData[(int)rfModeEntryIndex].m)
                        {
                            case 0:
                                RFModeTableEntryData.modulation = MODULATION.MV_FM0;
                                break;
                            case 1:
                                RFModeTableEntryData.modulation = MODULATION.MV_2;
                                break;
                            case 2:
                                RFModeTableEntryData.modulation = MODULATION.MV_4;
                                break;
                            case 3:
                                RFModeTableEntryData.modulation = MODULATION.MV_8;
                                break;
                        }

                        // DR 0 maps to 8 and DR 1 to 64/3; other values leave divideRatio at its
                        // default.
                        switch (rfModeData[(int)rfModeEntryIndex].drValue)
                        {
                            case 0:
                                RFModeTableEntryData.divideRatio = DIVIDE_RATIO.DR_8;
                                break;
                            case 1:
                                RFModeTableEntryData.divideRatio = DIVIDE_RATIO.DR_64_3;
                                break;
                        }

                        // Forward link modulation codes 0, 1 and 2 map to PR-ASK, SSB-ASK and
                        // DSB-ASK; other codes leave the default.
                        switch (rfModeData[(int)rfModeEntryIndex].flm)
                        {
                            case 0:
                                RFModeTableEntryData.forwardLinkModulationType = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_PR_ASK;
                                break;
                            case 1:
                                RFModeTableEntryData.forwardLinkModulationType = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_SSB_ASK;
                                break;
                            case 2:
                                RFModeTableEntryData.forwardLinkModulationType = FORWARD_LINK_MODULATION.FORWARD_LINK_MODULATION_DSB_ASK;
                                break;
                        }

                        RFModeTableEntryData.pieValue = rfModeData[(int)rfModeEntryIndex].pie;
                        RFModeTableEntryData.minTariValue = rfModeData[(int)rfModeEntryIndex].minTari;
                        RFModeTableEntryData.maxTariValue = rfModeData[(int)rfModeEntryIndex].maxTari;
                        RFModeTableEntryData.stepTariValue = rfModeData[(int)rfModeEntryIndex].stepTari;
                        RFModeTableEntryData.bdrValue = rfModeData[(int)rfModeEntryIndex].bdr;
                        // epcHagConf is always 1 from InitBoardCapabilities, so this is true for
                        // every entry.
                        RFModeTableEntryData.epcHAGTCConformance = Convert.ToBoolean(rfModeData[(int)rfModeEntryIndex].epcHagConf);
                        // The spectral mask is a direct enum cast of the stored byte.
                        RFModeTableEntryData.spectralMaskIndicator = (SPECTRAL_MASK_INDICATOR)rfModeData[(int)rfModeEntryIndex].mod;
                        RFModeTableData.m_RFModeTableEntries.Add(RFModeTableEntryData);

                    }
                    // Add the RF Mode Table to our structure
                    rfidGlobalData.ReaderCapabilities.RFModes.m_RFModeTables.Add(RFModeTableData);
                }
            }
            //
            // fixed frequencies
            //
            if ((fixedFreqInfo != null) && (fixedFreqInfo.numFreq > 0))
            {
                // The array allocated here is replaced on the next line, so the result has one
                // element per frequency in pFreqList rather than numFreq elements.
                rfidGlobalData.ReaderCapabilities.m_FixedFreqValues = new int[fixedFreqInfo.numFreq];
                rfidGlobalData.ReaderCapabilities.m_FixedFreqValues = fixedFreqInfo.pFreqList.ConvertAll<int>(x => (int)x).ToArray();
            }

            //
            // Disable tenth db
            //
            rfidGlobalData.ReaderCapabilities.m_ReceiveSensitivityValues = new int[1];
            // A single zero is reported as the only receive sensitivity value.
            rfidGlobalData.ReaderCapabilities.m_ReceiveSensitivityValues[0] = 0;

            //
            // hopping frequencies - zero out any existing hopping information
            //
            rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.m_FrepuencyHopTables.Clear();
            // Hop tables are cleared on every call and rebuilt only when hopping data exists and
            // hopping is enabled.
            if ((freqHopInfo != null) && (freqHopInfo.numTables > 0))
            {
                uint numberOfFreqHopTables = freqHopInfo.numTables;

                // This repeats the value PopulateReaderCapabilities already set.
                rfidGlobalData.ReaderCapabilities.m_bIsHoppingEnabled = isHoppingEnabled;

                if ((isHoppingEnabled) && (rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.Length == 0))
                {
                    // Go through all hop tables
                    if (numberOfFreqHopTables > 0)
                    {
                        // Retrieve Hopping Frequency Table for each Hop Table
                        for (int hopTableIndex = 0; hopTableIndex < numberOfFreqHopTables; hopTableIndex++)
                        {
                            // We will populate this entry and add it to our FrequencyHopInfo
                            FrequencyHopTable currentFreqHopTable = new FrequencyHopTable();

                            currentFreqHopTable.hopTableID = freqHopInfo.pFreqTables[hopTableIndex].hopTableID;
                            // A hop table with no frequencies is still added, with its value array
                            // left unassigned.
                            if (freqHopInfo.pFreqTables[hopTableIndex].numFreq > 0)
                            {
                                // Frequencies are cast from uint to int for the capability arrays.
                                currentFreqHopTable.m_FrequencyHopValues = freqHopInfo.pFreqTables[hopTableIndex].FreqList.ConvertAll<int>(x => (int)x).ToArray();
                            }
                            rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.m_FrepuencyHopTables.Add(currentFreqHopTable);
                        }
                    }
                }
            }

            //
            // Duty Cycle
            //

            if ((rfidGlobalData.ReaderCapabilities.m_DutyCycleValues == null) || (rfidGlobalData.ReaderCapabilities.m_DutyCycleValues.Length == 0))
            {
                // Duty cycle values are filled only once: if the array already has entries, later
                // calls keep them.
                UInt16 numberOfDutyCycleValues = dutyCycle.numValues;
                // Retrieve duty cycle values
                rfidGlobalData.ReaderCapabilities.m_DutyCycleValues = new ushort[numberOfDutyCycleValues];
                // The array is replaced by a copy of DutyCycleValueList, so its length follows
                // that list, 17 values as built in GetCapabilitiesFromNge, rather than numValues.
                rfidGlobalData.ReaderCapabilities.m_DutyCycleValues = dutyCycle.DutyCycleValueList.ToArray();
            }
            return result;
        }

        #endregion Initialization/Capabilities
        // Read a single matching tag and wait up to 10 seconds for its access result.
        public RFIDResults ReadWait(string tagID, TagAccess.ReadAccessParams readAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
        {
            // The start of the operation is logged at error level.
            logger.Error("ReadWait: Started");
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            // inventory is in progress
            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start ReadWait Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }
            // Validate parameters
            if (!string.IsNullOrEmpty(tagID) && tagID.Length % 2 != 0)
            {
                // A non-empty tagID with an odd number of characters is rejected, for example
                // "E20" throws while "E200" passes; a null or empty tagID skips the check. The
                // result set here is never returned because the exception is thrown.
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (readAccessParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            // The caller's ReadAccessParams object is stored as the current access operation; the
            // instance created on this line is replaced immediately.
            rfidGlobalData.CurrentAccessOpInfo.m_ReadAccessParams = new TagAccess.ReadAccessParams();
            rfidGlobalData.CurrentAccessOpInfo.m_ReadAccessParams = readAccessParams;
            bool configurePassword = false;
            uint selectCriteria = 1;
            uint selectAction = 0;
            ushort inventoryOption = 0;
            int currentAccessSequence = 0;
            // Bit positions are assigned in the order steps are configured: the password step
            // takes bit 0 when present and the read step takes the next bit, so the mask has bits
            // 0 and 1 set with a password and only bit 0 without one.
            BitArray accessSequenceBitMask = new BitArray(64);
            // The select criteria come from the tag ID and are passed to ConfigureReadAccessParams
            // below.
            selectCriteria = ConfigureAccessCriteria(tagID);
            // A zero access password means no password step is configured.
            if (readAccessParams.AccessPassword != 0)
            {
                result = ConfigureAccessPasswordParams(readAccessParams.AccessPassword, 1);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"));
                    return result;
                }
                accessSequenceBitMask[currentAccessSequence] = true;
                currentAccessSequence++;
                configurePassword = true;
            }
            // ReadWait passes 1 as the last argument where Read passes 0.
            result = ConfigureReadAccessParams(readAccessParams, configurePassword, selectCriteria, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"));
                return result;
            }
            accessSequenceBitMask[currentAccessSequence] = true;
            currentAccessSequence++;
            // Access events are configured on each requested antenna, or on every antenna from 1
            // to NumAntennaSupported when none are given.
            if (antennaInfo != null)
            {
                foreach (uint antennaID in antennaInfo.AntennaID)
                {
                    inventoryOption = ConfigureInventoryParams((ushort)antennaID);
                    // No filter for read, else we will not seen the tags which are lock
                    selectAction = ConfigureSelectFilters(tagID);

                    // Update Antenna config for Access Events with the tag which needs to read with an action index 1. [Content is not updated]
                    UpdateAntennaConfigForAccessEvents((ushort)antennaID, inventoryOption, selectAction, BitMaskArrayToULong(accessSequenceBitMask));
                }
            }
            else
            {
                for (ushort ant = 1; ant <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; ant++)
                {
                    inventoryOption = ConfigureInventoryParams(ant);
                    // No filter for read, else we will not seen the tags which are lock
                    selectAction = ConfigureSelectFilters(tagID);

                    // Update Antenna config for Access Events with the tag which needs to read with an action index 1. [Content is not updated]
                    UpdateAntennaConfigForAccessEvents(ant, inventoryOption, selectAction, BitMaskArrayToULong(accessSequenceBitMask));
                }
            }
            //Access Events are using selectedIndex 3.
            //Event selected index 1ull is  conflicting with the filter actions used previously. 
            //For read case inventory options are different. So selectIndex is set as 0ull for AlienStyle Read eventing.
            EnablePacketTypeForAccess();
            // Create a trigger that never fires except after the tag operation completes
            {
                // The triggerInfo passed in is discarded; the stop trigger is always one tag
                // observation with timeout.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                // Single Tag
                triggerInfo.StopTrigger.TagObservation.N = 1;
                // This check always passes because both objects were created just above.
                if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }
                // The nGEApi access state is set before Start so it is in place when the radio
                // begins; GetAccessTagData later waits for IsAccessOperation to go false.
                nGEApi.IsAccessOperation = true; //will be set as false in case of errors
                nGEApi.AccessOperationType = 1; //read
                nGEApi.SelectedMemoryBankAccessOperation = (int)readAccessParams.MemoryBank;
                nGEApi.MemoryBankOffSet = readAccessParams.ByteOffset;
                result = Start(triggerInfo);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                }
            }

            // The result of Start is replaced by GetAccessTagData's result, which polls for the
            // tag whether or not Start succeeded.
            TagData tagEvent = null;
            result = GetAccessTagData(tagID, ref tagEvent);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // GetAccessTagData reports success only after assigning a tag whose ID equals
                // tagID, so tagEvent is non-null here; the read counts as done only if the access
                // status is ACCESS_SUCCESS.
                if ((tagEvent != null) && (tagID == tagEvent.TagID) && (tagEvent.m_eOpStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                {
                    // tagData now refers to the same object as tagEvent, so the following
                    // assignments write its own values back; only m_eMemoryBank takes a value from
                    // the request parameters.
                    tagData = tagEvent;
                    tagData.m_sTagID = tagEvent.TagID;
                    tagData.m_AntennaID = tagEvent.AntennaID;
                    tagData.m_CRC = tagEvent.CRC;
                    tagData.m_ChannelIndex = tagEvent.ChannelIndex;
                    tagData.m_eMemoryBank = readAccessParams.MemoryBank;
                    tagData.m_eOpCode = tagEvent.OpCode;
                    tagData.m_eOpStatus = tagEvent.m_eOpStatus;
                    tagData.m_MemoryBankData = tagEvent.MemoryBankData;
                }
                else
                {
                    // Any non-success access status is turned into an RFIDResults error through
                    // GetRFIDErrorFromAcessResult.
                    result = GetRFIDErrorFromAcessResult(tagEvent.m_eOpStatus);
                }
            }
            return result;
        }

        /// <summary>
        /// Each listed access status maps to the RFIDResults value of the same name; any other
        /// status, ACCESS_SUCCESS included, maps to RFID_ACCESS_TAG_NON_SPECIFIC_ERROR.
        /// </summary>
        private RFIDResults GetRFIDErrorFromAcessResult(ACCESS_OPERATION_STATUS aCCESS_OPERATION_STATUS)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            switch (aCCESS_OPERATION_STATUS)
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
        /// Reports the success and failure counters held by nGEApi, cast to uint, and always
        /// returns success.
        /// </summary>
        public RFIDResults RFID_GetLastAccessResult(ref uint pSuccessCount, ref uint pFailureCount)
        {
            pSuccessCount = (uint)nGEApi.SuccessCount;
            pFailureCount = (uint)nGEApi.FailureCount;
            return RFIDResults.RFID_API_SUCCESS;
        }

        /// <summary>
        /// Configures and starts a read the same way as ReadWait but returns as soon as Start
        /// completes, without waiting for tag data; tagData is never assigned.
        /// </summary>
        public RFIDResults Read(TagAccess.ReadAccessParams readAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            // inventory is in progress
            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }
            if (readAccessParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            rfidGlobalData.CurrentAccessOpInfo.m_ReadAccessParams = new TagAccess.ReadAccessParams();
            rfidGlobalData.CurrentAccessOpInfo.m_ReadAccessParams = readAccessParams;
            bool configurePassword = false;
            uint selectCriteria = 1;
            uint selectAction = 0;
            // The starting value is replaced by ConfigureInventoryParams for each antenna
            // configured below.
            ushort inventoryOption = 1;
            int currentAccessSequence = 0;
            BitArray accessSequenceBitMask = new BitArray(64);
            // Unlike ReadWait, selection comes from the AccessFilter and no select filter is
            // configured, so selectAction stays 0 for every antenna.
            selectCriteria = ConfigureAccessCriteria(accessFilter);
            if (readAccessParams.AccessPassword != 0)
            {
                result = ConfigureAccessPasswordParams(readAccessParams.AccessPassword, 1);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"));
                    return result;
                }
                accessSequenceBitMask[currentAccessSequence] = true;
                currentAccessSequence++;
                configurePassword = true;
            }
            result = ConfigureReadAccessParams(readAccessParams, configurePassword, selectCriteria, 0); //wait action is 0
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"));
                return result;
            }
            accessSequenceBitMask[currentAccessSequence] = true;
            currentAccessSequence++;
            if (antennaInfo != null)
            {
                foreach (uint antennaID in antennaInfo.AntennaID)
                {
                    inventoryOption = ConfigureInventoryParams((ushort)antennaID);
                    // Update Antenna config for Access Events with the tag which needs to read with an action index 1. [Content is not updated]
                    UpdateAntennaConfigForAccessEvents((ushort)antennaID, inventoryOption, selectAction, BitMaskArrayToULong(accessSequenceBitMask));
                }
            }
            else
            {
                for (ushort ant = 1; ant <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; ant++)
                {
                    inventoryOption = ConfigureInventoryParams(ant);
                    // Update Antenna config for Access Events with the tag which needs to read with an action index 1. [Content is not updated]
                    UpdateAntennaConfigForAccessEvents(ant, inventoryOption, selectAction, BitMaskArrayToULong(accessSequenceBitMask));
                }
            }
            //Access Events are using selectedIndex 3.
            //Event selected index 1ull is  conflicting with the filter actions used previously. 
            //For read case inventory options are different. So selectIndex is set as 0ull for AlienStyle Read eventing.
            EnablePacketTypeForAccess();
            // Create a trigger that never fires except after the tag operation completes
            {
                // The caller's triggerInfo is replaced by a stop trigger of one attempt with
                // timeout, where ReadWait uses one tag observation.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                // Single Tag
                triggerInfo.StopTrigger.NumAttempts.N = 1;
                if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }
                // IsAccessOperation is cleared only if Start fails; otherwise it stays set after
                // this method returns.
                nGEApi.IsAccessOperation = true; //will be set as false in case of errors
                nGEApi.AccessOperationType = 1; //read
                nGEApi.SelectedMemoryBankAccessOperation = (int)readAccessParams.MemoryBank;
                nGEApi.MemoryBankOffSet = readAccessParams.ByteOffset;
                result = Start(triggerInfo);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes one select operation at the given index. Library failures are converted by
        /// ErrorHelper and any other exception becomes RFID_API_PARAM_ERROR; both are logged and
        /// returned instead of thrown.
        /// </summary>
        private RFIDResults SetSelectParams(uint index, PORTALIB.SelectOPs selectOPs)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            try
            {
                nGEApi.Params.SelectOPs.Set(index, selectOPs);
            }
            catch (PORTALIB.OperationFailureException exception)
            {
                result = ErrorHelper(exception.Result);
                logger.Error("Faild to set Filter index " + index.ToString() + ". Error: " + exception.Result.ToString("f"));
            }
            catch (SYSTEM.Exception exception)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to set Filter index " + index.ToString() + ". Error: " + exception.Message);
            }
            return result;
        }

        /// <summary>
        /// Enables, one at a time, the packet types named in the comments below, then writes a
        /// custom parameter; if a call throws, the calls after it are skipped and the catch blocks
        /// decide the result.
        /// </summary>
        private RFIDResults EnablePacketTypeForAccess()
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            try
            {
                //START_READ_TAG_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)780);
                //START_WRITE_TAG_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)776);
                //END_READ_TAG_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)902);
                //END_WRITE_TAG_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)901);
                //END_FAILED_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)903);
                //START_TAG_OPERATION
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)657);
                //INVENTORY_ROUND_END_8
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)5);

                uint custom = 42609u;

                nGEApi.Commands.NGE_setParam(9, (object)custom);
            }
            catch (PORTALIB.OperationFailureException exception)
            {
                // A library failure is returned as the mapped RFIDResults error.
                result = ErrorHelper(exception.Result);
                logger.Error("Faild to set custom tag filed: " + exception.Result.ToString("f"));
            }
            catch (SYSTEM.Exception exception)
            {
                // For any other exception, packet type 8 is enabled and the method still returns
                // success; this Set call sits outside a try, so an exception from it leaves the
                // method.
                nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)8);
                logger.Error("Faild to set custom tag filed: " + exception.Message);
            }
            return result;
        }

        /// <summary>
        /// Polls for the access result of tagID for up to 10 seconds, then waits for the access
        /// operation to finish within the same window, and pauses 200 ms before returning.
        /// </summary>
        private RFIDResults GetAccessTagData(string tagID, ref TagData tagData)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            TagData[] tagDataArray = null;
            // 10 * 1000 ms is 10 s, measured from startTime for both loops below.
            int timeout = 10 * 1000;
            DateTime startTime = DateTime.Now;
            bool eventReceived = false;
            while (!eventReceived)
            {
                // One tag is requested per pass with no delay between attempts, so the loop spins
                // until a match or the deadline. Matching uses string equality on the first
                // returned tag only, so a null tagID matches only a tag whose ID is also null.
                tagDataArray = RFID_GetReadTags(1, false);
                //need to make sure this is the tag we queried the access params for.
                if ((tagDataArray != null) && tagDataArray.Any() && (tagDataArray[0].TagID == tagID))
                {
                    tagData = tagDataArray[0];
                    eventReceived = true;
                    break;
                }
                else if (DateTime.Now >= startTime.AddMilliseconds(timeout))
                {
                    break;
                }
            }
            // This wait shares the same deadline as the polling loop. Example: the tag arrives at
            // 3 s and IsAccessOperation clears at 3.4 s, so the method returns after about 3.6 s;
            // if the tag arrived at 9.5 s, this loop waits at most 0.5 s more.
            while (nGEApi.IsAccessOperation && (!(DateTime.Now >= startTime.AddMilliseconds(timeout))))
            {

            }

            // Success depends only on the tag having been seen, not on whether the access flag
            // cleared before the deadline.
            if (eventReceived)
            {
                result = RFIDResults.RFID_API_SUCCESS;
            }
            else
            {
                result = RFIDResults.RFID_ACCESS_TAG_NOT_FOUND;
            }
            // The 200 ms pause runs on every return path, so a timeout takes about 10.2 s in
            // total.
            Thread.Sleep(200);

            return result;
        }
    }
}
