/*
 * Programs the radio's region settings: the regulatory domain, the channel slots,
 * listen-before-talk settings, hop logic and channel on/off timing. It also saves the chosen
 * region as one 32-bit word in the radio's user NVM. RFID_SetFrequencySetting checks a caller's
 * 1-based channel list and passes it to the three-argument SetActiveRegion, while the two-argument
 * overload turns on every frequency of a regulatory configuration. After a connection,
 * PostConnectInitialize calls LoadRegionConfig, which reads that NVM word back through GetUserNVM
 * and its cache in rfidGlobalData, then sends the same settings to the radio again. The writers
 * pack the communication standard into bits 24 to 31, the domain into bits 21 to 23 and the chosen
 * channels into the low bits, the layout LoadRegionConfig unpacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Zebra.NGE.API;

namespace rfid.api.NGEAPIAdapter
{
    partial class NGEAdapter
    {
        #region Export Function

        /// <summary>
        /// Returns a result code for parameter and lookup failures but throws when anything inside
        /// raises. Indices in channelIndexList are 1-based positions in the active standard's
        /// channel list, and a list of more than one index turns hopping on.
        /// </summary>
        public RFIDResults RFID_SetFrequencySetting(byte enableFrequencyHopping, int[] channelIndexList)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            try
            {
                // A null or empty list is rejected before the radio is queried, so the later
                // length-zero test in the else-if is never reached with an empty list.
                if (channelIndexList == null || channelIndexList.Length < 1)
                {
                    results = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("ChannelTable is NULL");
                }

                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    ReaderRegion.CommunicationStandardInfo standardInfo = new ReaderRegion.CommunicationStandardInfo();
                    // The active standard supplies both whether hopping may be configured and the
                    // channel count that bounds every index below.
                    results = RFID_GetActiveRegionStandardInfo(ref standardInfo);
                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        if (!standardInfo.IsHoppingConfigurable)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("Hopping is not configurable");
                        }
                        else if (channelIndexList.Length > standardInfo.m_ChanneIndexList.Length || channelIndexList.Length == 0)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("Number of channels (iNumChannels) is invalid");
                        }
                        else
                        {
                            // Valid indices run from 1 to channelCount inclusive. With a
                            // four-channel standard, {1,4} passes, {0} or {5} fails the range
                            // test, and {2,3,2} fails the duplicate test when i is 0 and j is 2.
                            int channelCount = standardInfo.m_ChanneIndexList.Length;
                            for (int i = 0; i < channelIndexList.Length; i++)
                            {
                                if (channelIndexList[i] > channelCount || channelIndexList[i] <= 0)
                                {
                                    results = RFIDResults.RFID_API_PARAM_ERROR;
                                    logger.Error("ChannelList is invalid");
                                    // A range failure ends the scan at once. A duplicate only
                                    // leaves the inner loop, but the result already holds the
                                    // error, so none of the radio writes below run.
                                    break;
                                }
                                for (int j = i + 1; j < channelIndexList.Length; j++)
                                {
                                    if (channelIndexList[i] == channelIndexList[j])
                                    {
                                        results = RFIDResults.RFID_API_PARAM_ERROR;
                                        logger.Error("ChannelList is invalid: duplicate Channel index");
                                        break;
                                    }
                                }
                            }
                        }

                        if (results == RFIDResults.RFID_API_SUCCESS)
                        {
                            // The active region info is fetched separately from the standard info.
                            // Its region name only gates the update, while the lookups below use
                            // the names from the standard info.
                            ReaderRegion.ActiveRegionInfo activeRegionInfo = RFID_GetActiveRegionInfo();
                            if (activeRegionInfo != null && !string.IsNullOrEmpty(activeRegionInfo.RegionName))
                            {
                                // Resolves the radio-side configuration in three steps: the region
                                // and standard names select the communication standard, its code
                                // selects the region configuration, and that entry's regulatory
                                // code selects the regulatory configuration whose frequency table
                                // SetActiveRegion indexes.
                                CommunicationStandard commStandard = RegionConfig.NGERegionInfo
                                    .FirstOrDefault(region => region.RegionName == standardInfo.RegionName)
                                    .StandardLists
                                    .FirstOrDefault(standard => standard.Name == standardInfo.m_sStandardName);
                                REGION_CONFIG_DATA regionConfigData = RegionConfig.RegionConfiguration
                                    .FirstOrDefault(config => config.commStnds == commStandard.Code);
                                REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration
                                    .FirstOrDefault(config => config.regulatoryCode == regionConfigData.ngeRegulatoryCode);

                                // The validated list is stored on the active region info.
                                // SetActiveRegion uses it to pick frequencies and to build the
                                // channel bitmask saved in NVM.
                                activeRegionInfo.m_ChanneIndexList = channelIndexList;
                                activeRegionInfo.m_bIsHoppingOn = channelIndexList.Length > 1;
                                results = SetActiveRegion(commStandard.Code, regulatoryConfig, activeRegionInfo);
                            }
                            else
                            {
                                // With no active region name there is no region to change, so a
                                // parameter error is returned without touching the radio.
                                results = RFIDResults.RFID_API_PARAM_ERROR;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the lookups above, is logged with its message
                // and replaced by a new exception carrying only fixed text, so callers lose the
                // original type and stack.
                logger.Error("RFID_SetFrequencySetting: Faild to set Frequency Setting.Error: " + e.Message);
                throw new Exception("RFID_SetFrequencySetting: Faild to set Frequency Setting.");
            }

            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                // Capabilities and the global data table are rebuilt only after a successful
                // write. On failure they are left as they were, even if some radio writes already
                // happened.
                InitAllCapabilities();
                PopulateReaderCapabilities();
                RFID_ResetGlobalDataTable();
            }
            return results;
        }

        /// <summary>
        /// Runs after a connection is made. It sets up event handlers and the event registration
        /// table, then restores the region from NVM and rebuilds capabilities, reporting any
        /// failure as region not configured.
        /// </summary>
        private RFIDResults PostConnectInitialize()
        {
            logger.Info("PostConnectInitialize");
            // Removing each handler before adding it keeps exactly one subscription per event,
            // even if this method runs again on the same connection.
            nGEApi.Commands.UpdateProgressNotify -= Commands_UpdateProgressNotify;
            nGEApi.Commands.UpdateMessagesNotify -= Commands_UpdateMessagesNotify;
            nGEApi.Commands.UpdateStatusNotify -= Commands_UpdateStatusNotify;
            nGEApi.Commands.UpdateProgressNotify += Commands_UpdateProgressNotify;
            nGEApi.Commands.UpdateMessagesNotify += Commands_UpdateMessagesNotify;
            nGEApi.Commands.UpdateStatusNotify += Commands_UpdateStatusNotify;
            // A fresh table is created on each call, with one entry per NGE_EVENT_TYPE value, all
            // marked not registered.
            eventRegistrationStatus = new List<EventRegistration>();

            foreach (NGE_EVENT_TYPE eventType in Enum.GetValues(typeof(NGE_EVENT_TYPE)))
            {
                eventRegistrationStatus.Add(new EventRegistration()
                {
                    EVENT_TYPE = eventType,
                    IsRegistred = false

                });
            }




            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            try
            {
                // LoadRegionConfig throws when the NVM holds no usable region, so the catch turns
                // those cases into RFID_READER_REGION_NOT_CONFIGURED.
                results = LoadRegionConfig();
            }

            catch (Exception e)
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error(e.Message);
            }
            // When the load failed and the cached active region has code 0, the method returns
            // here instead of reaching the else branch below; both routes give the same result
            // code.
            if (results != RFIDResults.RFID_API_SUCCESS && rfidGlobalData.activeRegionInfo != null && rfidGlobalData.activeRegionInfo.m_RegionCode == 0)
            {
                return RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            }
                if (results == RFIDResults.RFID_API_SUCCESS)
            {

                // Same rebuild order that RFID_SetFrequencySetting uses after a successful change:
                // capabilities, then reader capabilities, then the global data table.
                InitAllCapabilities();
                // Populate Radio info
                PopulateReaderCapabilities();

                RFID_ResetGlobalDataTable();
            }
            else
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            }


            return results;
        }

        /// <summary>
        /// Translates an NGE API status into an RFIDResults code. Several radio errors, and any
        /// status not listed, collapse into RFID_API_UNKNOWN_ERROR.
        /// </summary>
        private RFIDResults ErrorHelper(NGE_API_STATUS nGE_API_STATUS)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;
            switch (nGE_API_STATUS)
            {
                case NGE_API_STATUS.NGE_API_ERROR_ALREADY_CONNECTED:
                    {
                        results = RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS;
                    }
                    break;
                case NGE_API_STATUS.NGE_API_ERROR_RX_THREAD_LOCKED:
                    {
                        results = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    }
                    break;
                case NGE_API_STATUS.NGE_API_ERROR_NO_ACK:
                    {
                        results = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    }
                    break;
                case NGE_API_STATUS.NGE_API_ERROR_CONNECTION_FAILURE:
                    {
                        results = RFIDResults.RFID_COMM_OPEN_ERROR;
                    }
                    break;
                case NGE_API_STATUS.NGE_API_ERROR_GET_ERROR:
                    {
                        results = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    }
                    break;
                case NGE_API_STATUS.NGE_RADIO_ERROR_RECOVERY_MODE:
                    {
                        results = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    }
                    break;
                case NGE_API_STATUS.NGE_BAUDRATE_UNSUPPORTED:
                    {
                        results = RFIDResults.RFID_INVALID_BAUDRATE;
                    }
                    break;

                // Success is the only case with a side effect: it marks both connection state
                // fields as connected.
                case NGE_API_STATUS.NGE_API_STATUS_SUCCESS:
                    {
                        results = RFIDResults.RFID_API_SUCCESS;
                        connectionToReaderStatus = CONNECTION_STATE.CONNECTED;
                        this.RfidConnectionState = RfidConnectionState.CONNECTED;
                    }
                    break;
                default:
                    {
                        results = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    }
                    break;
            }
            return results;
        }

        /// <summary>
        /// Clears the enable flag on every slot from startIndex through 49 that reads as enabled,
        /// so slots left from a larger earlier channel set stop being used. For example, after
        /// three channels are written to slots 0 to 2, DisableChannels(3) covers slots 3 to 49.
        /// </summary>
        private RFIDResults DisableChannels(int startIndex)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;
            //disable other channel index
            for (int i = startIndex; i < 50; i++)
            {
                Channel ngeChannel = new Channel();
                try
                {
                    // Each slot is read first and written only when it is enabled. A failure on
                    // one slot is logged and the loop moves on to the next.
                    nGEApi.Params.Channel.Get(i, ngeChannel);
                    if (ngeChannel.Enable > 0)
                    {
                        ngeChannel.Enable = 0;
                        nGEApi.Params.Channel.Set(i, ngeChannel);
                    }
                }
                catch (Exception e)
                {
                    logger.Error("SetActiveRegion: Error while disabling channels: Index : " + i + "Frq: " + ngeChannel.FreqkHz + " " + e.Message);
                }

            }

            // The result never changes from success, so callers that test it always continue.
            return results;
        }


        /// <summary>
        /// Writes a full region configuration in this order: regulatory domain, channel slots, LBT,
        /// disabling unused slots, hop logic, on/off timing, then the NVM word. Each stage runs
        /// only if every stage before it succeeded, except that a hop logic failure still lets the
        /// timing write happen before the NVM stage is skipped.
        /// </summary>
        private RFIDResults SetActiveRegion(COMMUNICATION_STANDARDS commStdCode, REGULATORY_CONFIG_DATA regionConfig, ReaderRegion.ActiveRegionInfo regionInfo)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            try
            {
                // If setting the domain fails, all channel configuration and every later stage are
                // skipped, and the radio's previous slots stay in place.
                nGEApi.Params.RegulatorRegion.Set((UInt16)regionConfig.regulatoryDomain);
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting region regulator: " + e.Message);
            }


            #region configure channels.
            // Holds one bit per 1-based channel index, at position idx-1, marking which channels
            // are active. It becomes the low part of the NVM word, which LoadRegionConfig reads as
            // a 21-bit mask.
            BitArray pcCrcBit = new BitArray(TRUCATE_TAG_PCCRCBIT_LEN);
            // Counts the slots written. It is the next slot number while writing and, afterwards,
            // the number of active channels, which drives DisableChannels and the timing
            // exceptions.
            int channelIndex = 0;
            try
            {

                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    if (regionInfo != null)
                    {
                        // Slots are filled densely from 0 whatever the index values are. For
                        // {2,5}, slot 0 gets channelFreqList[1], slot 1 gets channelFreqList[4],
                        // and bits 1 and 4 are set.
                        foreach (int channelIdx in regionInfo.m_ChanneIndexList)
                        {
                            Channel channel = new Channel();
                            try
                            {
                                //Set active channels

                                channel.Enable = 1;
                                channel.MaxPwrValue = regionConfig.maxRFPower;
                                channel.FreqkHz = regionConfig.channelFreqList[channelIdx - 1];
                                nGEApi.Params.Channel.Set(channelIndex, channel);

                                //update PcCrcDsabled, based on channel index which has been set to true.
                                pcCrcBit[channelIdx - 1] = true;
                                channelIndex++;

                            }
                            catch (Exception e)
                            {
                                results = RFIDResults.RFID_API_PARAM_ERROR;
                                logger.Error("SetActiveRegion: Error while setting channel: " + channel.FreqkHz + " " + e.Message);
                                // The first channel that fails stops the loop, leaving earlier
                                // slots written and later ones untouched.
                                break;
                            }
                        }

                    }
                    else
                    {
                        //Set default channels.
                        try
                        {
                            // Without region info, every frequency of the regulatory table is
                            // written in order and no bitmask bit is set.
                            foreach (uint Freq in regionConfig.channelFreqList)
                            {
                                Channel channel = new Channel();
                                try
                                {
                                    //Set active channels

                                    channel.Enable = 1;
                                    channel.MaxPwrValue = regionConfig.maxRFPower;
                                    channel.FreqkHz = Freq;
                                    nGEApi.Params.Channel.Set(channelIndex, channel);

                                    channelIndex++;

                                }
                                catch (Exception e)
                                {
                                    results = RFIDResults.RFID_API_PARAM_ERROR;
                                    logger.Error("SetActiveRegion: Error while setting channel: " + channel.FreqkHz + " " + e.Message);
                                    break;
                                }
                            }

                        }
                        catch
                        (Exception e)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("SetActiveRegion: Error while setting channel(s): " + e.Message);
                        }


                    }



                }

            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting channel(s): " + e.Message);
            }

            #endregion configure channels.



            if (results == RFIDResults.RFID_API_SUCCESS)
            {

                RegLBT regLBT = new RegLBT();
                // The LBT type depends only on whether the regulatory code is JAPAN_FCC_250MW.
                // Threshold, filter bandwidth and measurement time are the same for every region.
                if (regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                {
                    regLBT.typeLBT = (byte)LBT_PERMISION.FCC_CLASS_0;
                }
                else
                {
                    regLBT.typeLBT = (byte)LBT_PERMISION.ETS_SRD;
                }
                regLBT.thrshldLBT = -74;
                regLBT.filterBWIdx = (byte)FILTER_BW.BW_600KHZ;
                regLBT.measurementTime_ms = 5;

                try
                {
                    nGEApi.Commands.NGE_setParam((ushort)NGE_PARAMETERS.NGE_PARAM_REGION_LBT, regLBT);
                }
                catch (Exception e)
                {
                    results = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("SetActiveRegion: Error while setting RegLBT: " + e.Message);
                }
                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    // Runs after the active slots are written, so channelIndex marks the first
                    // unused slot.
                    results = DisableChannels(channelIndex);
                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        HopLogic hopLogic = new HopLogic();
                        // Hop logic is written as 0 in all three region-setting paths here.
                        hopLogic.Hoplogic = 0;

                        try
                        {
                            nGEApi.Params.HopLogic.Set(hopLogic);
                        }
                        catch (Exception e)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("SetActiveRegion: Error while setting HopLogic: " + e.Message);
                        }

                        // Timing starts from the regulatory defaults and is overridden by channel
                        // count. Under ETSI 302 208, exactly 4 channels sets max on-time to 1000
                        // and a single channel uses the no-hop off-time. For the two Japan codes,
                        // a single channel sets max on-time to 4000.
                        UInt16 MsMaxOnTime = regionConfig.regulatoryChannelTiming.channelOnTime;
                        UInt16 MsMinOffTime = regionConfig.regulatoryChannelTiming.channelOffTime;
                        if (regionConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
                        {
                            if (channelIndex == 4)
                            {
                                MsMaxOnTime = 1000;
                            }
                            else if (channelIndex == 1)
                            {
                                MsMinOffTime = regionConfig.regulatoryChannelTiming.noHopchannelOffTime;
                            }
                        }

                        if (regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                        {
                            if (channelIndex == 1)
                            {

                                MsMaxOnTime = 4000;
                            }

                        }

                        try
                        {
                            RegOnOff regOnOff = new RegOnOff();
                            regOnOff.MsMaxOnTime = MsMaxOnTime;
                            regOnOff.MsMinOffTime = MsMinOffTime;
                            nGEApi.Params.RegOnOff.Set(regOnOff);
                        }
                        catch (Exception e)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + e.Message);
                        }

                        if (results == RFIDResults.RFID_API_SUCCESS)
                        {
                            try
                            {
                                //PCCRC_BITMASK, regionConfig.regulatoryDomain, IsPENDlEngineDiabled
                                byte lbyte1 = (byte)commStdCode;
                                // Packs the NVM word: the standard code goes in bits 24 to 31, and
                                // the domain is shifted left 5 inside a byte, so only its low
                                // three bits survive, landing in bits 21 to 23. The channel
                                // bitmask fills the bits below. For standard 3, domain 2 and a
                                // mask of 0x12, the word is 0x03400012.
                                byte lbyte2 = (byte)regionConfig.regulatoryDomain;
                                lbyte2 = (byte)(lbyte2 << 5);

                                // Converts the per-channel bits into the integer for the low bits
                                // of the word; LoadRegionConfig keeps only bits 0 to 20 of it.
                                uint lbyte3 = BitMaskArrayToUInt32(pcCrcBit);

                                uint _lbyte3 = (lbyte3);
                                
                                uint _compoundValue = (UInt32)lbyte1 << 24 | (UInt32)lbyte2 << 16 |_lbyte3;
                                try
                                {
                                    // The word is written, read back after a 500 ms pause and
                                    // cached in rfidGlobalData, where GetUserNVM serves it instead
                                    // of asking the radio. A failed read-back is only logged and
                                    // leaves the earlier cached value, or a new UserNVM if none
                                    // existed.
                                    nGEApi.Params.UserNVM.Set(_compoundValue);
                                    if (rfidGlobalData.UserNVM == null)
                                    {
                                        rfidGlobalData.UserNVM = new UserNVM();
                                    }
                                    System.Threading.Thread.Sleep(500);
                                    try
                                    {
                                        UserNVM nvm = new UserNVM();
                                        nGEApi.Params.UserNVM.Get(nvm);

                                        rfidGlobalData.UserNVM = new UserNVM();
                                        rfidGlobalData.UserNVM.value = nvm.value;
                                    }
                                    catch (Exception e)
                                    {

                                        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured" + e.Message);
                                    }
                                }
                                catch (Exception e)
                                {
                                    results = RFIDResults.RFID_API_PARAM_ERROR;
                                    logger.Error("Error while saving region configuration: " + e.Message);
                                }
                            }
                            catch (Exception e)
                            {
                                results = RFIDResults.RFID_API_PARAM_ERROR;
                                logger.Error("Error while saving region configuration: " + e.Message);
                            }

                        }


                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Turns on every frequency of a regulatory configuration, in the same radio order as the
        /// other overload except that unused slots are disabled before LBT. The NVM word it saves
        /// has a zero channel mask, which LoadRegionConfig treats as all channels.
        /// </summary>
        private RFIDResults SetActiveRegion(CommunicationStandard commStandard, REGULATORY_CONFIG_DATA regionConfig)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            RegulatorRegion regulatorRegion = new RegulatorRegion();
            // The domain is passed as a RegulatorRegion object here, where the other writers pass
            // it as a UInt16 directly.
            regulatorRegion.regionIdx = (UInt16)regionConfig.regulatoryDomain;
            try
            {
                nGEApi.Params.RegulatorRegion.Set(regulatorRegion);
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting region regulator: " + e.Message);
            }

            // Unlike the other overload, channel writes happen even when setting the domain
            // failed; that failure still stops every later stage.
            int channelIndex = 0;
            try
            {
                foreach (uint Freq in regionConfig.channelFreqList)
                {
                    Channel channel = new Channel();
                    try
                    {
                        channel.Enable = 1;
                        channel.MaxPwrValue = regionConfig.maxRFPower;
                        channel.FreqkHz = Freq;
                        nGEApi.Params.Channel.Set(channelIndex, channel);

                        channelIndex++;
                    }
                    catch (Exception e)
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("SetActiveRegion: Error while setting channel: " + channel.FreqkHz + " " + e.Message);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting channel(s): " + e.Message);
            }

            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                // Unused slots are disabled before LBT here. DisableChannels never fails, so this
                // order does not change which stages run.
                results = DisableChannels(channelIndex);
                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    RegLBT regLBT = new RegLBT();
                    if (regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                    {
                        regLBT.typeLBT = (byte)LBT_PERMISION.FCC_CLASS_0;
                    }
                    else
                    {
                        regLBT.typeLBT = (byte)LBT_PERMISION.ETS_SRD;
                    }
                    regLBT.thrshldLBT = -74;
                    regLBT.filterBWIdx = (byte)FILTER_BW.BW_600KHZ;
                    regLBT.measurementTime_ms = 5;

                    try
                    {
                        nGEApi.Commands.NGE_setParam((ushort)NGE_PARAMETERS.NGE_PARAM_REGION_LBT, regLBT);
                    }
                    catch (Exception e)
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("SetActiveRegion: Error while setting RegLBT: " + e.Message);
                    }

                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        HopLogic hopLogic = new HopLogic();
                        hopLogic.Hoplogic = 0;

                        try
                        {
                            nGEApi.Params.HopLogic.Set(hopLogic);
                        }
                        catch (Exception e)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("SetActiveRegion: Error while setting HopLogic: " + e.Message);
                        }

                        // Same channel-count overrides as the other overload: ETSI 302 208 with 4
                        // channels or 1 channel, and the Japan codes with 1 channel.
                        UInt16 MsMaxOnTime = regionConfig.regulatoryChannelTiming.channelOnTime;
                        UInt16 MsMinOffTime = regionConfig.regulatoryChannelTiming.channelOffTime;
                        if (regionConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
                        {
                            if (channelIndex == 4)
                            {
                                MsMaxOnTime = 1000;
                            }
                            else if (channelIndex == 1)
                            {
                                MsMinOffTime = regionConfig.regulatoryChannelTiming.noHopchannelOffTime;
                            }
                        }

                        if (regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regionConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                        {
                            if (channelIndex == 1)
                            {
                                MsMaxOnTime = 4000;
                            }
                        }

                        try
                        {
                            RegOnOff regOnOff = new RegOnOff();
                            regOnOff.MsMaxOnTime = MsMaxOnTime;
                            regOnOff.MsMinOffTime = MsMinOffTime;
                            nGEApi.Params.RegOnOff.Set(regOnOff);
                        }
                        catch (Exception e)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + e.Message);
                        }

                        if (results == RFIDResults.RFID_API_SUCCESS)
                        {
                            try
                            {
                                byte lbyte1 = (byte)commStandard.Code;
                                byte lbyte2 = (byte)regionConfig.regulatoryDomain;
                                lbyte2 = (byte)(lbyte2 << 5);

                                // No channel bits are packed, so the low 21 bits are 0. For
                                // standard 3 and domain 2 the word is 0x03400000.
                                uint _compoundValue = (UInt32)lbyte1 << 24 | (UInt32)lbyte2 << 16;
                                try
                                {
                                    nGEApi.Params.UserNVM.Set(_compoundValue);
                                    if (rfidGlobalData.UserNVM == null)
                                    {
                                        rfidGlobalData.UserNVM = new UserNVM();
                                    }
                                    // Same 500 ms pause, read-back and caching as the other
                                    // overload, with the same handling when the read fails.
                                    System.Threading.Thread.Sleep(500);
                                    try
                                    {
                                        UserNVM nvm = new UserNVM();
                                        nGEApi.Params.UserNVM.Get(nvm);

                                        rfidGlobalData.UserNVM = new UserNVM();
                                        rfidGlobalData.UserNVM.value = nvm.value;
                                    }
                                    catch (Exception e)
                                    {
                                        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured" + e.Message);
                                    }
                                }
                                catch (Exception e)
                                {
                                    results = RFIDResults.RFID_API_PARAM_ERROR;
                                    logger.Error("Error while saving region configuration: " + e.Message);
                                }
                            }
                            catch (Exception e)
                            {
                                results = RFIDResults.RFID_API_PARAM_ERROR;
                                logger.Error("Error while saving region configuration: " + e.Message);
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Lists slots 0 to 49 as a two-digit slot number, frequency and state, such as "07
        /// &lt;freq&gt; : enable". Any Enable value other than 1 prints as Disable, and a slot
        /// whose read throws is left out silently. One Channel object is reused for every read.
        /// </summary>
        public List<string> GetChannelsStatus()
        {
            List<string> channelsStatus = new List<string>();
            Channel channel = new Channel();
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    nGEApi.Params.Channel.Get(i, channel);
                    if (channel != null)
                    {
                        channelsStatus.Add(i.ToString("00") + "  " + channel.FreqkHz + " : " + (channel.Enable == 1 ? "enable" : "Disable"));
                    }
                }
                catch (Exception)
                {
                }
            }
            return channelsStatus;
        }

        /// <summary>
        /// Returns the value held in rfidGlobalData without any radio call, so it reflects only
        /// what was last stored there.
        /// </summary>
        internal RFIDResults RFID_GetGPIDebounceTime(ref uint debounceTime)
        {
            debounceTime = rfidGlobalData.DebounceTime;
            return RFIDResults.RFID_API_SUCCESS;
        }

        /// <summary>
        /// Accepts 0 to 60000 inclusive, so 60001 returns RFID_API_PARAM_OUT_OF_RANGE. An accepted
        /// value is only stored in rfidGlobalData.
        /// </summary>
        internal RFIDResults RFID_SetGPIDebounceTime(uint debounceTime)
        {
            if (debounceTime > 60000)
            {
                logger.Error("RFID_GetGPIDebounceTime:Allowed range for debounceTimeMilliseconds is 0 - 60000 Ms");
                return RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }
            rfidGlobalData.DebounceTime = debounceTime;
            return RFIDResults.RFID_API_SUCCESS;
        }

        /// <summary>
        /// Fills userNVM from the cache when it holds a nonzero value. Otherwise it reads the radio
        /// and caches the result, making up to 10 attempts back to back before reporting the region
        /// as not configured.
        /// </summary>
        private RFIDResults GetUserNVM(UserNVM userNVM)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;
            // A cached value of 0 counts as absent, so an unconfigured radio is asked again on
            // every call.
            if (rfidGlobalData.UserNVM != null && rfidGlobalData.UserNVM.value > 0)
            {
                logger.Info("Take user NVM from Global table:" + rfidGlobalData.UserNVM.value);
                userNVM.value = rfidGlobalData.UserNVM.value;
                return results;
            }
            int retryCount = 0;
            retryCount = 0;
            for (; ; )
            {
                try
                {
                    nGEApi.Params.UserNVM.Get(userNVM);
                    logger.Info("Get user NVM from Radio:" + userNVM.value);
                    rfidGlobalData.UserNVM = new UserNVM();
                    rfidGlobalData.UserNVM.value = userNVM.value;
                    break;
                }
                catch (Exception e)
                {
                    retryCount++;
                    logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.Retry Count:" + retryCount);
                    // There is no delay between retries. The tenth failure in a row ends the loop
                    // with RFID_READER_REGION_NOT_CONFIGURED and leaves userNVM unchanged.
                    if (retryCount == 10)
                    {

                        results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;

                        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured:" + e.Message);
                        break;
                    }
                    continue;

                }

            }
            return results;
        }


        /// <summary>
        /// Restores the region saved in NVM by unpacking the word SetActiveRegion wrote, then
        /// sending the domain, hop logic, channel slots, LBT and on/off timing again, without
        /// rewriting NVM. Missing or unusable data is reported by throwing rather than by return
        /// code, and PostConnectInitialize catches those exceptions.
        /// </summary>
        private RFIDResults LoadRegionConfig()
        {
            logger.Info("LoadRegionConfig.");

            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            UInt32 value = 0;


            UserNVM userNVM = new UserNVM();

            results = GetUserNVM(userNVM);
            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                value = userNVM.value;
            }

            else
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                throw new Exception("Reader egion not configured.");
            }

            // A word of 0 means no region was ever saved.
            if (value == 0)
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                throw new Exception("Error while getting saved region configuration from NVRAM or Region not configured.");
            }
            // Parse Value
            byte lbyte1 = (byte)((value & 0xff000000) >> 24);         // read upper 8 bits
            // A standard code of 0 in the top byte counts as unspecified. The saved domain bits
            // are never read; both configurations are looked up from the standard code alone.
            if (lbyte1 < 1)
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                throw new Exception("CommunicationsStandard_Unspecified: Region not configured.");
            }

            COMMUNICATION_STANDARDS commStdCode = (COMMUNICATION_STANDARDS)lbyte1;
            REGION_CONFIG_DATA regionConfigData = RegionConfig.RegionConfiguration.FirstOrDefault(config => config.commStnds == commStdCode);
            REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.GetRegulatoryConfig(commStdCode);
            // A matched region configuration whose region code is 0 is treated as not configured.
            if ((byte)regionConfigData.regionCode == 0)
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                throw new Exception("Region not configured");
            }

            results = RFIDResults.RFID_API_SUCCESS;

            // lower 21 bits hold the enabled channels
            uint channelMask = value & 0x1FFFFF;

            try
            {
                nGEApi.Params.RegulatorRegion.Set((UInt16)regulatoryConfig.regulatoryDomain);
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting region regulator: " + e.Message);
            }

            HopLogic hopLogic = new HopLogic();
            hopLogic.Hoplogic = 0;
            try
            {
                nGEApi.Params.HopLogic.Set(hopLogic);
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting HopLogic: " + e.Message);
            }

            int channelIndex = 0;
            // The mask is used only when the regulatory configuration allows hop channel
            // configuration and at least one bit is set. Otherwise all noOfChannels frequencies
            // are written.
            bool useChannelMask = regulatoryConfig.hop_channel_Configurable && channelMask != 0;
            for (int i = 0; i < regulatoryConfig.noOfChannels; i++)
            {
                // Bit 0 of the shifting mask belongs to table entry i. A mask of 0x12 turns on
                // entries 1 and 4, which land in slots 0 and 1, mirroring how the three-argument
                // SetActiveRegion set the bits.
                if (!useChannelMask || (channelMask & 1) != 0)
                {
                    Channel channel = new Channel();
                    try
                    {
                        //Set active channels
                        channel.Enable = 1;
                        channel.MaxPwrValue = regulatoryConfig.maxRFPower;
                        channel.FreqkHz = regulatoryConfig.channelFreqList[i];
                        nGEApi.Params.Channel.Set(channelIndex, channel);

                        channelIndex++;
                    }
                    catch (Exception e)
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("SetActiveRegion: Error while setting channel: " + channel.FreqkHz + " " + e.Message);
                        break;
                    }
                }
                // The mask shifts on every pass, including skipped entries, so its bit position
                // stays aligned with i.
                channelMask >>= 1;
            }

            // The channel loop runs even if the domain or hop logic write failed; such a failure
            // skips disabling, LBT and timing here.
            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                // This result is overwritten by the LBT outcome, and DisableChannels always
                // returns success anyway.
                results = DisableChannels(channelIndex);

                RegLBT regLBT = new RegLBT();
                if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                {
                    regLBT.typeLBT = (byte)LBT_PERMISION.FCC_CLASS_0;
                }
                else
                {
                    regLBT.typeLBT = (byte)LBT_PERMISION.ETS_SRD;
                }
                regLBT.thrshldLBT = -74;
                regLBT.filterBWIdx = (byte)FILTER_BW.BW_600KHZ;
                regLBT.measurementTime_ms = 5;

                try
                {
                    nGEApi.Commands.NGE_setParam((ushort)NGE_PARAMETERS.NGE_PARAM_REGION_LBT, regLBT);
                }
                catch (Exception e)
                {
                    results = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("SetActiveRegion: Error while setting RegLBT: " + e.Message);
                }

                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    // Same channel-count timing overrides as SetActiveRegion, based on the number
                    // of slots actually written.
                    UInt16 MsMaxOnTime = regulatoryConfig.regulatoryChannelTiming.channelOnTime;
                    UInt16 MsMinOffTime = regulatoryConfig.regulatoryChannelTiming.channelOffTime;
                    if (regulatoryConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
                    {
                        if (channelIndex == 4)
                        {
                            MsMaxOnTime = 1000;
                        }
                        else if (channelIndex == 1)
                        {
                            MsMinOffTime = regulatoryConfig.regulatoryChannelTiming.noHopchannelOffTime;
                        }
                    }

                    if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
                    {
                        if (channelIndex == 1)
                        {
                            MsMaxOnTime = 4000;
                        }
                    }

                    try
                    {
                        RegOnOff regOnOff = new RegOnOff();
                        regOnOff.MsMaxOnTime = MsMaxOnTime;
                        regOnOff.MsMinOffTime = MsMinOffTime;
                        nGEApi.Params.RegOnOff.Set(regOnOff);
                    }
                    catch (Exception e)
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + e.Message);
                    }
                }
            }
            return results;
        }

        #endregion
    }
}
