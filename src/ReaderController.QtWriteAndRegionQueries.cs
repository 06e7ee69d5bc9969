/*
 * Starts QT write access operations on tag memory and answers temperature and region queries for
 * the reader. The write runs in one of two modes: QTWriteWait blocks until a matching tag reports,
 * and QTWriteEvent only starts the operation. Both modes follow the same order. They optionally
 * configure a password operation, then the QT write operation through
 * ConfigureQTWriteAccessParams, then bind each antenna to a target, select and operation bitmask.
 * After that they set tag packets and the stop condition, raise ngeApi.IsAccessOperation and start
 * the trigger. Region methods resolve names and codes through the RegionConfig tables and copy the
 * active region into globalData.
 */
using rfid.api;
using static rfid.api.Impinj;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zebra.NGE.API;
using TagData = rfid.api.TagData;
using ACCESS_OPERATION_STATUS = rfid.api.ACCESS_OPERATION_STATUS;
using InvalidUsageException = rfid.api.InvalidUsageException;

internal partial class ReaderController {
  /// <summary>
  /// Blocking QT write. An odd-length tagID throws, while a null or empty tagID skips that check. A
  /// null params object throws before any reader state is touched. It returns
  /// RFID_INVENTORY_IN_PROGRESS without configuring anything if an inventory is running.
  /// </summary>
  public RFIDResults QTWriteWait(string tagID, QTWriteAccessParams qtWriteAccessParams, AntennaInfo antennaInfo, ref TagData tagData) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    if (ngeApi.IsInventoryOperation) {
      logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
      return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
    }
    if (!string.IsNullOrEmpty(tagID) && tagID.Length % 2 != 0) {
      result = RFIDResults.RFID_API_PARAM_ERROR;
      throw new InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
    }
    if (qtWriteAccessParams == null) {
      result = RFIDResults.RFID_API_PARAM_ERROR;
      throw new InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
    }
    // The caller's params object is kept in shared globalData, so later code that reads
    // m_ImpinjQTWriteParams sees this request.
    globalData.accessOperationParams.m_ImpinjQTWriteParams = new QTWriteAccessParams();
    globalData.accessOperationParams.m_ImpinjQTWriteParams = qtWriteAccessParams;
    bool usePassword = false;
    // Bit i marks operation slot i as active for the antenna. With a password, bits 0 and 1 are
    // set and the mask value is 3; without one, only bit 0 is set and the value is 1.
    BitArray operationMask = new BitArray(64);
    uint criteriaIndex = 1u;
    uint selectIndex = 1u;
    int operationIndex = 0;
    ushort targetIndex = 0;
    // In wait mode the access criteria come from the tag ID itself, and the returned index is
    // passed to the QT operation below.
    criteriaIndex = SetTagIdCriteria(tagID);

