/*
 * Starts NXP ChangeConfig and SetEAS access operations on the reader. Each has a wait form keyed
 * by a tag ID and an event form keyed by an AccessFilter. Each public method checks that no
 * inventory runs and stores its parameters in rfidGlobalData.CurrentAccessOpInfo. It then
 * configures access criteria, an optional password record in slot 1 and the operation record in
 * the next slot, programs each selected antenna with a bitmask of the used slots, installs its own
 * stop trigger, and calls Start with nGEApi.IsAccessOperation and AccessOperationType set. The
 * wait forms then read the tag result through GetAccessTagData, while the event forms return once
 * started.
 */
using System;
using Zebra.NGE.API;
using System.Collections;
using System.Threading;

namespace rfid.api.NGEAPIAdapter
{
    partial class NGEAdapter
    {
        /// <summary>
        /// Runs an NXP ChangeConfig on a tag, waits for it, and returns the resulting config word
        /// in tagData. There is no try block, so exceptions from validation, the configuration
        /// calls or Start all reach the caller.
        /// </summary>
        public RFIDResults ChangeConfigWait(string tagID, NXP.ChangeConfigParams changeConfigParams,
                                                AntennaInfo antennaInfo,
                                                TriggerInfo triggerInfo,
                                                ref TagData tagData)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            // A null or empty tagID passes; only a non-empty ID must have an even length, so 24
            // characters pass and 23 are rejected.
            if (!String.IsNullOrEmpty(tagID))
            {
                if (tagID.Length % 2 != 0)
                {
                    result = RFIDResults.RFID_API_PARAM_ERROR;
                    throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
                }
            }

            if (changeConfigParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            rfidGlobalData.CurrentAccessOpInfo.m_NXPChangeConfigParams = new NXP.ChangeConfigParams();
            rfidGlobalData.CurrentAccessOpInfo.m_NXPChangeConfigParams = changeConfigParams;
            bool IsAccessPasswordParam = false;

            if (antennaInfo != null)
            {
                // For each antenna the criteria, password and ChangeConfig records are written
                // again before that antenna is programmed, so the same parameter slots are
                // rewritten once per antenna. A failed write returns
                // RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED at once, leaving earlier antennas as
                // already configured.
                foreach (UInt16 AntennaId in antennaInfo.AntennaID)
                {
                    UInt32 currentAccessCriteriaId = 0;
                    UInt32 selectCriteriaId = 0;

                    UInt16 currentAccessControlStopCount = 0;
                    currentAccessCriteriaId = ConfigureAccessCriteria(tagID);
                    // Once a password record is written, IsAccessPasswordParam stays true for
                    // later antennas, which keeps the ChangeConfig record in slot 2.
                    if (changeConfigParams.AccessPassword != 0)
                    {
                        result = ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1);
                        if (result != RFIDResults.RFID_API_SUCCESS)
                        {
                            return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;

                        }
                        IsAccessPasswordParam = true;
                    }
                    // The returned bitmask marks which access slots were configured. When the
                    // ChangeConfig set fails, the bitmask is empty and the failure is reported.
                    ulong configUsed = ConfigureChangeConfigParams(changeConfigParams, IsAccessPasswordParam, currentAccessCriteriaId, 1);
                    if (configUsed == 0)
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    // ConfigureInventoryParams gives this antenna's own stop count, and the select
                    // filter for tagID is rebuilt on every pass.
                    currentAccessControlStopCount = ConfigureInventoryParams(AntennaId);
                    selectCriteriaId = ConfigureSelectFilters(tagID);
                    UpdateAntennaConfigForAccessEvents(AntennaId, currentAccessControlStopCount, selectCriteriaId, (UInt64)configUsed);
                }

            }

