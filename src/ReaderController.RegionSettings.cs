/*
 * Reads, checks and programs the reader's region setup on the radio through ngeApi, using a 32-bit
 * user NVM word as the saved record of that setup. The word carries the communication-standard
 * code in its top byte, the regulatory domain in bits 21-23 and a channel mask in the low 21 bits.
 * ReadUserNvm fetches the word once and caches it in globalData.UserNVM, and both Apply methods
 * refresh that cache after writing. RFID_GetActiveRegionStandardInfo decodes the word,
 * RFID_SetFrequencySetting checks a caller's channel list against it and passes it to
 * ApplyActiveRegion, and LoadRegionConfig replays the saved word onto the radio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zebra.NGE.API;
using rfid.api;


partial class ReaderController
{
  /// <summary>
  /// Decodes the saved NVM word into the description of the active communication standard and also
  /// stores it in globalData.ActiveCommunicationStandardInfo. The caller must pass a non-null
  /// object, which is only used as a presence check and is then replaced by the matching entry from
  /// RFID_GetRegionStandardList. If no entry has a matching name, the ref argument ends up null
  /// even though the result is success.
  /// </summary>
  public RFIDResults RFID_GetActiveRegionStandardInfo(ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    try
    {
      // The null check is what turns a missing argument into RFID_API_PARAM_ERROR. All later steps
      // are gated on the error code staying at success.
      if (communicationStandardInfo == null)
      {
        RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("CurrentActiveRegionStandardInfo is NULL");

      }
      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {
        Zebra.NGE.API.UserNVM userNVM = new Zebra.NGE.API.UserNVM();
        // ReadUserNvm may answer from the cached globalData.UserNVM without touching the radio, so
        // this reflects the last value read or written by this controller.
        RFID_ErrorCode = ReadUserNvm(userNVM);
        UInt32 nvmRegion = 0;
        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {
          nvmRegion = userNVM.value;
        }
        else
        {
          RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
          logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
        }
        // A stored word of 0 means nothing was ever saved. This check also catches a successful
        // read that returned 0, which ReadUserNvm does not reject.
        if (nvmRegion == 0)
        {
          RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
          logger.Error("Region not configured.");
        }

        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {
          // The top byte of the word is the communication-standard code. For example, 0x03400005
          // gives 3 here.
          Byte commStdCode = (Byte)((nvmRegion & 0xFF000000) >> 24);
          if (commStdCode < 1)
          {
            RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            logger.Error("CommunicationsStandard_Unspecified: Region not configured.");
          }
          if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
          {
            COMMUNICATION_STANDARDS commStandardCode = (COMMUNICATION_STANDARDS)commStdCode;
            // Lookup chain: the standard code gives a REGION_CONFIG_DATA, its regionCode gives the
            // NGERegion, and that region's StandardLists gives the standard's display name. The
            // name is then used to pick the entry from RFID_GetRegionStandardList.
            REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault(e => e.commStnds == commStandardCode);
            NGERegion regions = RegionConfig.NGERegionInfo.FirstOrDefault(e => e.RegionCode == regionConfig.regionCode);
            CommunicationStandard communicationStandards = regions.StandardLists.FirstOrDefault(e => e.Code == commStandardCode);
            ReaderRegion.CommunicationStandardInfo[] info = null;
            // RFID_GetRegionStandardList fills info by ref. When it leaves info null or empty,
            // neither the ref argument nor the global is changed, and the method still returns
            // success.
            RFID_GetRegionStandardList(regions.RegionName, ref info);
            if (info != null && info.Length > 0)
            {
              communicationStandardInfo = info.FirstOrDefault(e => e.InfoStandardName == communicationStandards.Name);
              this.globalData.ActiveCommunicationStandardInfo = new ReaderRegion.CommunicationStandardInfo();
              this.globalData.ActiveCommunicationStandardInfo = communicationStandardInfo;
            }

          }
        }
      }
    }
    catch (Exception ex)
    {
      // Any exception in the lookup chain, such as a null region from FirstOrDefault, is logged
      // and rethrown as a new plain Exception. The original exception object is not attached; only
      // its message reaches the log.
      logger.Error("RFID_GetActiveRegionStandardInfo: Faild to get active region standard List.Error: " + ex.Message);
      throw new Exception("RFID_GetRegionStandardList: Faild to get active region standard Lis.");
    }
    return RFID_ErrorCode;
  }

  /// <summary>
  /// Applies a caller-chosen set of channels to the active region and returns an RFIDResults code
  /// rather than throwing for bad input. Channel indexes are 1-based positions in the active
  /// standard's InfoChannelIndexList. Only after a full success is the reader re-initialised, its
  /// capabilities pushed and the global data reset.
  /// </summary>
  public RFIDResults RFID_SetFrequencySetting(Byte enableFrequencyHopping, int[] channelIndexList)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;

    try
    {
      if (channelIndexList == null || channelIndexList.Length < 1)
      {
        RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("ChannelTable is NULL");
      }
      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {
        ReaderRegion.CommunicationStandardInfo CurrentActiveRegionStandardInfo = new ReaderRegion.CommunicationStandardInfo();
        // The active standard is re-read from NVM, or from the cache, so validation uses whatever
        // is currently saved rather than any caller-held copy.
        RFID_ErrorCode = RFID_GetActiveRegionStandardInfo(ref CurrentActiveRegionStandardInfo);

        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {
          // When the standard does not allow hopping configuration, every channel list is
          // rejected, including a single-channel one.
          if (CurrentActiveRegionStandardInfo.IsHoppingConfigurable == false)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Hopping is not configurable");
          }
          else if ((channelIndexList.Length > CurrentActiveRegionStandardInfo.InfoChannelIndexList.Length || channelIndexList.Length == 0))
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Number of channels (iNumChannels) is invalid");
          }
          else
          {
            // Each entry must lie in 1..totalChannelCount and appear only once. With 4 channels,
            // {1,3} passes, while {0}, {5} and {2,2} all set RFID_API_PARAM_ERROR. The inner break
            // only leaves the duplicate scan, but the error code stays set, so nothing is applied.
            var totalChannelCount = CurrentActiveRegionStandardInfo.InfoChannelIndexList.Length;
            for (int i = 0; i < channelIndexList.Length; ++i)
            {
              if (channelIndexList[i] > totalChannelCount || channelIndexList[i] <= 0)
              {
                RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("ChannelList is invalid");
                break;

              }
              for (int j = i + 1; j < channelIndexList.Length; ++j)
              {
                if (channelIndexList[i] == channelIndexList[j])
                {
                  RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                  logger.Error("ChannelList is invalid: duplicate Channel index");
                  break;
                }
              }
            }
          }
          if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
          {
            // The active region object is modified and passed on to ApplyActiveRegion. A null
            // result, or one without a RegionName, yields RFID_API_PARAM_ERROR.
            ReaderRegion.ActiveRegionInfo activeRegion = RFID_GetActiveRegionInfo();
            if (activeRegion != null && !string.IsNullOrEmpty(activeRegion.RegionName))
            {
              // The name-based lookups walk back from the standard's display name to its
              // CommunicationStandard code and then to the REGULATORY_CONFIG_DATA. That config
              // supplies the frequency table, power and timing used by ApplyActiveRegion.
              var regions = RegionConfig.NGERegionInfo.FirstOrDefault(e => e.RegionName == CurrentActiveRegionStandardInfo.RegionName);
              var communicationStandards = regions.StandardLists.FirstOrDefault(e => e.Name == CurrentActiveRegionStandardInfo.InfoStandardName);
              REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault(e => e.commStnds == communicationStandards.Code);
              REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault(e => e.regulatoryCode == regionConfig.ngeRegulatoryCode);

              if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
              {
                activeRegion.ActiveChannelIndexList = channelIndexList;
                // Hopping is marked on only when more than one channel is chosen. A single entry
                // such as {2} leaves ActiveHoppingOn false.
                activeRegion.ActiveHoppingOn = channelIndexList.Length > 1 ? true : false;
                RFID_ErrorCode = ApplyActiveRegion(communicationStandards.Code, regulatoryConfig, activeRegion);
              }
            }
            else
            {
              RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            }

          }
        }
      }
    }
    catch (Exception ex)
    {
      logger.Error("RFID_SetFrequencySetting: Faild to set Frequency Setting.Error: " + ex.Message);
      throw new Exception("RFID_SetFrequencySetting: Faild to set Frequency Setting.");
    }
    if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
    {
      // These calls sit outside the try block, so any exception they raise propagates unwrapped to
      // the caller. They run only after the new configuration was saved successfully.
      InitializeReader();
      PushCapabilities();
      ResetGlobalData();
    }
    return RFID_ErrorCode;
  }


  /// <summary>
  /// Clears the Enable flag on every radio channel slot from startIndex through 49, reading each
  /// slot first and writing only those that are enabled. A failure on one slot is logged and the
  /// loop moves on. The method always returns RFID_API_SUCCESS, and when startIndex is 50 or more
  /// it does nothing.
  /// </summary>
  private RFIDResults DisableChannelsFrom(int startIndex)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    for (int i = startIndex; i < 50; i++)
    {
      Zebra.NGE.API.Channel ch = new Zebra.NGE.API.Channel();
      try
      {
        ngeApi.Params.Channel.Get(i, ch);
        if (ch.Enable > 0)
        {
          ch.Enable = 0;
          ngeApi.Params.Channel.Set(i, ch);
        }
      }
      catch (System.Exception ex)
      {
        logger.Error("SetActiveRegion: Error while disabling channels: Index : " + i.ToString() + "Frq: " + ch.FreqkHz.ToString() + " " + ex.Message);
      }
    }
    return RFID_ErrorCode;
  }


  /// <summary>
  /// Programs the radio for one regulatory config and persists the choice to user NVM. The order
  /// is: regulator region, chosen channels in slots 0 upward, LBT, disabling the remaining slots,
  /// hop logic, on/off timing, then the NVM write and read-back. A failure in any step before the
  /// NVM write stops the chain at the next success check. When activeRegionInfo is null, every
  /// frequency in the config is enabled and the saved channel mask is 0.
  /// </summary>
  private RFIDResults ApplyActiveRegion(COMMUNICATION_STANDARDS commStandardCode, REGULATORY_CONFIG_DATA regulatoryConfig, ReaderRegion.ActiveRegionInfo activeRegionInfo)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    try
    {
      // If setting the regulator region fails, the error code skips channel programming and
      // everything after it.
      ngeApi.Params.RegulatorRegion.Set((UInt16)regulatoryConfig.regulatoryDomain);
    }
    catch (System.Exception ex)
    {
      RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
      logger.Error("SetActiveRegion: Error while setting region regulator: " + ex.Message);
    }

    // channelBits records which 1-based channel indexes were enabled. Index i sets bit i-1, so a
    // list {1,3} sets bits 0 and 2. The 21 bits match the width of the mask field that
    // LoadRegionConfig reads back.
    BitArray channelBits = new BitArray(21);
    // index counts the programmed slots. It becomes the first slot to disable and also the channel
    // count that the timing rules below test.
    int index = 0;
    try
    {

      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {
        if (activeRegionInfo != null)
        {
          foreach (int i in activeRegionInfo.ActiveChannelIndexList)
          {
            Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
            try
            {
              region_channel_params.Enable = 1;
              region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
              // Channel indexes are 1-based, so index 1 selects channelFreqList[0]. Channels are
              // written to consecutive slots 0, 1, 2 and so on, whatever their index values.
              region_channel_params.FreqkHz = regulatoryConfig.channelFreqList[i - 1];
              ngeApi.Params.Channel.Set(index, region_channel_params);
              channelBits[i - 1] = true;
              index++;
            }
            catch (System.Exception ex)
            {
              RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
              logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
              break;
            }
          }
        }
        else
        {
          try
          {
            {
              // With no active region info, every frequency in the config goes into consecutive
              // slots. channelBits stays all false, so a mask of 0 is saved, which
              // LoadRegionConfig later treats as "all channels".
              foreach (uint channelFreq in regulatoryConfig.channelFreqList)
              {
                Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
                try
                {
                  region_channel_params.Enable = 1;
                  region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
                  region_channel_params.FreqkHz = channelFreq;
                  ngeApi.Params.Channel.Set(index, region_channel_params);
                  index++;
                }
                catch (System.Exception ex)
                {
                  RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                  logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
                  break;
                }
              }
            }

          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting channel(s): " + ex.Message);
          }
        }
      }
    }
    catch (System.Exception ex)
    {
      RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
      logger.Error("SetActiveRegion: Error while setting channel(s): " + ex.Message);
    }

    if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
    {
      Zebra.NGE.API.RegLBT regLBT = new Zebra.NGE.API.RegLBT();
      // LBT type 1 is used only for JAPAN_FCC_250MW; every other code gets type 0. The threshold,
      // filter index and 5 ms measurement time are the same fixed values for all regions.
      if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
      {
        regLBT.typeLBT = 1;
      }
      else
      {
        regLBT.typeLBT = 0;
      }
      regLBT.thrshldLBT = -74;
      regLBT.filterBWIdx = 3;
      regLBT.measurementTime_ms = 5;

      try
      {
        ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REG_LBT_CFG, regLBT);
      }
      catch (System.Exception ex)
      {
        RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("SetActiveRegion: Error while setting RegLBT: " + ex.Message);
      }
      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {

        // Slots from index up to 49 are cleared so that channels left over from an earlier, larger
        // configuration stop being used.
        RFID_ErrorCode = DisableChannelsFrom(index);

        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {
          Zebra.NGE.API.HopLogic HopLogicValues = new Zebra.NGE.API.HopLogic();
          HopLogicValues.Hoplogic = 0;
          // A hop logic failure sets the error code but does not skip the on/off timing step. It
          // does prevent the NVM write.
          try
          {
            ngeApi.Params.HopLogic.Set(HopLogicValues);
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting HopLogic: " + ex.Message);
          }

          // Timing starts from the config's on and off times and is then overridden by channel
          // count. For ETSI 302 208, exactly 4 channels set the maximum on-time to 1000 ms, and a
          // single channel uses noHopchannelOffTime as the minimum off-time. For both Japan codes,
          // a single channel sets the maximum on-time to 4000 ms.
          ushort MaxOn = regulatoryConfig.regulatoryChannelTiming.channelOnTime;
          ushort MinOff = regulatoryConfig.regulatoryChannelTiming.channelOffTime;
          if (regulatoryConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
          {
            if (index == 4)
            {
              MaxOn = 1000; //only in this case different parameter, on time as 1000 ms.
            }
            else if (index == 1)
            {
              MinOff = regulatoryConfig.regulatoryChannelTiming.noHopchannelOffTime;
            }
          }

          if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
          {
            if (index == 1)
            {
              MaxOn = 4000;
            }
          }

          try
          {
            Zebra.NGE.API.RegOnOff RegOnOffValues = new Zebra.NGE.API.RegOnOff();
            RegOnOffValues.MsMaxOnTime = MaxOn;
            RegOnOffValues.MsMinOffTime = MinOff;
            ngeApi.Params.RegOnOff.Set(RegOnOffValues);
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + ex.Message);
          }

          if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
          {
            try
            {
              // Packs the saved word. The standard code goes into bits 24-31, the domain (kept in
              // a byte after the shift by 5, so only its low 3 bits survive) into bits 21-23, and
              // the channel mask into the low bits. For example, standard 3, domain 2 and channels
              // {1,3} give 0x03000000 | 0x400000 | 0x5 = 0x03400005.
              Byte commStandardCodeByte = (Byte)commStandardCode;
              Byte regulatoryDomain = (Byte)regulatoryConfig.regulatoryDomain;
              regulatoryDomain <<= 5;
              UInt32 channelMask = BitArrayToUInt32(channelBits);
              UInt32 userNVMValue = (UInt32)((commStandardCodeByte << 24) | (regulatoryDomain << 16) | channelMask);

              try
              {
                // After the write, the code waits 500 ms and reads the value back into
                // globalData.UserNVM. Later ReadUserNvm calls then return what the radio reports.
                // A failed read-back is only logged and does not change the result.
                ngeApi.Params.UserNVM.Set(userNVMValue);
                if (this.globalData.UserNVM == null)
                {
                  this.globalData.UserNVM = new Zebra.NGE.API.UserNVM();
                }
                System.Threading.Thread.Sleep(500);
                try
                {
                  Zebra.NGE.API.UserNVM NVM = new Zebra.NGE.API.UserNVM();
                  ngeApi.Params.UserNVM.Get(NVM);
                  this.globalData.UserNVM = new Zebra.NGE.API.UserNVM();
                  this.globalData.UserNVM.value = NVM.value;
                }
                catch (System.Exception ex)
                {
                  logger.Error("Error while getting saved region configuration from NVRAM or Region not configured" + ex.Message);
                }
              }
              catch (System.Exception ex)
              {
                RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error while saving region configuration: " + ex.Message);
              }

            }
            catch (System.Exception ex)
            {
              RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
              logger.Error("Error while saving region configuration: " + ex.Message);
            }
          }

        }
      }
    }
    return RFID_ErrorCode;
  }

  /// <summary>
  /// Fills userNVM with the saved region word. If the cache in globalData.UserNVM holds a non-zero
  /// value, that value is returned without touching the radio. Otherwise the radio is read up to 10
  /// times, and the first successful value, even 0, is cached. Ten consecutive failures give
  /// RFID_READER_REGION_NOT_CONFIGURED. Because a cached 0 fails the cache check, the next call
  /// reads the radio again.
  /// </summary>
  private RFIDResults ReadUserNvm(Zebra.NGE.API.UserNVM userNVM)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    if (this.globalData.UserNVM != null && this.globalData.UserNVM.value > 0)
    {
      logger.Info("Take user NVM from Global table:" + this.globalData.UserNVM.value.ToString());
      userNVM.value = this.globalData.UserNVM.value;
      return RFID_ErrorCode;
    }
    int i = 0;
    // i counts only failures; a successful read leaves the loop through the break.
    for (; i < 10;)
    {

      try
      {

        ngeApi.Params.UserNVM.Get(userNVM);
        logger.Info("Get user NVM from Radio:" + userNVM.value.ToString());
        this.globalData.UserNVM = new Zebra.NGE.API.UserNVM();
        this.globalData.UserNVM.value = userNVM.value;
        break;
      }
      catch (System.Exception ex)
      {
        i++;
        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.Retry Count:" + i.ToString());
        if (i == 10)
        {
          RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
          logger.Error("Error while getting saved region configuration from NVRAM or Region not configured:" + ex.Message);
          break;
        }
      }
    }
    return RFID_ErrorCode;
  }

  /// <exception>Raises Exception</exception>
  /// <returns>RFIDResults</returns>
  private RFIDResults LoadRegionConfig()
  {
    logger.Info("LoadRegionConfig.");
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    UInt32 nvmRegion = 0;


    Zebra.NGE.API.UserNVM userNVM = new Zebra.NGE.API.UserNVM();
    // Reuses the cached word when present, so a value saved earlier by ApplyActiveRegion in this
    // session is applied without another radio read.
    RFID_ErrorCode = ReadUserNvm(userNVM);

    if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
    {
      nvmRegion = userNVM.value;
    }
    else
    {
      ReaderRegion.ActiveRegionInfo RegionInfo = new ReaderRegion.ActiveRegionInfo();
      RegionInfo.ActiveRegionName = RegionConfig.NGERegionInfo[0].RegionName;
      RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
      throw new System.Exception("Reader egion not configured.");
    }


    if (nvmRegion == 0)
    {
      RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
      throw new System.Exception("Error while getting saved region configuration from NVRAM or Region not configured.");
    }


    /*CommunicationsStandard_t  8 bit */
    Byte commStdCode = (Byte)((nvmRegion & 0xFF000000) >> 24);
    if (commStdCode < 1)
    {
      RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      throw new System.Exception("CommunicationsStandard_Unspecified: Region not configured.");
    }
    COMMUNICATION_STANDARDS commStandardCode = (COMMUNICATION_STANDARDS)commStdCode;
    REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault(e => e.commStnds == commStandardCode);
    // The regulatory config comes from RegionConfig.GetRegulatoryConfig. The other methods instead
    // reach it through name or code lookups.
    REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.GetRegulatoryConfig(commStandardCode);

    if ((Byte)regionConfig.regionCode == 0)
    {
      RFID_ErrorCode = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
      throw new System.Exception("Region not configured");
    }
    else
    {
      //done checking. All good
      RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    }

    if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
    {
      // The low 21 bits are the channel mask, where bit k selects channelFreqList[k]. Example:
      // 0x03400005 gives mask 0b101.
      UInt32 channelMask = nvmRegion & 0x1FFFFF;


      try
      {
        // A failure here or in the hop logic step sets the error code, but channel programming
        // below still runs. The later success check then skips LBT and timing.
        ngeApi.Params.RegulatorRegion.Set((ushort)regulatoryConfig.regulatoryDomain);
      }
      catch (System.Exception ex)
      {
        RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("SetActiveRegion: Error while setting region regulator: " + ex.Message);
      }

      Zebra.NGE.API.HopLogic HopLogicValues = new Zebra.NGE.API.HopLogic();
      HopLogicValues.Hoplogic = 0;
      try
      {
        ngeApi.Params.HopLogic.Set(HopLogicValues);
      }
      catch (System.Exception ex)
      {
        RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("SetActiveRegion: Error while setting HopLogic: " + ex.Message);
      }


      int index = 0;
      // Channels are taken from the mask only when the config allows hop channel configuration and
      // the mask is non-zero. A mask of 0, or a config that does not allow it, enables all
      // noOfChannels frequencies.
      if (regulatoryConfig.hop_channel_Configurable)
      {
        if (channelMask != 0)
        {
          // The mask is tested at bit 0 and shifted right once per channel, so set bits are mapped
          // to frequencies in order. With mask 0b101 and 3 channels, channels 0 and 2 go into
          // slots 0 and 1, and index ends at 2.
          for (int i = 0; i < regulatoryConfig.noOfChannels; ++i)
          {
            if ((channelMask & 0x0001) != 0)
            {
              Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
              try
              {
                region_channel_params.Enable = 1;
                region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
                region_channel_params.FreqkHz = regulatoryConfig.channelFreqList[i];
                ngeApi.Params.Channel.Set(index, region_channel_params);
                index++;
              }
              catch (System.Exception ex)
              {
                RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
                break;
              }
            }
            channelMask >>= 1;
          }
        }
        else
        {
          for (int i = 0; i < regulatoryConfig.noOfChannels; ++i)
          {
            Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
            try
            {
              region_channel_params.Enable = 1;
              region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
              region_channel_params.FreqkHz = regulatoryConfig.channelFreqList[i];
              ngeApi.Params.Channel.Set(index, region_channel_params);
              index++;

            }
            catch (System.Exception ex)
            {
              RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
              logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
              break;
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < regulatoryConfig.noOfChannels; ++i)
        {
          Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
          try
          {
            region_channel_params.Enable = 1;
            region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
            region_channel_params.FreqkHz = regulatoryConfig.channelFreqList[i];
            ngeApi.Params.Channel.Set(index, region_channel_params);
            index++;
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
            break;
          }
        }
      }


      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {
        // DisableChannelsFrom always reports success, and the LBT step below overwrites its result
        // anyway.
        RFID_ErrorCode = DisableChannelsFrom(index);

        Zebra.NGE.API.RegLBT regLBT = new Zebra.NGE.API.RegLBT();
        if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
        {
          regLBT.typeLBT = 1;
        }
        else
        {
          regLBT.typeLBT = 0;
        }
        regLBT.thrshldLBT = -74;
        regLBT.filterBWIdx = 3;
        regLBT.measurementTime_ms = 5;

        try
        {
          ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REG_LBT_CFG, regLBT);
        }
        catch (System.Exception ex)
        {
          RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
          logger.Error("SetActiveRegion: Error while setting RegLBT: " + ex.Message);
        }

        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {

          // These timing overrides are the same channel-count rules used in ApplyActiveRegion.
          // Here index is the number of slots just programmed from the saved mask.
          ushort MaxOn = regulatoryConfig.regulatoryChannelTiming.channelOnTime;
          ushort MinOff = regulatoryConfig.regulatoryChannelTiming.channelOffTime;

          if (regulatoryConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
          {
            if (index == 4)
            {
              MaxOn = 1000; //only in this case different parameter, on time as 1000 ms.
            }
            else if (index == 1)
            {
              MinOff = regulatoryConfig.regulatoryChannelTiming.noHopchannelOffTime;
            }
          }
          if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
          {
            if (index == 1)
            {
              MaxOn = 4000;
            }
          }

          try
          {
            Zebra.NGE.API.RegOnOff RegOnOffValues = new Zebra.NGE.API.RegOnOff();
            RegOnOffValues.MsMaxOnTime = MaxOn;
            RegOnOffValues.MsMinOffTime = MinOff;
            ngeApi.Params.RegOnOff.Set(RegOnOffValues);
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + ex.Message);
          }
        }
      }
    }
    return RFID_ErrorCode;
  }


  /// <summary>
  /// Programs every frequency of the regulatory config into consecutive slots, then applies the
  /// same disable, LBT, hop logic and timing steps as ApplyActiveRegion before saving the NVM word.
  /// Unlike ApplyActiveRegion, it passes the regulator region as a RegulatorRegion object with
  /// regionIdx set, and it takes the standard code from the CommunicationStandard argument.
  /// </summary>
  private RFIDResults ApplyRegionStandard(CommunicationStandard commStandard, REGULATORY_CONFIG_DATA regulatoryConfig)
  {
    RFIDResults RFID_ErrorCode = RFIDResults.RFID_API_SUCCESS;
    Zebra.NGE.API.RegulatorRegion RegulatorRegionValue = new Zebra.NGE.API.RegulatorRegion();
    RegulatorRegionValue.regionIdx = (ushort)regulatoryConfig.regulatoryDomain;
    try
    {
      ngeApi.Params.RegulatorRegion.Set(RegulatorRegionValue);
    }
    catch (System.Exception ex)
    {
      RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
      logger.Error("SetActiveRegion: Error while setting region regulator: " + ex.Message);
    }

    int index = 0;
    try
    {
      foreach (uint channelFreq in regulatoryConfig.channelFreqList)
      {
        Zebra.NGE.API.Channel region_channel_params = new Zebra.NGE.API.Channel();
        try
        {
          region_channel_params.Enable = 1;
          region_channel_params.MaxPwrValue = regulatoryConfig.maxRFPower;
          region_channel_params.FreqkHz = channelFreq;
          ngeApi.Params.Channel.Set(index, region_channel_params);
          index++;
        }
        catch (System.Exception ex)
        {
          RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
          logger.Error("SetActiveRegion: Error while setting channel: " + region_channel_params.FreqkHz.ToString() + " " + ex.Message);
          break;
        }
      }
    }
    catch (System.Exception ex)
    {
      RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
      logger.Error("SetActiveRegion: Error while setting channel(s): " + ex.Message);
    }

    if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
    {
      // Slots after the last programmed frequency are cleared before LBT is configured.
      // ApplyActiveRegion does these two steps in the opposite order.
      RFID_ErrorCode = DisableChannelsFrom(index);

      if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
      {
        Zebra.NGE.API.RegLBT regLBT = new Zebra.NGE.API.RegLBT();
        if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
        {
          regLBT.typeLBT = 1;
        }
        else
        {
          regLBT.typeLBT = 0;
        }
        regLBT.thrshldLBT = -74;
        regLBT.filterBWIdx = 3;
        regLBT.measurementTime_ms = 5;

        try
        {
          ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REG_LBT_CFG, regLBT);
        }
        catch (System.Exception ex)
        {
          RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
          logger.Error("SetActiveRegion: Error while setting RegLBT: " + ex.Message);
        }
        if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
        {
          Zebra.NGE.API.HopLogic HopLogicValues = new Zebra.NGE.API.HopLogic();
          HopLogicValues.Hoplogic = 0;
          try
          {
            ngeApi.Params.HopLogic.Set(HopLogicValues);
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting HopLogic: " + ex.Message);
          }

          // The channel-count timing rules here depend on the full size of channelFreqList,
          // because every frequency in the config was programmed.
          ushort MaxOn = regulatoryConfig.regulatoryChannelTiming.channelOnTime;
          ushort MinOff = regulatoryConfig.regulatoryChannelTiming.channelOffTime;
          if (regulatoryConfig.regulatoryDomain == REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD)
          {
            if (index == 4)
            {
              MaxOn = 1000; //only in this case different parameter, on time as 1000 ms.
            }
            else if (index == 1)
            {
              MinOff = regulatoryConfig.regulatoryChannelTiming.noHopchannelOffTime;
            }
          }

          if (regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_LBT || regulatoryConfig.regulatoryCode == NGE_REGUALTORY_CODE.JAPAN_FCC_250MW)
          {
            if (index == 1)
            {
              MaxOn = 4000;
            }
          }

          try
          {
            Zebra.NGE.API.RegOnOff RegOnOffValues = new Zebra.NGE.API.RegOnOff();
            RegOnOffValues.MsMaxOnTime = MaxOn;
            RegOnOffValues.MsMinOffTime = MinOff;
            ngeApi.Params.RegOnOff.Set(RegOnOffValues);
          }
          catch (System.Exception ex)
          {
            RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("SetActiveRegion: Error while setting Channel On/Off Configuration: " + ex.Message);
          }

          if (RFIDResults.RFID_API_SUCCESS == RFID_ErrorCode)
          {
            try
            {
              // The standard code and domain are packed into bits 24-31 and 21-23, as in
              // ApplyActiveRegion.
              Byte commStandardCodeByte = (Byte)commStandard.Code;
              Byte regulatoryDomain = (Byte)regulatoryConfig.regulatoryDomain;
              regulatoryDomain <<= 5;
              Byte[] channelMaskBytes = new byte[3];

              UInt32 channelMask = 0;
              channelMask = (UInt16)((channelMaskBytes[0] & 0x00FF) | ((channelMaskBytes[1] & 0xFF) << 8));
              if (channelMaskBytes[2] > 0)
              {
                commStandardCodeByte = (Byte)(commStandardCodeByte | channelMaskBytes[2] & 0x1F);
              }
              UInt32 userNVMValue = (UInt32)((commStandardCodeByte << 24) | (regulatoryDomain << 16) | channelMask);

              try
              {
                // The 500 ms wait and read-back refresh the cached globalData.UserNVM, just as
                // they do in ApplyActiveRegion.
                ngeApi.Params.UserNVM.Set(userNVMValue);
                if (this.globalData.UserNVM == null)
                {
                  this.globalData.UserNVM = new Zebra.NGE.API.UserNVM();
                }
                System.Threading.Thread.Sleep(500);
                try
                {
                  Zebra.NGE.API.UserNVM NVM = new Zebra.NGE.API.UserNVM();
                  ngeApi.Params.UserNVM.Get(NVM);
                  this.globalData.UserNVM = new Zebra.NGE.API.UserNVM();
                  this.globalData.UserNVM.value = NVM.value;
                }
                catch (System.Exception ex)
                {
                  logger.Error("Error while getting saved region configuration from NVRAM or Region not configured" + ex.Message);
                }
              }
              catch (System.Exception ex)
              {
                RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error while saving region configuration: " + ex.Message);
              }

            }
            catch (System.Exception ex)
            {
              RFID_ErrorCode = RFIDResults.RFID_API_PARAM_ERROR;
              logger.Error("Error while saving region configuration: " + ex.Message);
            }
          }
        }
      }
    }
    return RFID_ErrorCode;
  }

  /// <summary>
  /// Builds one text line for each of the 50 radio channel slots, such as "03  &lt;freq&gt; :
  /// enable". A single Channel object is reused across reads. Slots whose read throws are left out
  /// silently, and only an Enable value of exactly 1 prints "enable".
  /// </summary>
  public List<string> GetChannelsStatus()
  {
    List<string> ls = new List<string>();
    Zebra.NGE.API.Channel ch = new Zebra.NGE.API.Channel();
    for (int i = 0; i < 50; i++)
    {
      try
      {
        ngeApi.Params.Channel.Get(i, ch);
        if (ch != null)
        {
          ls.Add(i.ToString("00") + "  " + ch.FreqkHz.ToString() + " : " + (ch.Enable == 1 ? "enable" : "Disable"));
        }
      }
      catch (System.Exception)
      {
      }
    }
    return ls;
  }

  /// <summary>
  /// Returns the debounce time held in globalData without querying the radio, and always reports
  /// success.
  /// </summary>
  internal RFIDResults GetGpiDebounceTime(ref uint value)
  {
    value = globalData.GpiDebounceTime;
    return RFIDResults.RFID_API_SUCCESS;
  }
}
