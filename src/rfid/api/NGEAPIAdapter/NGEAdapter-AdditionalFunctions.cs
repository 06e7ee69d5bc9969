/*
 * Adds Impinj QT write access, lock-mask building, bit-array and hex conversion helpers,
 * temperature reads and region queries to the partial NGE adapter class. QTWriteEvent refuses to
 * run during inventory. It then configures the match criteria, an optional access-password
 * operation and the QT write operation, and binds them to each antenna. Next it sets a one-attempt
 * stop trigger and starts the radio, and nGEApi.IsAccessOperation stays set only if Start
 * succeeds. The two active-region getters decode the same user NVM word, whose top byte picks a
 * communication standard that is looked up in the RegionConfig tables.
 * RFID_GetActiveRegionStandardInfo reuses RFID_GetRegionStandardList, and RFID_SetActiveRegion
 * rebuilds capabilities and global data after a successful write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zebra.NGE.API;
using SYSTEM_ERROR = Zebra.NGE.API.SYSTEM_ERROR;

namespace rfid.api.NGEAPIAdapter
{
    /// <summary>
    ///  NGE Adapter implementation
    /// </summary>
    internal partial class NGEAdapter
    {
        /// <summary>
        /// Starts a single QT write access on the reader. It builds the criteria, the optional
        /// password operation and the QT write operation, links them to antennas, then calls Start;
        /// the result of Start is returned unchanged.
        /// </summary>
        public RFIDResults QTWriteEvent(Impinj.QTWriteAccessParams qtWriteAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            // This check comes before any configuration, so a refusal during inventory leaves the
            // access setup and global data untouched and returns an error code instead of
            // throwing.
            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            // A null parameter set throws InvalidUsageException rather than returning an error
            // code, so callers must handle both failure styles.
            if (qtWriteAccessParams == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            // The caller's parameter object is kept in the current access-operation info, so later
            // changes the caller makes to that object are visible there.
            rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTWriteParams = new Impinj.QTWriteAccessParams();
            rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTWriteParams = qtWriteAccessParams;

            bool isAccessPasswordParam = false;
            // Each set bit marks one configured access operation in order: the password operation
            // takes bit 0 when present and the QT write takes the next bit. With a password, bits
            // 0 and 1 are set and BitMaskArrayToULong yields 3; without one, only bit 0 is set and
            // it yields 1.
            BitArray selectedAccessOpsArray = new BitArray(64);
            // Every antenna is configured with rule index 0, and the criteria id is replaced by
            // the value ConfigureAccessCriteria returns.
            uint accessCriteriaId = 1;
            uint ruleIndex = 0;
            int arrayIndex = 0;
            ushort antennaID = 0;

            // Configure MATCH pattern (source data) Criteria Info Table
            accessCriteriaId = ConfigureAccessCriteria(accessFilter);

            // A password of 0 means no password operation is configured. In that case
            // isAccessPasswordParam stays false and the QT write takes the first operation slot
            // and bit.
            if (qtWriteAccessParams.AccessPassword != 0)
            {
                // A failure here returns at once. The criteria have already been configured, but
                // no antenna link or stop trigger has been set yet.
                results = ConfigureAccessPasswordParams(qtWriteAccessParams.AccessPassword);

                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("QTWriteWait: Faild to ConfigureAccessPasswordParams :" + results.ToString("f"));
                    return results;
                }

                selectedAccessOpsArray[arrayIndex] = true;
                arrayIndex++;

                isAccessPasswordParam = true;
            }

            // configure QT write operation params
            results = ConfigureQTWriteAccessParams(qtWriteAccessParams, isAccessPasswordParam, accessCriteriaId, 0);

            if (results != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("QTWriteWait: Faild to ConfigureReadAccessParams :" + results.ToString("f"));
                return results;
            }

            selectedAccessOpsArray[arrayIndex] = true;
            arrayIndex++;

            // With an explicit antenna list, only those antennas are linked; otherwise every
            // antenna from 1 up to NumAntennaSupported inclusive is linked, for example 1, 2, 3
            // and 4 when four are supported.
            if (antennaInfo != null)
            {
                // Configure association between criteria table and antennaId
                foreach (ushort currentAntennaID in antennaInfo.AntennaID)
                {
                    // The value returned by ConfigureAccessEventInventoryParams is passed to
                    // UpdateAntennaConfigForAccessEvents together with the original antenna number
                    // and the operation bitmask.
                    antennaID = ConfigureAccessEventInventoryParams(currentAntennaID);
                    UpdateAntennaConfigForAccessEvents(currentAntennaID, antennaID, ruleIndex, BitMaskArrayToULong(selectedAccessOpsArray));
                }
            }
            else
            {
                // Configure association between criteria table and antennaId
                for (ushort currentAntennaID = 1; currentAntennaID <=
                    rfidGlobalData.ReaderCapabilities.NumAntennaSupported; currentAntennaID++ )
                {
                    antennaID = ConfigureAccessEventInventoryParams(currentAntennaID);
                    // The same mask is computed for every antenna, since the bit array is not
                    // changed inside either loop.
                    UpdateAntennaConfigForAccessEvents(currentAntennaID, antennaID, ruleIndex, BitMaskArrayToULong(selectedAccessOpsArray));
                }
            }

            #region configure QT write event
            // Need to configure pkt config 
            EnablePacketTypeForAccess();

            // The stop trigger ends the operation after one attempt (N = 1) or on timeout. No
            // start trigger is set on this TriggerInfo before it goes to Start.
            TriggerInfo triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;

            #region Update Stop Trigger
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                UpdateRadioStopTrigger(triggerInfo.StopTrigger);
            }
            #endregion

            #endregion

            // The flag is set before Start and cleared again if Start fails, so it remains set
            // only for an operation that actually started. The type value 65 matches the
            // AccessOpType written in ConfigureQTWriteAccessParams.
            nGEApi.IsAccessOperation = true;
            nGEApi.AccessOperationType = 65;

            results = Start(triggerInfo);

            if (results != RFIDResults.RFID_API_SUCCESS)
            {
                nGEApi.IsAccessOperation = false;
            }

            return results;
        }

        /// <summary>
        /// Writes one QT operation record to the reader through NGE_setParam and counts the access
        /// packets to expect. The counter ends at 2 with a password and a successful write, at 1
        /// with only one of them, and at 0 if there is no password and the write fails.
        /// </summary>
        private RFIDResults ConfigureQTWriteAccessParams(Impinj.QTWriteAccessParams qtWriteAccessParams, bool isaccessPasswordParam, uint accessCriteriaId, ushort accessStopCount = 1)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            // Both fields are reset on every call, so counts and the QT read flag from an earlier
            // access never carry over.
            nGEApi.ExpectedAccessPackets = 0;
            nGEApi.ImpinjQTRead = false;
            // Configure Access Parameters
            int accessOperationIndex = 1;

            // The password operation occupies slot 1, so with a password the QT write moves to
            // slot 2 and one more packet is expected.
            if (isaccessPasswordParam)
            {
                accessOperationIndex++;
                nGEApi.ExpectedAccessPackets++;
            }

            Zebra.NGE.API.AccessOperations AccessOps = new Zebra.NGE.API.AccessOperations();

            {
                // The criteria id is narrowed with Convert.ToByte, which throws OverflowException
                // for ids above 255; that exception is not among those caught below.
                AccessOps.Enabled = 1;
                AccessOps.AccessOpType = 65;

                AccessOps.AccessCriteriaIdx = Convert.ToByte(accessCriteriaId);
                AccessOps.AccessStopCount = accessStopCount;

                // QTPersist is narrowed with Convert.ToByte. readWrite is fixed at 1 for this
                // write path, and the access password is copied even when it is 0.
                AccessOps.ImpinjQTStruct.persistence = Convert.ToByte(qtWriteAccessParams.QTPersist);
                AccessOps.ImpinjQTStruct.readWrite = 1;
                AccessOps.ImpinjQTStruct.qtControl = qtWriteAccessParams.QTControlData;
                AccessOps.accessStruct.password = qtWriteAccessParams.AccessPassword;

                // The operation code is 768 plus the slot: 769 without a password operation and
                // 770 with one.
                ushort operationCode = (ushort)(768 + accessOperationIndex);

                try
                {
                    // ExpectedAccessPackets is raised only after NGE_setParam returns, so a failed
                    // set adds nothing. Both NGE exception types are mapped to an RFIDResults code
                    // by ErrorHelper instead of propagating.
                    nGEApi.Commands.NGE_setParam(operationCode, AccessOps);
                    nGEApi.ExpectedAccessPackets++;
                }
                catch (Zebra.NGE.API.OperationFailureException ex)
                {
                    results = ErrorHelper(ex.Result);
                }
                catch (Zebra.NGE.API.InvalidUsageException ex)
                {
                    results = ErrorHelper(ex.Result);
                }
            }
            return results;
        }

        /// <summary>
        /// ORs a constant chosen by data field and privilege into uMaskAction and returns the
        /// updated value. Each field uses bits that no other field uses, so calls for several
        /// fields combine without clashing. An unknown field or privilege leaves the value
        /// unchanged.
        /// </summary>
        uint GetMaskAction(ref uint uMaskAction, LOCK_DATA_FIELD eDataField, LOCK_PRIVILEGE ePrivilege)
        {
            switch (eDataField)
            {
                case LOCK_DATA_FIELD.LOCK_KILL_PASSWORD:
                    switch (ePrivilege)
                    {
                        // Within each field, the UNLOCK constant's bits are contained in each of
                        // the other three constants. For the kill password, 524288 is part of
                        // 524800, 787200 and 786688.
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
                            {
                                uMaskAction |= 524800;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
                            {
                                uMaskAction |= 787200;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
                            {
                                uMaskAction |= 786688;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
                            {
                                uMaskAction |= 524288;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                case LOCK_DATA_FIELD.LOCK_ACCESS_PASSWORD:
                    switch (ePrivilege)
                    {
                        // Two calls for the same field with different privileges leave the union
                        // of both constants. For example, READ_WRITE then UNLOCK on the access
                        // password gives 131200, because 131072 is already included.
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
                            {
                                uMaskAction |= 131200;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
                            {
                                uMaskAction |= 196800;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
                            {
                                uMaskAction |= 196672;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
                            {
                                uMaskAction |= 131072;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                case LOCK_DATA_FIELD.LOCK_EPC_MEMORY:
                    switch (ePrivilege)
                    {
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
                            {
                                uMaskAction |= 32800;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
                            {
                                uMaskAction |= 49200;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
                            {
                                uMaskAction |= 49168;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
                            {
                                uMaskAction |= 32768;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                case LOCK_DATA_FIELD.LOCK_TID_MEMORY:
                    switch (ePrivilege)
                    {
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
                            {
                                uMaskAction |= 8200;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
                            {
                                uMaskAction |= 12300;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
                            {
                                uMaskAction |= 12292;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
                            {
                                uMaskAction |= 8192;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                case LOCK_DATA_FIELD.LOCK_USER_MEMORY:
                    switch (ePrivilege)
                    {
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE:
                            {
                                // Starting from 0, one call with LOCK_USER_MEMORY and READ_WRITE
                                // returns 2050; adding LOCK_TID_MEMORY and UNLOCK then returns
                                // 2050 | 8192 = 10242.
                                uMaskAction |= 2050;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_LOCK:
                            {
                                uMaskAction |= 3075;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_PERMA_UNLOCK:
                            {
                                uMaskAction |= 3073;
                                break;
                            }
                        case LOCK_PRIVILEGE.LOCK_PRIVILEGE_UNLOCK:
                            {
                                uMaskAction |= 2048;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                default:
                    {
                        break;
                    }
            }
            return uMaskAction;
        }

        /// <summary>
        /// Packs up to 64 bits into a number. BitArray.CopyTo places bit i in byte i/8 at bit
        /// position i%8, and BitConverter reads those 8 bytes in machine byte order. With bits 0
        /// and 1 set, as QTWriteEvent does with a password, the result is 3.
        /// </summary>
        ulong BitMaskArrayToULong(BitArray selectedBitMaskArray)
        {
            byte[] bytes = new byte[8];
            selectedBitMaskArray.CopyTo(bytes, 0);
            return Convert.ToUInt64(BitConverter.ToInt64(bytes, 0));
        }

        /// <summary>
        /// The 4-byte buffer only fits 32 bits, so BitArray.CopyTo throws ArgumentException for
        /// longer arrays. Bit i of the input becomes bit i of the result on a little-endian
        /// machine.
        /// </summary>
        uint BitMaskArrayToUInt32(BitArray selectedBitMaskArray)
        {
            byte[] bytes = new byte[4];
            selectedBitMaskArray.CopyTo(bytes, 0);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Only the first two bytes of the 4-byte buffer are read, so bits 16 to 31 are dropped. An
        /// array longer than 32 bits makes CopyTo throw; that is caught and 0 is returned.
        /// </summary>
        ushort BitMaskArrayToUInt16(BitArray selectedBitMaskArray)
        {
            ushort ushEnable = 0;
            try
            {
                byte[] bytes = new byte[4];
                selectedBitMaskArray.CopyTo(bytes, 0);
                ushEnable = BitConverter.ToUInt16(bytes, 0);
            }
            catch (Exception)
            {
                return ushEnable;
            }
            return ushEnable;
        }

        /// <summary>
        /// Turns two hex digit characters into one byte value, high digit first. Any character that
        /// is not 0-9, a-f or A-F counts as 0. For example, 'A' and 'f' give (10 &lt;&lt; 4) + 15 =
        /// 175, and '3' and 'z' give 48.
        /// </summary>
        private int hex2int(char thisChar1, char thisChar2)
        {
            byte byte1 = 0;
            byte byte2 = 0;

            if ((thisChar1 >= 'a') && (thisChar1 <= 'f'))
                byte1 = (byte)(thisChar1 - 'a' + 10);
            else if ((thisChar1 >= 'A') && (thisChar1 <= 'F'))
                byte1 = (byte)(thisChar1 - 'A' + 10);
            else if ((thisChar1 >= '0') && (thisChar1 <= '9'))
                byte1 = (byte)(thisChar1 - '0');

            if ((thisChar2 >= 'a') && (thisChar2 <= 'f'))
                byte2 = (byte)(thisChar2 - 'a' + 10);
            else if ((thisChar2 >= 'A') && (thisChar2 <= 'F'))
                byte2 = (byte)(thisChar2 - 'A' + 10);
            else if ((thisChar2 >= '0') && (thisChar2 <= '9'))
                byte2 = (byte)(thisChar2 - '0');

            return ((byte1 << 4) + byte2);
        }

        /// <summary>
        /// Reads the power-amplifier temperature. It always replaces the caller's status with a new
        /// object first, so on any failure or skipped read the caller gets that fresh object
        /// without a measured value.
        /// </summary>
        public RFIDResults RFID_GetTemperatureStatus(ref TemperatureStatus temperatureStatus)
        {
            RFIDResults RFIDResult = RFIDResults.RFID_API_SUCCESS;
            Zebra.NGE.API.Sensor sensor = new Zebra.NGE.API.Sensor();
            temperatureStatus = new TemperatureStatus();
            // When no inventory is running, the sensor is read through the parameter interface.
            // Any exception is only logged, so the method still returns success.
            if (nGEApi != null && !nGEApi.IsInventoryOperation)
            {
                try
                {
                    nGEApi.Params.Sensor.Get(false, 0, sensor);
                    temperatureStatus.PATemperature = (int)sensor.Measurement;
                }
                catch (Zebra.NGE.API.OperationFailureException ex)
                {
                    logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + ex.Result.ToString("f"));
                }
                catch (Zebra.NGE.API.InvalidUsageException ex)
                {

                    logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + ex.Result.ToString("f"));

                }
                catch (Exception ex)
                {


                    logger.Error("RFID_GetTemperatureStatus: Faild to get temperature statuscustom: " + ex.Message);
                }
            }
            else
            {
                // This branch is taken during inventory, and also when nGEApi is null.
                try
                {
                    // The temperature is read during inventory only when both triggers are
                    // immediate and no start or stop has been requested. Otherwise nothing is read
                    // and success is returned.
                    if ((rfidGlobalData.TriggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE)
                        &&
                        (rfidGlobalData.TriggerInfo.StopTrigger.Type == STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE)
                        &&
                        !IsStartStopRequested)
                    {
                        // isTemperatureCall is raised around NGE_GetTemperature. It is cleared
                        // after the try block whether the call succeeded or threw, and any
                        // exception yields RFID_API_PARAM_ERROR.
                        nGEApi.Commands.isTemperatureCall = true;
                        nGEApi.Commands.NGE_GetTemperature(sensor);
                        temperatureStatus.PATemperature = (int)sensor.Measurement;
                    }
                }
                catch
                {
                    RFIDResult = RFIDResults.RFID_API_PARAM_ERROR;
                }

                nGEApi.Commands.isTemperatureCall = false;
            }

            return RFIDResult;
        }

        /// <summary>
        /// Get list of supported Region
        /// </summary>
        /// <param name="regionNameList">array of region names that will contain region information after execution</param>
        /// <returns></returns>
        public RFIDResults RFID_GetSupportedRegionList(ref string[] regionNameList)
        {
            // Returns the region names, leaving out the first and last entries of NGERegionInfo.
            // With 5 entries, the array has 3 names taken from indexes 1 to 3. An empty table
            // returns RFID_READER_REGION_NOT_CONFIGURED and leaves the caller's array unchanged.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            if (RegionConfig.NGERegionInfo.Count > 0)
            {
                regionNameList = new string[RegionConfig.NGERegionInfo.Count - 2];
                for (int index = 1; index < RegionConfig.NGERegionInfo.Count - 1; index++)
                {
                    regionNameList[index - 1] = RegionConfig.NGERegionInfo[index].RegionName;
                }
            }
            else
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            }
            return results;
        }

        /// <summary>
        /// Get list of standards implemented within a specific region.
        /// </summary>
        /// <param name="regionName">name of the region</param>
        /// <param name="standardInfoList">array of standard info.</param>
        /// <returns>returns RFIDResult.RFID_API_SUCCESS if success or error status</returns>
        public RFIDResults RFID_GetRegionStandardList(string regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
        {
            // Builds one CommunicationStandardInfo per standard of the named region, in list
            // order. The region name is matched ignoring case. Any exception during the lookups is
            // logged and rethrown as a plain Exception naming the region.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            try
            {
                // If NGERegionInfo is null or empty, the result stays RFID_API_SUCCESS and
                // standardInfoList is left as passed in.
                if (RegionConfig.NGERegionInfo != null &&
                           RegionConfig.NGERegionInfo.Count > 0)
                {
                    NGERegion ngeRegion = RegionConfig.NGERegionInfo.FirstOrDefault(e => e.RegionName.ToLower() == regionName.ToLower());

                    if (ngeRegion != null)
                    {
                        if (ngeRegion.StandardLists != null &&
                            ngeRegion.StandardLists.Count > 0)
                        {
                            int count = 0;
                            standardInfoList = new ReaderRegion.CommunicationStandardInfo[ngeRegion.StandardLists.Count];
                            foreach (CommunicationStandard commStandard in ngeRegion.StandardLists)
                            {
                                {
                                    ReaderRegion.CommunicationStandardInfo csi = new ReaderRegion.CommunicationStandardInfo();

                                    // Each standard is resolved through two tables: the region
                                    // configuration whose standard code matches, and then the
                                    // regulatory configuration named by that entry. If either
                                    // lookup finds nothing, the next dereference throws and ends
                                    // up in the catch below.
                                    REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration.FirstOrDefault(e => e.commStnds == commStandard.Code);


                                    // The region name stored in each entry comes from the region
                                    // code in the configuration table, not from the regionName
                                    // argument.
                                    csi.m_sRregionName = RegionConfig.NGERegionInfo
                                                                     .FirstOrDefault(e => e.RegionCode == regionConfig.regionCode)
                                                                     .RegionName;

                                    csi.m_sStandardName = commStandard.Name;

                                    REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration
                                                                     .FirstOrDefault(e => e.regulatoryCode == regionConfig.ngeRegulatoryCode);

                                    csi.m_bIsHoppingConfigurable = regulatoryConfig.hop_channel_Configurable;
                                    int totalChannels = regulatoryConfig.noOfChannels;

                                    // Channel lists are filled only when hopping is configurable;
                                    // otherwise both arrays stay unset. Indexes are 1-based, so
                                    // with 4 channels the index list is 1, 2, 3, 4 next to the
                                    // four frequencies from channelFreqList.
                                    if (csi.m_bIsHoppingConfigurable)
                                    {
                                        csi.m_ChanneFrequencyValueList = new int[totalChannels];
                                        csi.m_ChanneIndexList = new int[totalChannels];
                                        for (int i = 0; i < totalChannels; i++)
                                        {
                                            csi.m_ChanneFrequencyValueList[i] = (int)regulatoryConfig.channelFreqList[i];
                                            csi.m_ChanneIndexList[i] = i + 1;
                                        }
                                    }
                                    standardInfoList[count++] = csi;
                                }
                            }
                        }
                        else
                        {
                            results = RFIDResults.RFID_CONFIG_GET_FAILED;
                        }
                    }
                    else
                    {
                        results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("RFID_GetRegionStandardList: Faild to get region standard List for region:" + regionName + "Error: " + ex.Message);

                throw new Exception("RFID_GetRegionStandardList: Faild to get region standard List for region:" + regionName);
            }

            return results;
        }

        /// <summary>
        /// Set RegionCode, Communication Standard and Hop Configuration in the firmware.
        /// </summary>
        /// <param name="RegionName">name of the region to be programmed in firmware.</param>
        /// <param name="CommunicationStandardName">name of the communication standard to be programmed in firmware.</param>
        /// <returns>returns RFIDResult.RFID_API_SUCCESS if success or error status</returns>
        public RFIDResults RFID_SetActiveRegion(string RegionName, string CommunicationStandardName)
        {
            // Programs a region and standard, both looked up by name ignoring case. A null or
            // empty name, an unknown region, or a standard missing from that region gives
            // RFID_API_PARAM_ERROR and never reaches the reader.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            if (string.IsNullOrEmpty(RegionName) ||
                string.IsNullOrEmpty(CommunicationStandardName))
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("RegionName OR CommunicationStandardName is NULL");
            }

            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                CommunicationStandard commStandards;

                NGERegion ngeRegion = RegionConfig.NGERegionInfo
                                    .FirstOrDefault(e => e.RegionName.ToLower() == RegionName.ToLower());

                if (ngeRegion != null)
                {
                    commStandards = ngeRegion.StandardLists
                                             .FirstOrDefault(e => e.Name.ToLower() == CommunicationStandardName.ToLower());

                    if (commStandards != null)
                    {
                        // The regulatory settings come from the region-configuration entry whose
                        // standard code matches. SetActiveRegion receives the standard and those
                        // settings, and its result becomes the return value.
                        REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration
                                                          .FirstOrDefault(e => e.commStnds == commStandards.Code);
                        REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration
                                                                  .FirstOrDefault(e => e.regulatoryCode == regionConfig.ngeRegulatoryCode);

                        ReaderRegion.ActiveRegionInfo currentActiveRegionInfo = new ReaderRegion.ActiveRegionInfo();
                        results = SetActiveRegion(commStandards, regulatoryConfig);
                    }
                    else
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Wrong region name or communication standard name given.");
                    }
                }
                else
                {
                    results = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Wrong region name or communication standard name given.");
                }
            }

            // Capabilities are rebuilt only after a successful set: they are initialised, then
            // populated, then the global data table is reset, so later calls see values for the
            // new region.
            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                InitAllCapabilities();
                PopulateReaderCapabilities();
                RFID_ResetGlobalDataTable();
            }

            return results;
        }

        /// <summary>
        /// Get RegionCode, Communication Standard and Hop Configuration present in the reader firmware.
        /// </summary>
        /// <returns>returns the active RegionCode, Communication Standard and Hop Configuration</returns>
        public ReaderRegion.ActiveRegionInfo RFID_GetActiveRegionInfo()
        {
            // Reads the active region from the user NVM word. Unlike the other region methods,
            // every failure here is thrown as an Exception rather than returned. The decoded
            // values are also copied into rfidGlobalData.ActiveRegionInfo.
            COMMUNICATION_STANDARDS commStdCode;

            RFIDResults results = RFIDResults.RFID_API_SUCCESS;
            UInt32 uiRegionConfigData = 0;

            // A failed NVM read throws, and so does a stored value of 0, which is treated as no
            // region configured.
            Zebra.NGE.API.UserNVM userNVM = new Zebra.NGE.API.UserNVM();
            results = GetUserNVM(userNVM);

            ReaderRegion.ActiveRegionInfo activeRegionInfo = null;
            if (results == RFIDResults.RFID_API_SUCCESS)
            {
                uiRegionConfigData = userNVM.value;
            }
            else
            {
                activeRegionInfo = new ReaderRegion.ActiveRegionInfo();
                activeRegionInfo.m_sRregionName = RegionConfig.NGERegionInfo[0].RegionName;
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");

                throw new Exception("Reader egion not configured.");
            }

            if (uiRegionConfigData == 0)
            {
                results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                throw new Exception("Error while getting saved region configuration from NVRAM or Region not configured.");
            }

            {
                // The top byte of the NVM word is the communication standard code, and 0 means
                // unspecified. For example, the word 0x05000006 gives standard 5 and leaves
                // 0x000006 for the channel mask.
                byte bCommStd = (byte)((uiRegionConfigData & 0xff000000) >> 24);

                if (bCommStd < 1)
                {
                    results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                    throw new Exception("CommunicationsStandard_Unspecified: Region not configured.");
                }

                commStdCode = (COMMUNICATION_STANDARDS)bCommStd;

                REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration
                                                           .FirstOrDefault(e => e.commStnds == commStdCode);

                REGION_CODE regionCode = regionConfig.regionCode;

                // A matching configuration entry whose region code is 0 counts as not configured.
                if ((byte)regionConfig.regionCode == 0)
                {
                    results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                    logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                    throw new Exception("Region not configured");
                }


                results = RFIDResults.RFID_API_SUCCESS;

                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    // The low 21 bits form the channel mask, in which bit n selects channel index
                    // n+1.
                    UInt32 uiChannelList = uiRegionConfigData & 0x1fffff;
                    CommunicationStandard commStandard = RegionConfig.NGERegionInfo
                                                                     .FirstOrDefault(e => e.RegionCode == regionConfig.regionCode)
                                                                     .StandardLists
                                                                     .FirstOrDefault(e => e.Code == commStdCode);

                    if (regionConfig != null)
                    {
                        try
                        {
                            activeRegionInfo = new ReaderRegion.ActiveRegionInfo();
                            REGULATORY_CONFIG_DATA regulatoryConfig = RegionConfig.RegulatoryConfiguration
                                                                     .FirstOrDefault(e => e.regulatoryCode == regionConfig.ngeRegulatoryCode);

                            NGE_REGUALTORY_CODE regulatoryCode = regulatoryConfig.regulatoryCode;

                            activeRegionInfo.m_sRregionName = RegionConfig.NGERegionInfo
                                                                      .FirstOrDefault(e => e.RegionCode == regionConfig.regionCode)
                                                                      .RegionName;

                            activeRegionInfo.m_sStandardName = commStandard.Name;

                            List<int> hopChannelList = new List<int>();

                            // With configurable hopping and a non-zero mask, only the set bits
                            // become channels. Mask 6 gives channels 2 and 3 with hopping on,
                            // while a single set bit gives one channel with hopping off. A zero
                            // mask selects every channel from 1 to noOfChannels with hopping on.
                            if (regulatoryConfig.hop_channel_Configurable)
                            {
                                if (uiChannelList != 0)
                                {
                                    // Bits at or above noOfChannels are never examined, so they
                                    // have no effect even when set.
                                    for (int bitPosition = 0; bitPosition < regulatoryConfig.noOfChannels; bitPosition++)
                                    {
                                        if ((uiChannelList & 1) > 0)
                                        {
                                            hopChannelList.Add(bitPosition + 1);
                                        }
                                        uiChannelList >>= 1;
                                    }
                                    activeRegionInfo.m_ChanneIndexList = hopChannelList.ToArray();
                                    activeRegionInfo.m_bIsHoppingOn = hopChannelList.Count <= 1 ? false : true;
                                }
                                else
                                {
                                    for (int bitPosition = 0; bitPosition < regulatoryConfig.noOfChannels; bitPosition++)
                                    {
                                        hopChannelList.Add(bitPosition + 1);
                                    }
                                    activeRegionInfo.m_ChanneIndexList = hopChannelList.ToArray();
                                    activeRegionInfo.m_bIsHoppingOn = true;
                                }
                            }
                            else
                            {
                                // Without configurable hopping, the channel list is empty and
                                // hopping is still reported as on.
                                activeRegionInfo.m_ChanneIndexList = hopChannelList.ToArray();
                                activeRegionInfo.m_bIsHoppingOn = true;
                            }

                            // The global copy is a new object filled field by field, so it does
                            // not share the returned instance.
                            rfidGlobalData.ActiveRegionInfo = new ReaderRegion.ActiveRegionInfo();
                            rfidGlobalData.ActiveRegionInfo.m_ChanneIndexList = activeRegionInfo.ChannelIndexList;
                            rfidGlobalData.ActiveRegionInfo.m_bIsHoppingOn = activeRegionInfo.m_bIsHoppingOn;
                            rfidGlobalData.ActiveRegionInfo.m_sRregionName = activeRegionInfo.m_sRregionName;
                            rfidGlobalData.ActiveRegionInfo.m_sStandardName = activeRegionInfo.m_sStandardName;
                            rfidGlobalData.ActiveRegionInfo.m_RegionCode = regionCode;
                            activeRegionInfo.m_RegionCode = regionCode;
                            activeRegionInfo.m_ReualtoryCode = regulatoryCode;
                            activeRegionInfo.m_CommSTD = commStdCode;
                            rfidGlobalData.ActiveRegionInfo.m_CommSTD = commStdCode;
                            rfidGlobalData.ActiveRegionInfo.m_ReualtoryCode = regulatoryCode;
                        }
                        catch (Exception)
                        {
                            results = RFIDResults.RFID_API_PARAM_ERROR;
                            logger.Error("Invalid region configuration.");
                            throw new Exception("Invalid region configuration.");
                        }
                    }
                    else
                    {
                        results = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Invalid region configuration.");
                        throw new Exception("Invalid region configuration.");
                    }
                }
            }

            return activeRegionInfo;
        }

        /// <summary>
        /// Get extended information about the currently active RegionCode in the reader firmware.
        /// </summary>
        /// <param name="communicationStandardInfo">This structure contains extended information about Active RegionCode.</param>
        /// <returns>returns RFIDResult.RFID_API_SUCCESS if success or error status</returns>
        public RFIDResults RFID_GetActiveRegionStandardInfo(ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
        {
            // Returns the full standard entry for the active region. The caller must pass a
            // non-null object, otherwise RFID_API_PARAM_ERROR is returned. Unconfigured cases
            // return error codes instead of throwing, while lookup failures are thrown.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            try
            {
                if (communicationStandardInfo == null)
                {
                    results = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("CurrentActiveRegionStandardInfo is NULL");
                }

                if (results == RFIDResults.RFID_API_SUCCESS)
                {
                    UInt32 uiRegionConfigData = 0;

                    Zebra.NGE.API.UserNVM userNVM = new Zebra.NGE.API.UserNVM();
                    results = GetUserNVM(userNVM);

                    // If the NVM read fails, the value stays 0, so the next check also fails with
                    // the same not-configured code.
                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        uiRegionConfigData = userNVM.value;
                    }
                    else
                    {
                        results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                        logger.Error("Error while getting saved region configuration from NVRAM or Region not configured.");
                    }

                    if (uiRegionConfigData == 0)
                    {
                        results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                        logger.Error("Region not configured.");
                    }

                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        // The standard code is decoded from the top byte in the same way as in
                        // RFID_GetActiveRegionInfo.
                        byte bCommStd = (byte)((uiRegionConfigData & 0xff000000) >> 24);

                        if (bCommStd < 1)
                        {
                            results = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
                            logger.Error("CommunicationsStandard_Unspecified: Region not configured.");
                        }

                        if (results == RFIDResults.RFID_API_SUCCESS)
                        {
                            COMMUNICATION_STANDARDS commStdCode = (COMMUNICATION_STANDARDS)bCommStd;

                            REGION_CONFIG_DATA regionConfig = RegionConfig.RegionConfiguration
                                                                       .FirstOrDefault(e => e.commStnds == commStdCode);
                            // The region is found through the region code of the configuration
                            // entry for the decoded standard, and its standard list gives the
                            // standard's name.
                            NGERegion region = RegionConfig.NGERegionInfo
                                                           .FirstOrDefault(e => e.RegionCode == regionConfig.regionCode);

                            CommunicationStandard commStd = region.StandardLists.FirstOrDefault(e => e.Code == commStdCode);

                            ReaderRegion.CommunicationStandardInfo[] communicationStandardInfoList = null;
                            // The full list for the region is rebuilt, and the entry whose name
                            // matches the active standard is chosen. If none matches,
                            // FirstOrDefault puts null into the caller's variable and into
                            // rfidGlobalData.ActiveCommunicationStandardInfo.
                            RFID_GetRegionStandardList(region.RegionName, ref communicationStandardInfoList);

                            if (communicationStandardInfoList != null &&
                                communicationStandardInfoList.Length > 0)
                            {
                                communicationStandardInfo = communicationStandardInfoList.FirstOrDefault(e => e.m_sStandardName == commStd.Name);

                                rfidGlobalData.ActiveCommunicationStandardInfo = new ReaderRegion.CommunicationStandardInfo();
                                rfidGlobalData.ActiveCommunicationStandardInfo = communicationStandardInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookups or from RFID_GetRegionStandardList are logged and
                // replaced by a plain Exception that carries no inner exception.
                logger.Error("RFID_GetActiveRegionStandardInfo: Faild to get active region standard List.Error: " + ex.Message);

                throw new Exception("RFID_GetRegionStandardList: Faild to get active region standard Lis.");
            }

            return results;
        }
    }
}