            else
            {
                // With no antennaInfo the same steps run for antennas 1 through
                // NumAntennaSupported. If that count is zero, the loop is skipped and Start still
                // runs.
                for (UInt16 i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                {

                    UInt32 currentAccessCriteriaId = 0;
                    UInt32 selectCriteriaId = 0;

                    UInt16 currentAccessControlStopCount = 0;

                    currentAccessCriteriaId = ConfigureAccessCriteria(tagID);
                    if (changeConfigParams.AccessPassword != 0)
                    {
                        result = ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1);
                        if (result != RFIDResults.RFID_API_SUCCESS)
                        {
                            return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;

                        }
                        IsAccessPasswordParam = true;
                    }
                    ulong configUsed = ConfigureChangeConfigParams(changeConfigParams, IsAccessPasswordParam, currentAccessCriteriaId, 1);
                    if (configUsed == 0)
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    currentAccessControlStopCount = ConfigureInventoryParams(i);
                    selectCriteriaId = ConfigureSelectFilters(tagID);
                    UpdateAntennaConfigForAccessEvents(i, currentAccessControlStopCount,
                            selectCriteriaId, configUsed);
                }

            }
   EnablePacketTypeForAccess();
 
                // A new trigger stops after one observation of a tag or a 500 timeout; the value
                // passed in triggerInfo is not used.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                triggerInfo.StopTrigger.TagObservation.N = 1;
                triggerInfo.StopTrigger.TagObservation.Timeout = 500;
                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                nGEApi.IsAccessOperation = true;
                // AccessOperationType 49 matches the AccessOpType written in the ChangeConfig
                // record.
                nGEApi.AccessOperationType = 49;

                result = Start(triggerInfo);

                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    // A failed start clears IsAccessOperation.
                    nGEApi.IsAccessOperation = false;
                    return result;
                }

                TagData awaitedTag = null;
                // The result of GetAccessTagData is returned to the caller.
                result = GetAccessTagData(tagID, ref awaitedTag);
                if (result == RFIDResults.RFID_API_SUCCESS)
                {

                    if ((awaitedTag != null))
                    {
                        // Only the tag ID is compared here. When the IDs differ, tagData keeps the
                        // caller's value and the success result from GetAccessTagData is still
                        // returned.
                        if ((awaitedTag != null) && (tagID == awaitedTag.TagID))
                        {
                            // The caller receives the awaitedTag object itself, and the
                            // assignments below write its own values back into it.
                            tagData = awaitedTag;
                        tagData.m_sTagID = awaitedTag.TagID;
                        tagData.m_AntennaID = awaitedTag.AntennaID;
                        tagData.m_CRC = awaitedTag.CRC;
                        tagData.m_ChannelIndex = awaitedTag.ChannelIndex;
                        tagData.m_eOpCode = awaitedTag.OpCode;
                        tagData.m_MemoryBankData = awaitedTag.MemoryBankData;

                        // The config word is read from nGEApi.ConfigWord, state held on nGEApi,
                        // and not from awaitedTag.
                        tagData.AccessOperationResult = new AccessOperationResult(){ NXPChangeConfigResult = new NXP.ChangeConfigResult(){ m_ConfigWord = nGEApi.ConfigWord}};
                    }

                    }
                }
          