    // A zero password means no password step: the QT write then takes slot 0 and
    // ConfigureQTWriteAccessParams is told hasPassword is false.
    if (qtWriteAccessParams.AccessPassword != 0u) {
      result = ConfigureAccessPasswordParams(qtWriteAccessParams.AccessPassword, 1);
      if (result != RFIDResults.RFID_API_SUCCESS) {
        logger.Error("QTWriteWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
        return result;
      }
      operationMask[operationIndex] = true;
      operationIndex++;
      usePassword = true;
    }
    // The last argument is the access stop count. Wait mode passes 1, while event mode passes 0.
    result = ConfigureQTWriteAccessParams(qtWriteAccessParams, usePassword, criteriaIndex, 1);
    if (result != RFIDResults.RFID_API_SUCCESS) {
      logger.Error("QTWriteWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"), null, null);
      return result;
    }
    operationMask[operationIndex] = true;
    operationIndex++;
    // Only wait mode configures a select operation from the tag ID; event mode keeps selectIndex
    // at 0.
    selectIndex = ConfigureSelectOperation(tagID);
    TriggerInfo triggerInfo;
    // With no antenna list, every antenna from 1 up to NumAntennaSupported is configured with the
    // same select index and operation mask.
    if (antennaInfo != null) {
      foreach (ushort antennaId in antennaInfo.AntennaID) {
        targetIndex = ConfigureInventoryTargetA(antennaId);
        SetAccessAntennaOlio(antennaId, targetIndex, selectIndex, BitArrayToUInt64(operationMask));
      }
    } else {
      for (ushort antenna = 1; antenna <= globalData.Capabilities.NumAntennaSupported; antenna++) {
        targetIndex = ConfigureInventoryTargetA(antenna);
        SetAccessAntennaOlio(antenna, targetIndex, selectIndex, BitArrayToUInt64(operationMask));
      }
    }
    ConfigureTagPackets();
    triggerInfo = new TriggerInfo();
    triggerInfo.StopTrigger = new StopTrigger();
    // Stops after one observation of a tag or after a timeout value of 500, whichever comes first,
    // so the wait below cannot run on indefinitely.
    triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
    triggerInfo.StopTrigger.TagObservation.N = 1;
    triggerInfo.StopTrigger.TagObservation.Timeout = 500u;
    if (triggerInfo != null && triggerInfo.StopTrigger != null) {
      SetStopCondition(triggerInfo.StopTrigger);
    }
    // The access flag and operation type are raised before the start trigger, and the flag is
    // dropped again if starting fails. The value 65 matches the AccessOpType that
    // ConfigureQTWriteAccessParams writes.
    ngeApi.IsAccessOperation = true;
    ngeApi.AccessOperationType = 65;
    result = SetStartTrigger(triggerInfo);
    if (result != RFIDResults.RFID_API_SUCCESS) {
      ngeApi.IsAccessOperation = false;
    } else {
      TagData foundTag = null;
      // Only after a successful start does the method wait for the tag; a failed start returns the
      // SetStartTrigger result.
      result = WaitForTag(tagID, ref foundTag);
      if (result == RFIDResults.RFID_API_SUCCESS) {
        // The result is copied out only when the reported tag ID equals the requested one and the
        // access status is success. The QT control value is carried over into a fresh
        // AccessOperationResult.
        if (foundTag != null && tagID == foundTag.TagID && foundTag.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS) {
          tagData = foundTag;
          tagData.tagId = foundTag.TagID;
          tagData.antennaId = foundTag.AntennaID;
          tagData.crc = foundTag.CRC;
          tagData.channelIndex = foundTag.ChannelIndex;
          tagData.AccessOperationResult = new AccessOperationResult() {
            ImpinjQTData = new QTData() {
              ControlDataValue = foundTag.AccessOperationResult.ImpinjQTData.ControlData
            }
          };
          tagData.opCode = foundTag.OpCode;
          tagData.opStatus = foundTag.opStatus;
        } else {
          // When the tag reports but not as a successful match, its access status is turned into
          // an RFIDResults value for the caller.
          result = MapAccessStatus(foundTag.opStatus);
        }
      }
    }
    return result;
  }
  /// <summary>
  /// Event-mode QT write. It checks inventory state and null params like QTWriteWait but does not
  /// check a tag ID. It returns right after the start trigger, without waiting for any tag.
  /// </summary>
  public RFIDResults QTWriteEvent(QTWriteAccessParams qtWriteAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    if (ngeApi.IsInventoryOperation) {
      logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
      return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
    }
    if (qtWriteAccessParams == null) {
      result = RFIDResults.RFID_API_PARAM_ERROR;
      throw new InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
    }
    globalData.accessOperationParams.m_ImpinjQTWriteParams = new QTWriteAccessParams();
    globalData.accessOperationParams.m_ImpinjQTWriteParams = qtWriteAccessParams;
    bool usePassword = false;
    BitArray operationMask = new BitArray(64);
    uint criteriaIndex = 1u;
    uint selectIndex = 0u;
    int operationIndex = 0;
    ushort targetIndex = 0;
    // Criteria come from the caller's AccessFilter instead of a tag ID.
    criteriaIndex = ConfigureAccessFilter(accessFilter);
    if (qtWriteAccessParams.AccessPassword != 0u) {
      result = ConfigureAccessPasswordParams(qtWriteAccessParams.AccessPassword, 1);
      if (result != RFIDResults.RFID_API_SUCCESS) {
        logger.Error("QTWriteWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
        return result;
      }
      operationMask[operationIndex] = true;
      operationIndex++;
      usePassword = true;
    }
    result = ConfigureQTWriteAccessParams(qtWriteAccessParams, usePassword, criteriaIndex, 0);
    if (result != RFIDResults.RFID_API_SUCCESS) {
      logger.Error("QTWriteWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"), null, null);
      return result;
    }
    operationMask[operationIndex] = true;
    operationIndex++;
    TriggerInfo triggerInfo;
    if (antennaInfo != null) {
      foreach (ushort antennaId in antennaInfo.AntennaID) {
        // Event mode binds antennas through ConfigureInventoryTargetB, whereas wait mode uses
        // ConfigureInventoryTargetA.
        targetIndex = ConfigureInventoryTargetB(antennaId);
        SetAccessAntennaOlio(antennaId, targetIndex, selectIndex, BitArrayToUInt64(operationMask));
      }
    } else {
      for (ushort antenna = 1; antenna <= globalData.Capabilities.NumAntennaSupported; antenna++) {
        targetIndex = ConfigureInventoryTargetB(antenna);
        SetAccessAntennaOlio(antenna, targetIndex, selectIndex, BitArrayToUInt64(operationMask));
      }
    }
    ConfigureTagPackets();
    triggerInfo = new TriggerInfo();
    triggerInfo.StopTrigger = new StopTrigger();
    // The stop condition is one attempt with timeout, not a tag observation, so the run ends after
    // a single attempt whether or not a tag answers.
    triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
    triggerInfo.StopTrigger.NumAttempts.N = 1;
    if (triggerInfo != null && triggerInfo.StopTrigger != null) {
      SetStopCondition(triggerInfo.StopTrigger);
    }
    ngeApi.IsAccessOperation = true;
    ngeApi.AccessOperationType = 65;
      result = SetStartTrigger(triggerInfo);
      if (result != RFIDResults.RFID_API_SUCCESS) {
      ngeApi.IsAccessOperation = false;
    }
    return result;
  }
  /// <summary>
  /// Sends one QT write operation to the reader as a parameter and resets ngeApi's expected
  /// sequence count. The count ends at 1 without a password or 2 with one, counting the password
  /// step and this operation. On a reader exception the result is mapped and the count is not
  /// incremented for this operation.
  /// </summary>
  private RFIDResults ConfigureQTWriteAccessParams(QTWriteAccessParams qtParams, bool hasPassword, uint criteriaIndex, ushort stopCount = 1) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    ngeApi.ExpectedSeqCount = 0;
    // Clears the QT read flag so later handling treats the operation as a write; readWrite = 1
    // below marks the same thing in the reader struct.
    ngeApi.ImpinjQTRead = false;
    int operationCount = 1;
    if (hasPassword) {
      operationCount++;
      ngeApi.ExpectedSeqCount++;
    }
    Zebra.NGE.API.AccessOperations accessOperation = new Zebra.NGE.API.AccessOperations();
    accessOperation.Enabled = 1;
    accessOperation.AccessOpType = 65;
    accessOperation.AccessCriteriaIdx = Convert.ToByte(criteriaIndex);
    accessOperation.AccessStopCount = stopCount;
    accessOperation.ImpinjQTStruct.persistence = Convert.ToByte(qtParams.QTPersist);
    accessOperation.ImpinjQTStruct.readWrite = 1;
    accessOperation.ImpinjQTStruct.qtControl = qtParams.QTControlData;
    accessOperation.accessStruct.password = qtParams.AccessPassword;
    // The parameter id shifts by one when a password operation occupies the earlier slot. With no
    // password, operationCount is 1 and paramId is 769; with a password, it is 2 and paramId is
    // 770.
    ushort paramId = (ushort)(768 + operationCount);
    try {
      ngeApi.Commands.NGE_setParam(paramId, accessOperation);
      ngeApi.ExpectedSeqCount++;
    } catch (Zebra.NGE.API.OperationFailureException failure) {
      result = MapConnectionStatus(failure.Result);
    } catch (Zebra.NGE.API.InvalidUsageException usage) {
      result = MapConnectionStatus(usage.Result);
    }
    return result;
  }
  /// <summary>
  /// ORs a fixed constant for each memory field and privilege pair into mask and returns the same
  /// value it stores in the ref argument. Calls can therefore be chained to combine several fields.
  /// A field or privilege not listed leaves mask unchanged.
  /// </summary>
  private uint BuildLockMask(ref uint mask, LOCK_DATA_FIELD field, LOCK_PRIVILEGE privilege) {
      switch (field) {
      case LOCK_DATA_FIELD.LOCK_KILL_PASSWORD:
          switch (privilege) {
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
            mask = mask | 524800u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
            mask = mask | 787200u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
            mask = mask | 786688u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
            mask = mask | 524288u;
            break;
          }
        break;
      case LOCK_DATA_FIELD.LOCK_ACCESS_PASSWORD:
          switch (privilege) {
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
            mask = mask | 131200u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
            mask = mask | 196800u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
            mask = mask | 196672u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
            mask = mask | 131072u;
            break;
          }
          break;
      case LOCK_DATA_FIELD.LOCK_EPC_MEMORY:
          switch (privilege) {
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
            mask = mask | 32800u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
            mask = mask | 49200u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
            mask = mask | 49168u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
            mask = mask | 32768u;
            break;
          }
          break;
      case LOCK_DATA_FIELD.LOCK_TID_MEMORY:
          switch (privilege) {
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
            mask = mask | 8200u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
            mask = mask | 12300u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
            mask = mask | 12292u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
            mask = mask | 8192u;
            break;
          }
          break;
      case LOCK_DATA_FIELD.LOCK_USER_MEMORY:
        switch (privilege) {
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
            mask = mask | 2050u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
            mask = mask | 3075u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
            mask = mask | 3073u;
            break;
          case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
            mask = mask | 2048u;
            break;
        }
        break;
    }
    return mask;
  }
  /// <summary>
  /// BitArray.CopyTo packs bit 0 into the lowest bit of byte 0. On a little-endian machine a mask
  /// with bits 0 and 1 set therefore becomes 3. A BitArray longer than 64 bits makes CopyTo throw.
  /// </summary>
  private ulong BitArrayToUInt64(BitArray bits) {
    byte[] bytes = new byte[8];
    bits.CopyTo(bytes, 0);
    return Convert.ToUInt64(BitConverter.ToInt64(bytes, 0));
  }
  /// <summary>
  /// Same packing as BitArrayToUInt64 but into four bytes, so a BitArray of more than 32 bits
  /// throws from CopyTo.
  /// </summary>
  private uint BitArrayToUInt32(BitArray bits) {
    byte[] bytes = new byte[4];
    bits.CopyTo(bytes, 0);
    return BitConverter.ToUInt32(bytes, 0);
  }
  /// <summary>
  /// Uses a four-byte buffer but reads only the first two bytes, so bits above 15 are ignored. Any
  /// CopyTo failure returns 0 instead of throwing.
  /// </summary>
  private ushort BitArrayToUInt16(BitArray bits) {
    ushort value = 0;
    try {
      byte[] bytes = new byte[4];
      bits.CopyTo(bytes, 0);
      value = BitConverter.ToUInt16(bytes, 0);
    } catch (Exception) {
      return value;
    }
    return value;
  }
  /// <summary>
  /// Turns two hex digits into one byte value, accepting either case. For example, '3' and 'F' give
  /// 3 &lt;&lt; 4 plus 15, which is 63. A character that is not a hex digit counts as nibble 0.
  /// </summary>
  private int HexPairToByte(char high, char low) {
    byte highNibble = 0;
    byte lowNibble = 0;
    if (high >= 'a' && high <= 'f') {
      highNibble = (byte)(high - 97 + 10);
    } else if (high >= 'A' && high <= 'F') {
      highNibble = (byte)(high - 65 + 10);
    } else if (high >= '0' && high <= '9') {
      highNibble = (byte)(high - 48);
    }
    if (low >= 'a' && low <= 'f') {
      lowNibble = (byte)(low - 97 + 10);
    } else if (low >= 'A' && low <= 'F') {
      lowNibble = (byte)(low - 65 + 10);
    } else if (low >= '0' && low <= '9') {
      lowNibble = (byte)(low - 48);
    }
    return (highNibble << 4) + lowNibble;
  }
  /// <summary>
  /// Reads the power amplifier temperature into a freshly created TemperatureStatus. When no
  /// inventory is running, reader errors are only logged, the result stays success and
  /// PATemperature keeps its default.
  /// </summary>
  public RFIDResults RFID_GetTemperatureStatus(ref TemperatureStatus temperatureStatus) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    Zebra.NGE.API.Sensor sensor = new Zebra.NGE.API.Sensor();
    temperatureStatus = new TemperatureStatus();
    if (ngeApi != null && !ngeApi.IsInventoryOperation) {
      try {
        ngeApi.Params.Sensor.Get(false, 0, sensor);
        temperatureStatus.PATemperature = sensor.Measurement;
      } catch (Zebra.NGE.API.OperationFailureException failure) {
        logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + failure.Result.ToString("f"), null, null);
      } catch (Zebra.NGE.API.InvalidUsageException usage) {
        logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + usage.Result.ToString("f"), null, null);
      } catch (Exception ex) {
        logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + ex.Message, null, null);
      }
    } else {
      try {
        // During an inventory the reading is taken only when the stored start and stop triggers
        // are both immediate and events are not paused. In other cases the status is returned with
        // its default temperature and a success result.
        if (globalData.Trigger.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE && globalData.Trigger.StopTrigger.Type == STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE && !isEventsPaused) {
          ngeApi.Commands.isTemperatureCall = true;
          ngeApi.Commands.NGE_GetTemperature(sensor);
          temperatureStatus.PATemperature = sensor.Measurement;
        }
      } catch {
        result = RFIDResults.RFID_API_PARAM_ERROR;
      }
      // The temperature-call flag is cleared after the attempt whether it succeeded, failed or was
      // skipped.
      ngeApi.Commands.isTemperatureCall = false;
    }
    return result;
  }
  /// <summary>
  /// The list leaves out the first and last entries of NGERegionInfo. For example, five entries
  /// yield three names, taken from indices 1 to 3. An empty table returns
  /// RFID_READER_REGION_NOT_CONFIGURED and leaves the array untouched.
  /// </summary>
  public RFIDResults RFID_GetSupportedRegionList(ref string[] regionNameList) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    if (RegionConfig.NGERegionInfo.Count > 0) {
      regionNameList = new string[RegionConfig.NGERegionInfo.Count - 2];
      for (int index = 1; index < RegionConfig.NGERegionInfo.Count - 1; index++) {
        regionNameList[index - 1] = RegionConfig.NGERegionInfo[index].RegionName;
      }
    } else {
      result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
    }
    return result;
  }
  /// <summary>
  /// Builds one info entry per communication standard of the named region, matched
  /// case-insensitively. Each entry is resolved through the region config, then the region code,
  /// then the regulatory config. A null or empty region table returns success with the array
  /// unchanged. Any exception is logged and rethrown as a plain Exception naming the region.
  /// </summary>
  public RFIDResults RFID_GetRegionStandardList(string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    try {
      if (RegionConfig.NGERegionInfo != null && RegionConfig.NGERegionInfo.Count > 0) {
        NGERegion region = RegionConfig.NGERegionInfo.FirstOrDefault((NGERegion entry) => {
          return entry.RegionName.ToLower() == regionName.ToLower();
        });
        if (region != null) {
          if (region.StandardLists != null && region.StandardLists.Count > 0) {
            int index = 0;
            standardInfoList = new ReaderRegion.CommunicationStandardInfo[region.StandardLists.Count];
            foreach (CommunicationStandard commStandard in region.StandardLists) {
              ReaderRegion.CommunicationStandardInfo communicationStandardInfo = new ReaderRegion.CommunicationStandardInfo();
              REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault((REGION_CONFIG_DATA config) => {
                return config.commStnds == commStandard.Code;
              });
              communicationStandardInfo.InfoRegionName = RegionConfig.NGERegionInfo.FirstOrDefault((NGERegion entry) => {
                return entry.RegionCode == regionConfig.regionCode;
              }).RegionName;
              communicationStandardInfo.InfoStandardName = commStandard.Name;
              REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault((REGULATORY_CONFIG_DATA regulatory) => {
                return regulatory.regulatoryCode == regionConfig.ngeRegulatoryCode;
              });
              communicationStandardInfo.InfoHoppingConfigurable = regulatoryConfig.hop_channel_Configurable;
              int channelCount = regulatoryConfig.noOfChannels;
              // Channel frequency and index arrays are filled only for hop-configurable standards;
              // indexes are 1-based, so three channels give 1, 2, 3.
              if (communicationStandardInfo.InfoHoppingConfigurable) {
                communicationStandardInfo.InfoChannelFrequencyValues = new int[channelCount];
                communicationStandardInfo.InfoChannelIndexList = new int[channelCount];
                for (int channel = 0; channel < channelCount; channel++) {
                  communicationStandardInfo.InfoChannelFrequencyValues[channel] = (int)regulatoryConfig.channelFreqList[channel];
                  communicationStandardInfo.InfoChannelIndexList[channel] = channel + 1;
                }
              }
              standardInfoList[index++] = communicationStandardInfo;
            }
          } else {
            result = RFIDResults.RFID_CONFIG_GET_FAILED;
          }
        } else {
          result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
        }
      }
    } catch (Exception ex) {
      logger.Error("RFID_GetRegionStandardList: Faild to get region standard List for region:" + regionName + "Error: " + ex.Message, null, null);
      throw new Exception("RFID_GetRegionStandardList: Faild to get region standard List for region:" + regionName);
    }
    return result;
  }
  /// <summary>
  /// Applies a region and standard chosen by name, both matched case-insensitively. Empty names or
  /// an unknown region or standard give RFID_API_PARAM_ERROR.
  /// </summary>
  public RFIDResults RFID_SetActiveRegion(string RegionName, string CommunicationStandardName) {
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    if (string.IsNullOrEmpty(RegionName) || string.IsNullOrEmpty(CommunicationStandardName)) {
      result = RFIDResults.RFID_API_PARAM_ERROR;
      logger.Error("RegionName OR CommunicationStandardName is NULL", null, null);
    }
    if (result == RFIDResults.RFID_API_SUCCESS) {
      CommunicationStandard commStandards;
      NGERegion region = RegionConfig.NGERegionInfo.FirstOrDefault((NGERegion entry) => {
        return entry.RegionName.ToLower() == RegionName.ToLower();
      });
      if (region != null) {
        commStandards = region.StandardLists.FirstOrDefault((CommunicationStandard standard) => {
          return standard.Name.ToLower() == CommunicationStandardName.ToLower();
        });
        if (commStandards != null) {
          // The regulatory entry is found through the standard's region config and handed to
          // ApplyRegionStandard together with the standard.
          REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault((REGION_CONFIG_DATA config) => {
            return config.commStnds == commStandards.Code;
          });
          REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault((REGULATORY_CONFIG_DATA regulatory) => {
            return regulatory.regulatoryCode == regionConfig.ngeRegulatoryCode;
          });
          new ReaderRegion.ActiveRegionInfo();
          result = ApplyRegionStandard(commStandards, regulatoryConfig);
        } else {
          result = RFIDResults.RFID_API_PARAM_ERROR;
          logger.Error("Wrong region name or communication standard name given.", null, null);
        }
      } else {
        result = RFIDResults.RFID_API_PARAM_ERROR;
        logger.Error("Wrong region name or communication standard name given.", null, null);
      }
    }
    // The reader is reinitialized, capabilities are pushed and global data is reset only after the
    // new region has been applied successfully.
    if (result == RFIDResults.RFID_API_SUCCESS) {
      InitializeReader();
      PushCapabilities();
      ResetGlobalData();
    }
    return result;
  }
  /// <summary>
  /// Decodes the region saved in user NVM. Bits 24 to 31 give the communication standard code,
  /// which leads to the region config. The low 21 bits give a channel mask. The result is returned
  /// and also copied into globalData.ActiveRegionInfo. A failed NVM read, a zero saved value, a
  /// zero standard byte or a zero region code each throw.
  /// </summary>
  public ReaderRegion.ActiveRegionInfo RFID_GetActiveRegionInfo() {
    COMMUNICATION_STANDARDS commStdCode;
    RFIDResults result = RFIDResults.RFID_API_SUCCESS;
    uint savedValue = 0u;
    byte standardByte;
    uint channelMask;
    REGION_CODE regionCode;
    NGE_REGUALTORY_CODE regulatoryCode;
    ReaderRegion.ActiveRegionInfo activeRegion = null;
    Zebra.NGE.API.UserNVM userNvm = new Zebra.NGE.API.UserNVM();
    result = ReadUserNvm(userNvm);
    if (result == RFIDResults.RFID_API_SUCCESS) {
      savedValue = userNvm.value;
    } else {
      activeRegion = new ReaderRegion.ActiveRegionInfo();
      activeRegion.ActiveRegionName = RegionConfig.NGERegionInfo[0].RegionName;
      result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.", null, null);
      throw new Exception("Reader egion not configured.");
    }
    if (savedValue == 0u) {
      result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
      logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.", null, null);
      throw new Exception("Error while getting saved region configuration" +
        " from NVRAM or Region not configured.");
    }{
      // For example, a saved value of 0x0300000D gives a standard byte of 3 and a channel mask of
      // 0xD.
      standardByte = (byte)((savedValue & 4278190080u) >> 24);
      if (standardByte < 1) {
        result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
        throw new Exception("CommunicationsStandard_Unspecified: Region not configured.");
      }
      commStdCode = (COMMUNICATION_STANDARDS)standardByte;
      REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault((REGION_CONFIG_DATA config) => {
        return config.commStnds == commStdCode;
      });
      regionCode = regionConfig.regionCode;
      if ((byte)regionConfig.regionCode == 0) {
        result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.", null, null);
        throw new Exception("Region not configured");
      }
      result = RFIDResults.RFID_API_SUCCESS;
      if (result == RFIDResults.RFID_API_SUCCESS) {
        // Keeps only the low 21 bits as the channel mask, so any bits between 21 and 23 are
        // dropped.
        channelMask = savedValue & 2097151u;
        CommunicationStandard activeStandard = RegionConfig.NGERegionInfo.FirstOrDefault((NGERegion entry) => {
          return entry.RegionCode == regionConfig.regionCode;
        }).StandardLists.FirstOrDefault((CommunicationStandard standard) => {
          return standard.Code == commStdCode;
        });
        if (regionConfig != null) {
          try {
            activeRegion = new ReaderRegion.ActiveRegionInfo();
            REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration.FirstOrDefault((REGULATORY_CONFIG_DATA regulatory) => {
              return regulatory.regulatoryCode == regionConfig.ngeRegulatoryCode;
            });
            regulatoryCode = regulatoryConfig.regulatoryCode;
            activeRegion.ActiveRegionName = RegionConfig.NGERegionInfo.FirstOrDefault((NGERegion entry) => {
              return entry.RegionCode == regionConfig.regionCode;
            }).RegionName;
            activeRegion.ActiveStandardName = activeStandard.Name;
            List<int> channels = new List<int>();
            // Each set bit among the first noOfChannels becomes a 1-based channel number. A mask
            // of 0xD, binary 1101, gives channels 1, 3 and 4, and hopping is on because more than
            // one channel is set. A zero mask selects every channel with hopping on.
            if (regulatoryConfig.hop_channel_Configurable) {
              if (channelMask != 0u) {
                for (int channel = 0; channel < regulatoryConfig.noOfChannels; channel++) {
                  if ((channelMask & 1u) != 0u) {
                    channels.Add(channel + 1);
                  }
                  channelMask >>= 1;
                }
                activeRegion.ActiveChannelIndexList = channels.ToArray();
                activeRegion.ActiveHoppingOn = channels.Count > 1;
              } else {
                for (int channel = 0; channel < regulatoryConfig.noOfChannels; channel++) {
                  channels.Add(channel + 1);
                }
                activeRegion.ActiveChannelIndexList = channels.ToArray();
                activeRegion.ActiveHoppingOn = true;
              }
            } else {
              // Standards without configurable hopping report an empty channel list with hopping
              // on.
              activeRegion.ActiveChannelIndexList = channels.ToArray();
              activeRegion.ActiveHoppingOn = true;
            }
            globalData.ActiveRegionInfo = new ReaderRegion.ActiveRegionInfo();
            globalData.ActiveRegionInfo.ActiveChannelIndexList = activeRegion.ChannelIndexList;
            globalData.ActiveRegionInfo.ActiveHoppingOn = activeRegion.ActiveHoppingOn;
            globalData.ActiveRegionInfo.ActiveRegionName = activeRegion.ActiveRegionName;
            globalData.ActiveRegionInfo.ActiveStandardName = activeRegion.ActiveStandardName;
            globalData.ActiveRegionInfo.RegionCode = regionCode;
            activeRegion.RegionCode = regionCode;
            activeRegion.RegulatoryCode = regulatoryCode;
            activeRegion.StandardCode = commStdCode;
            globalData.ActiveRegionInfo.StandardCode = commStdCode;
            globalData.ActiveRegionInfo.RegulatoryCode = regulatoryCode;
          } catch (Exception) {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Invalid region configuration.", null, null);
            throw new Exception("Invalid region configuration.");
          }
        } else {
          result = RFIDResults.RFID_API_PARAM_ERROR;
          logger.Error("Invalid region configuration.", null, null);
          throw new Exception("Invalid region configuration.");
        }
      }
    }
    return activeRegion;
  }
}