            return result;
        }

        /// <summary>
        /// Starts a ChangeConfig for tags matched by accessFilter and returns once Start succeeds,
        /// without collecting results. It passes stop count 0 to the record and builds no select
        /// filter, so selectCriteriaId stays 0. Each antenna's stop count comes from
        /// ConfigureAccessEventInventoryParams. As in the wait form, the records are rewritten for
        /// every antenna, and a failed write returns RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED.
        /// </summary>
        public RFIDResults ChangeConfigEvent(NXP.ChangeConfigParams changeConfigParams,
                                                    AccessFilter accessFilter, AntennaInfo antennaInfo)

        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            if (changeConfigParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            rfidGlobalData.CurrentAccessOpInfo.m_NXPChangeConfigParams = new NXP.ChangeConfigParams();
            rfidGlobalData.CurrentAccessOpInfo.m_NXPChangeConfigParams = changeConfigParams;
            bool IsAccessPasswordParam = false;

            if (antennaInfo != null)
            {
                foreach (UInt16 AntennaId in antennaInfo.AntennaID)
                {
                    UInt32 currentAccessCriteriaId = 0;
                    UInt32 selectCriteriaId = 0;

                    UInt16 currentAccessControlStopCount = 0;
                    currentAccessCriteriaId = ConfigureAccessCriteria(accessFilter);
                    if (changeConfigParams.AccessPassword != 0)
                    {
                        result = ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1);
                        if (result != RFIDResults.RFID_API_SUCCESS)
                        {
                            return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;

                        }
                        IsAccessPasswordParam = true;
                    }
                    ulong configUsed = ConfigureChangeConfigParams(changeConfigParams, IsAccessPasswordParam, currentAccessCriteriaId, 0);
                    if (configUsed == 0)
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    currentAccessControlStopCount = ConfigureAccessEventInventoryParams(AntennaId);
                    UpdateAntennaConfigForAccessEvents(AntennaId, currentAccessControlStopCount, selectCriteriaId, (UInt64)configUsed);
                }

            }

            else
            {
                for (UInt16 i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                {

                    UInt32 currentAccessCriteriaId = 0;
                    UInt32 selectCriteriaId = 0;

                    UInt16 currentAccessControlStopCount = 0;

                    currentAccessCriteriaId = ConfigureAccessCriteria(accessFilter);
                    if (changeConfigParams.AccessPassword != 0)
                    {
                        result = ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1);
                        if (result != RFIDResults.RFID_API_SUCCESS)
                        {
                            return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;

                        }
                        IsAccessPasswordParam = true;
                    }
                    ulong configUsed = ConfigureChangeConfigParams(changeConfigParams, IsAccessPasswordParam, currentAccessCriteriaId, 0);
                    if (configUsed == 0)
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    currentAccessControlStopCount = ConfigureAccessEventInventoryParams(i);
                    UpdateAntennaConfigForAccessEvents(i, currentAccessControlStopCount,
                            selectCriteriaId, configUsed);
                }

            }
            EnablePacketTypeForAccess();
            
            
            
            TriggerInfo triggerInfo;
                // The trigger allows one attempt, and no timeout is set on NumAttempts here,
                // unlike the 500 used by the block-permalock event form.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                triggerInfo.StopTrigger.NumAttempts.N = 1;
                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 49;

                result = Start(triggerInfo);

                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                    return result;
                }
          
            // This line is reached only after a successful Start, so it returns RFID_API_SUCCESS.
            return result;
        }
        /// <summary>
        /// Configures the Nxp Change Config Access Parameters
        /// </summary>

        private ulong ConfigureChangeConfigParams(NXP.ChangeConfigParams changeConfigParams,
            bool isaccessPasswordParam, UInt32 accessCriteriaId, UInt16 accessStopCount = 1)
        {
            // Writes the ChangeConfig AccessOperations record with AccessOpType 49 and returns a
            // 64-bit mask of the access slots in use. With a password, bit 0 marks the password
            // slot, the record goes to parameter 770 and bit 1 is added. Without one, the record
            // goes to 769 and only bit 0 is set.
            UInt32 Parameter_ID = 0;
            // The packet count restarts at zero, then gains one for a password and one for a
            // successful write.
            nGEApi.ExpectedAccessPackets = 0;
            BitArray bitmask = new BitArray(64);

            int count = 1;
            if (isaccessPasswordParam)
            {
                bitmask[count - 1] = true;
                count++;
                nGEApi.ExpectedAccessPackets++;
            }

            AccessOperations accessOperations = new AccessOperations();
            accessOperations.Enabled = 1;
            accessOperations.AccessOpType = 49;
            // The caller's NXPChangeConfigWord is sent as the config bits, and the password is
            // also copied into this record's accessStruct.
            accessOperations.NXPChangeConfigStruct.configBits = changeConfigParams.NXPChangeConfigWord;
            // Convert.ToByte throws OverflowException for an index above 255; that happens outside
            // the try, so it propagates instead of giving 0.
            accessOperations.AccessCriteriaIdx = Convert.ToByte(accessCriteriaId);
            accessOperations.AccessStopCount = accessStopCount;
            accessOperations.accessStruct.password = changeConfigParams.AccessPassword;


            Parameter_ID = 768 + (UInt32)(count);

            try
            {
                // The bit and the packet count are set only after the write succeeds, so a failure
                // returns 0 even when the password bit was already set.
                nGEApi.Commands.NGE_setParam((UInt16)Parameter_ID, accessOperations);
                bitmask[count - 1] = true;
                nGEApi.ExpectedAccessPackets++;
            }
            catch (Zebra.NGE.API.OperationFailureException ofe)
            {
                // When the set fails, the error is converted and an empty bitmask is returned.
                ErrorHelper(ofe.Result);
                return 0;
            }
            catch (Zebra.NGE.API.InvalidUsageException ex)
            {
                ErrorHelper(ex.Result);
                return 0;
            }
            return BitMaskArrayToULong(bitmask);

        }

        /// <summary>
        /// Runs an NXP SetEAS on a tag and waits for its status. Unlike ChangeConfigWait, it writes
        /// the criteria, password, SetEAS record and select filter once before the antenna loop,
        /// and antennas only receive their stop count and the shared bitmask. There is no try
        /// block, so exceptions from these calls reach the caller.
        /// </summary>
        public RFIDResults SetEASWait(string tagID, NXP.SetEASParams setEASParams, AntennaInfo antennaInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("SetEASWait:Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            if (!String.IsNullOrEmpty(tagID))
            {
                if (tagID.Length % 2 != 0)
                {
                    result = RFIDResults.RFID_API_PARAM_ERROR;
                    throw new InvalidUsageException("SetEASWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
                }
            }

            if (setEASParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("SetEASWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            rfidGlobalData.CurrentAccessOpInfo.m_SetEASParams = new NXP.SetEASParams();
            rfidGlobalData.CurrentAccessOpInfo.m_SetEASParams = setEASParams;
            bool IsAccessPasswordParam = false;

            UInt32 currentAccessCriteriaId = 0;
            UInt32 selectCriteriaId = 0;
            UInt16 currentAccessControlStopCount = 0;
            int ParameterId = 0;
            BitArray operationUsed = new BitArray(64);
            // The criteria are built from tagID even when it is null or empty, since only its
            // length parity was checked.
            currentAccessCriteriaId = ConfigureAccessCriteria(tagID);

            // A non-zero password takes slot 1 and bit 0, and ParameterId then moves the SetEAS
            // bit to bit 1.
            if (setEASParams.AccessPassword != 0)
            {
                result = ConfigureAccessPasswordParams(setEASParams.AccessPassword, 1);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("SetEASWait: Faild to set ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                    return result;
                }
                IsAccessPasswordParam = true;
                operationUsed[ParameterId] = true;
                ParameterId++;

            }

            // Stop count 1 goes with the SetEAS record. A failure returns ConfigureSetEASParams's
            // own result, not a fixed NXP error code as ChangeConfig does.
            result = ConfigureSetEASParams(setEASParams, IsAccessPasswordParam, currentAccessCriteriaId, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("SetEASWait: Faild to set ConfigureSetEASParams :" + result.ToString("f"), null, null);
                return result;

            }
            operationUsed[ParameterId] = true;
            ParameterId++;

            // The select filter is built once and shared by every antenna below.
            selectCriteriaId = ConfigureSelectFilters(tagID);

            if (antennaInfo != null)
            {
                    foreach (UInt16 AntennaId in antennaInfo.AntennaID)
                    {
                        currentAccessControlStopCount = ConfigureInventoryParams(AntennaId);
                        UpdateAntennaConfigForAccessEvents(AntennaId, currentAccessControlStopCount,
                                                           selectCriteriaId, BitMaskArrayToULong(operationUsed));
                    }
            }
            else
            {

                for (UInt16 i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                {
                    currentAccessControlStopCount = ConfigureInventoryParams(i);
                    UpdateAntennaConfigForAccessEvents(i, currentAccessControlStopCount,
                                                        selectCriteriaId, BitMaskArrayToULong(operationUsed));
                }
            }
     
                EnablePacketTypeForAccess();
                TriggerInfo triggerInfo;
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                triggerInfo.StopTrigger.TagObservation.N = 1;
                triggerInfo.StopTrigger.TagObservation.Timeout = 500;

                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                nGEApi.IsAccessOperation = true;
                // Type 52 is set for SetEAS, as 49 is for ChangeConfig.
                nGEApi.AccessOperationType = 52;

                result = Start(triggerInfo);
                // Tag data is awaited only when Start succeeds; otherwise Start's result is
                // returned.
                if (result == RFIDResults.RFID_API_SUCCESS)
                {

                    TagData awaitedTag = null;

                    result = GetAccessTagData(tagID, ref awaitedTag);
                    if (result == RFIDResults.RFID_API_SUCCESS)
                    {
                        
                            // Success needs a returned tag whose ID equals tagID and whose status
                            // is ACCESS_SUCCESS; otherwise the status is mapped to an RFIDResults
                            // error. No tag data goes back to the caller, who gets only the
                            // result.
                            if ((awaitedTag != null) && (tagID == awaitedTag.TagID) && awaitedTag.m_eOpStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS)
                            {
                                result = RFIDResults.RFID_API_SUCCESS;
                            }
                            else
                            {
                                result = GetRFIDErrorFromAcessResult(awaitedTag.m_eOpStatus);
                            }

                        }

                }

                else
                {
                    nGEApi.IsAccessOperation = false;
                }
            
            return result;
        }
        /// <summary>
        /// Starts a SetEAS for tags matched by accessFilter and returns after Start, without
        /// collecting results. No select filter is built, so selectCriteriaId stays 0 for every
        /// antenna, and each antenna's stop count comes from ConfigureAccessEventInventoryParams.
        /// </summary>
        public RFIDResults SetEASEvent(NXP.SetEASParams setEASParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("SetEASEvent:Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }
            if (setEASParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("SetEASEvent - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            rfidGlobalData.CurrentAccessOpInfo.m_SetEASParams = new NXP.SetEASParams();
            rfidGlobalData.CurrentAccessOpInfo.m_SetEASParams = setEASParams;
            bool IsAccessPasswordParam = false;

            UInt32 currentAccessCriteriaId = 0;
            UInt32 selectCriteriaId = 0;
            UInt16 currentAccessControlStopCount = 0;
            int ParameterId = 0;
            BitArray operationUsed = new BitArray(64);
            currentAccessCriteriaId = ConfigureAccessCriteria(accessFilter);

            if (setEASParams.AccessPassword != 0)
            {
                result = ConfigureAccessPasswordParams(setEASParams.AccessPassword, 1);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("SetEASEvent: Faild to set ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                    return result;
                }
                IsAccessPasswordParam = true;
                operationUsed[ParameterId] = true;
                ParameterId++;

            }

            // Stop count 1 is passed here too, while ChangeConfigEvent passes 0 for its record.
            result = ConfigureSetEASParams(setEASParams, IsAccessPasswordParam, currentAccessCriteriaId, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("SetEASEvent: Faild to set ConfigureSetEASParams :" + result.ToString("f"), null, null);
                return result;

            }
            operationUsed[ParameterId] = true;
            ParameterId++;

            if (antennaInfo != null)
            {
                    foreach (UInt16 AntennaId in antennaInfo.AntennaID)
                    {
                        currentAccessControlStopCount = ConfigureAccessEventInventoryParams(AntennaId);
                        UpdateAntennaConfigForAccessEvents(AntennaId, currentAccessControlStopCount,
                                                           selectCriteriaId, BitMaskArrayToULong(operationUsed));
                    }

            }
            else
            {
                for (UInt16 i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                {
                    currentAccessControlStopCount = ConfigureAccessEventInventoryParams(i);
                    UpdateAntennaConfigForAccessEvents(i, currentAccessControlStopCount,
                                                        selectCriteriaId, BitMaskArrayToULong(operationUsed));
                }
            }
            
            EnablePacketTypeForAccess();
                TriggerInfo triggerInfo;
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                // The trigger allows one attempt, with no timeout set on NumAttempts.
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                triggerInfo.StopTrigger.NumAttempts.N = 1;
               
                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 52;

                result = Start(triggerInfo);
                // On a successful Start the method falls through and returns RFID_API_SUCCESS.
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                    return result;
                }
         
            return result;

        }
    }
}
