/*
 * Sets up and starts block-permalock access operations on the reader by writing AccessOperations
 * records through nGEApi.Commands.NGE_setParam, and also holds a builder for block-erase records.
 * Both public methods follow the same order. They validate the input, store the parameters in
 * rfidGlobalData.CurrentAccessOpInfo, get an access criteria index, write an optional password
 * record into slot 1 and the permalock record into the next slot, program each chosen antenna with
 * a bitmask of the used slots, install a stop trigger and call Start. BlockPermaLockWait then
 * reads the matching tag through GetAccessTagData, while BlockPermaLock returns once the operation
 * has started.
 */
using System;
using System.Collections;
using Zebra.NGE.API;
using System.Linq;
using System.Threading;
namespace rfid.api.NGEAPIAdapter
{
    partial class NGEAdapter
    {
        /// <summary>
        /// Writes a block-erase AccessOperations record with AccessOpType 7 and adds to
        /// nGEApi.ExpectedAccessPackets the packets this erase is counted for. Unlike the permalock
        /// builder below, it adds to the current count instead of resetting it. The record goes to
        /// parameter 768 + slot, where slot is 1, or 2 when a password record holds slot 1. NGE
        /// failures are mapped through ErrorHelper, and any other exception, such as a
        /// Convert.ToByte overflow, becomes RFID_API_PARAM_ERROR.
        /// </summary>
        private RFIDResults ConfigureBlockEraseAccessParams(TagAccess.BlockEraseAccessParams blockEraseAccessParams, bool isaccessPasswordParam, uint accessCriteriaId, UInt16 AccessStopCount = 1)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            int parameterID = 1;

            // A password record takes slot 1 and counts as one expected packet, so the erase
            // record moves to slot 2.
            if (isaccessPasswordParam)
            {
                parameterID++;
                nGEApi.ExpectedAccessPackets++;
            }

            AccessOperations accessOperations = new AccessOperations();
            accessOperations.Enabled = 1;
            accessOperations.AccessOpType = 7;
            accessOperations.blockEraseStruct.membank = Convert.ToByte(blockEraseAccessParams.MemoryBank);
            // ByteCount is halved into 16-bit words. A ByteCount of 512 or more gives over 255
            // words, so Convert.ToByte throws and the general catch returns RFID_API_PARAM_ERROR.
            accessOperations.blockEraseStruct.wordCount= Convert.ToByte(blockEraseAccessParams.ByteCount / 2);

            // The packet count rounds the word count up to groups of four. For example, 2 words
            // add 1, 8 words add 2, and 9 words give 9 / 4 + 1 = 3. A word count of 0 falls
            // through to the last branch and adds nothing.
            if (accessOperations.blockEraseStruct.wordCount >= 1 && accessOperations.blockEraseStruct.wordCount < 4)
                nGEApi.ExpectedAccessPackets = (byte)(nGEApi.ExpectedAccessPackets + 1);
            else if (accessOperations.blockEraseStruct.wordCount % 4 != 0)
                nGEApi.ExpectedAccessPackets = (byte)(nGEApi.ExpectedAccessPackets + (byte)((accessOperations.blockEraseStruct.wordCount / 4) + 1));
            else
                nGEApi.ExpectedAccessPackets = (byte)(nGEApi.ExpectedAccessPackets + (byte)(accessOperations.blockEraseStruct.wordCount / 4));

            // The byte offset is also halved into a word pointer, so an odd offset rounds down,
            // e.g. a ByteOffset of 7 becomes word 3.
            accessOperations.blockEraseStruct.wordPointer = (UInt16)(blockEraseAccessParams.ByteOffset / 2); 
            accessOperations.AccessCriteriaIdx = Convert.ToByte(accessCriteriaId);
            accessOperations.AccessStopCount = AccessStopCount;

            // errorCode is the parameter number passed to NGE_setParam: 769 for slot 1, 770 for
            // slot 2.
            UInt16 errorCode = (UInt16)(768 + parameterID);
            try
            {
                nGEApi.Commands.NGE_setParam(errorCode, accessOperations);
            }
            catch (Zebra.NGE.API.OperationFailureException re)
            {
                result = ErrorHelper(re.Result);
                logger.Error("Faild to set ConfigureBlockEraseAccessParams. " + re.Result.ToString(), null, null);
            }
            catch (Exception ex)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to set ConfigureBlockEraseAccessParams. " + ex.Message, null, null);
            }
            return result;

        }





        /// <summary>
        /// Runs a block permalock on the tag whose ID equals tagID and waits for its outcome. The
        /// checks before the try block throw InvalidUsageException straight to the caller; failures
        /// after that are logged and returned as RFIDResults. On success tagData receives the
        /// awaited tag. If the reader reports another tag or a failed status, that status is mapped
        /// to an error through GetRFIDErrorFromAcessResult.
        /// </summary>
        public RFIDResults BlockPermaLockWait(string tagID, TagAccess.BlockPermalockAccessParams blockPermalockAccessParams,
                                                    AntennaInfo antennaInfo,
                                                    TriggerInfo triggerInfo,
                                                    ref TagData tagData)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            // An access operation cannot start while an inventory runs; this case returns an error
            // code instead of throwing.
            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            if (tagID == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is null", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is empty", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // tagID must have an even number of characters, so an ID of length 5 is rejected while
            // one of length 24 passes.
            if (tagID.Length % 2 != 0)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (blockPermalockAccessParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams is null", Resources.GetString("ERROR_PARAMETER_NULL"));           

            }

            if (blockPermalockAccessParams.Mask == null)
            {
                throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (blockPermalockAccessParams.MaskLength == 0)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams.Length", Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }

            try
            {
                // The caller's object is stored in the shared CurrentAccessOpInfo, replacing what
                // any earlier operation left there.
                rfidGlobalData.CurrentAccessOpInfo.m_BlockPermalockAccessParams = new TagAccess.BlockPermalockAccessParams();
                rfidGlobalData.CurrentAccessOpInfo.m_BlockPermalockAccessParams = blockPermalockAccessParams;

                bool IsAccessPasswordParam = false;

                // operationUsed marks which access slots this run fills: bit 0 for the first
                // record and bit 1 for the second. It is turned into a ulong once for each
                // antenna.
                BitArray operationUsed = new BitArray(64);
                uint currentAccessCriteriaId = 1;
                int ParameterID = 0;
                uint selectCriteriaId = 1;
                UInt16 currentAccessControlStopCount = 1;

                // The criteria built from tagID give the index that the access records below carry
                // as AccessCriteriaIdx.
                currentAccessCriteriaId = ConfigureAccessCriteria(tagID);

                // A zero password means no password record is written. Otherwise the password
                // takes slot 1 and bit 0, and the permalock record moves to the next slot.
                if (blockPermalockAccessParams.AccessPassword != 0)
                {
                    result = ConfigureAccessPasswordParams(blockPermalockAccessParams.AccessPassword, 1);
                    if (result != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("BlockPermalock: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                        return result;
                    }
                    operationUsed[0] = true;
                    ParameterID++;
                    IsAccessPasswordParam = true;
                }

                // Stop count 0 is passed here instead of the default 1. This call resets
                // ExpectedAccessPackets, so it must follow the password step, whose packet it
                // counts again through IsAccessPasswordParam.
                result = ConfigureBlockPermaLockAccessParams(blockPermalockAccessParams, IsAccessPasswordParam, currentAccessCriteriaId, 0);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + result.ToString("f"), null, null);
                    return result;

                }
                // ParameterID is 0 without a password and 1 with one, so the permalock bit matches
                // the slot its record used.
                operationUsed[ParameterID] = true;
                ParameterID++;

                // The select filter built from tagID returns an index that goes into every
                // antenna's configuration below.
                selectCriteriaId = ConfigureSelectFilters(tagID);

                // Only the listed antennas are configured. With no antennaInfo, every antenna from
                // 1 to NumAntennaSupported is configured, each with its own stop count from
                // ConfigureInventoryParams.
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
                // A new trigger replaces the triggerInfo argument, so the run always stops after
                // one observation of a tag or a 500 timeout, whatever the caller passed.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                triggerInfo.StopTrigger.TagObservation.N = 1;
                triggerInfo.StopTrigger.TagObservation.Timeout = 500;
                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                // These nGEApi flags are set before Start; AccessOperationType 8 matches the
                // AccessOpType written in the permalock record.
                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 8;
                nGEApi.SelectedMemoryBankAccessOperation = (int)blockPermalockAccessParams.MemoryBank;
                result = Start(triggerInfo);

                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                    return result;
                }

                TagData awaitedTag = null;
                // GetAccessTagData fills awaitedTag for tagID, and only a success result leads to
                // the checks below.
                result = GetAccessTagData(tagID, ref awaitedTag);

                if (result == RFIDResults.RFID_API_SUCCESS )
                {

                    // All three must hold: a tag came back, its ID equals tagID exactly with
                    // ordinal, case-sensitive string comparison, and its status is ACCESS_SUCCESS.
                    if ((awaitedTag != null) && (tagID == awaitedTag.TagID) && awaitedTag.m_eOpStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS)
                    {
                        // The caller receives the awaitedTag object itself, and the assignments
                        // that follow write its own values back into it.
                        tagData = awaitedTag;
                        tagData.m_sTagID = awaitedTag.TagID;
                        tagData.m_AntennaID = awaitedTag.AntennaID;
                        tagData.m_CRC = awaitedTag.CRC;
                        tagData.m_ChannelIndex = awaitedTag.ChannelIndex;
                        tagData.m_eMemoryBank = awaitedTag.MemoryBank;
                        tagData.m_eOpCode = awaitedTag.OpCode;
                        tagData.m_MemoryBankData = awaitedTag.MemoryBankData;
                   
                    }
                    else
                    {
                        result = GetRFIDErrorFromAcessResult(awaitedTag.m_eOpStatus);
                    }

                }

            }
            catch (Zebra.NGE.API.InvalidUsageException ex)
            {
                // Exceptions raised inside the try, including those from the configuration calls,
                // are turned into a result here instead of reaching the caller. Any type other
                // than the two NGE exceptions becomes RFID_API_PARAM_ERROR.
                result = ErrorHelper(ex.Result);
                logger.Error("Faild to start BlockPermaLock Operation." + ex.Result.ToString("f"), null, null);
            }
            catch (Zebra.NGE.API.OperationFailureException fe)
            {
                result = ErrorHelper(fe.Result);
                logger.Error("Faild to start BlockPermaLock Operation." + fe.Result.ToString("f"), null, null);
            }
            catch (Exception ex)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start BlockPermaLock Operation." + ex.Message, null, null);
            }
            return result;

        }

        /// <summary>
        /// Starts a block permalock for tags matched by accessFilter and returns once Start
        /// succeeds, without waiting for results, so tagData is left untouched. Unlike the wait
        /// form it takes no tagID, builds no select filter, and configures antennas through
        /// ConfigureAccessEventInventoryParams.
        /// </summary>
        public RFIDResults BlockPermaLock(TagAccess.BlockPermalockAccessParams blockPermalockAccessParams,
                                                    AccessFilter accessFilter,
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

   
            if (blockPermalockAccessParams == null)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams is null", Resources.GetString("ERROR_PARAMETER_NULL"));           

            }

            if (blockPermalockAccessParams.Mask == null)
            {
                throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (blockPermalockAccessParams.MaskLength == 0)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams.Length", Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }

            try
            {
                rfidGlobalData.CurrentAccessOpInfo.m_BlockPermalockAccessParams = new TagAccess.BlockPermalockAccessParams();
                rfidGlobalData.CurrentAccessOpInfo.m_BlockPermalockAccessParams = blockPermalockAccessParams;
                
                bool IsAccessPasswordParam = false;
              
                BitArray operationUsed = new BitArray(64);
                uint currentAccessCriteriaId = 1;
                int ParameterID = 0;

                // selectCriteriaId keeps the value 1 because this form never builds select
                // filters.
                uint selectCriteriaId = 1;
                UInt16 currentAccessControlStopCount = 1;
                currentAccessCriteriaId = ConfigureAccessCriteria(accessFilter);




                if (blockPermalockAccessParams.AccessPassword != 0)
                {
                    result = ConfigureAccessPasswordParams(blockPermalockAccessParams.AccessPassword, 1);
                    if (result != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("BlockPermalock: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
                        return result;
                    }
                    operationUsed[0] = true;
                    ParameterID++;
                    IsAccessPasswordParam = true;
                }

                // As in the wait form, the permalock record gets stop count 0 and resets
                // ExpectedAccessPackets, so it must follow the password step.
                result = ConfigureBlockPermaLockAccessParams(blockPermalockAccessParams, IsAccessPasswordParam, currentAccessCriteriaId, 0);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + result.ToString("f"), null, null);
                    return result;

                }
                operationUsed[ParameterID] = true;
                ParameterID++;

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

                    // The trigger is built here as well, with one attempt and a 500 timeout,
                    // whatever the triggerInfo argument held.
                    triggerInfo = new TriggerInfo();
                    triggerInfo.StopTrigger = new StopTrigger();
                    triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                    triggerInfo.StopTrigger.NumAttempts.Timeout = 500;
                    triggerInfo.StopTrigger.NumAttempts.N = 1; 

                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 8;
                nGEApi.SelectedMemoryBankAccessOperation = (int)blockPermalockAccessParams.MemoryBank;
                // With no waiting step, a success result here only means the operation started.
                result = Start(triggerInfo);


                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    nGEApi.IsAccessOperation = false;
                    return result;
                }

            }
            catch (Zebra.NGE.API.InvalidUsageException ex)
            {
                result = ErrorHelper(ex.Result);
                logger.Error("Faild to start Block PermLock operation.:" + ex.Result.ToString(), null, null);
            }
            catch (Zebra.NGE.API.OperationFailureException fe)
            {
                result = ErrorHelper(fe.Result);
                logger.Error("Faild to start Block PermLock operation.:" + fe.Result.ToString(), null, null);
            }
            catch (Exception ex)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start Block PermLock operation.:" + ex.Message, null, null);
            }
            return result;
        }

        /// <summary>
        /// Writes the permalock AccessOperations record with AccessOpType 8 and restarts
        /// nGEApi.ExpectedAccessPackets from zero. It counts 1 for the permalock, plus 1 when a
        /// password record comes before it. The mask bytes are packed two at a time into 16-bit
        /// words. Only the two NGE exception types are caught and mapped through ErrorHelper; other
        /// exceptions reach the caller's try block.
        /// </summary>
        private RFIDResults ConfigureBlockPermaLockAccessParams(TagAccess.BlockPermalockAccessParams blockPermalockAccessParams, bool isaccessPasswordParam, uint accessCriteriaId, UInt16 AccessStopCount = 1)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            nGEApi.ExpectedAccessPackets = 0;


            int parameterID = 1;

            if (isaccessPasswordParam)
            {
                parameterID++;
                nGEApi.ExpectedAccessPackets++;
            }

            AccessOperations accessOperations = new AccessOperations();
            accessOperations.Enabled = 1;
            accessOperations.AccessOpType = 8;
            accessOperations.blockPermaLockStruct.membank = Convert.ToByte(blockPermalockAccessParams.MemoryBank);
            // Unlike the erase builder, ByteOffset and ByteCount pass through without scaling as
            // the block pointer and block range. A ByteCount above 255 makes Convert.ToByte throw.
            accessOperations.blockPermaLockStruct.blockPointer = (UInt16)blockPermalockAccessParams.ByteOffset;
            accessOperations.blockPermaLockStruct.blockRange = Convert.ToByte(blockPermalockAccessParams.ByteCount);
            accessOperations.blockPermaLockStruct.readLock = Convert.ToByte(blockPermalockAccessParams.ReadLock);
            // The password is also copied into this record's accessStruct, in addition to any
            // separate password record.
            accessOperations.accessStruct.password = blockPermalockAccessParams.AccessPassword;
            // Support for mask
            UInt16[] mask = new UInt16[blockPermalockAccessParams.MaskLength / 2];
            try
            {
                int i = 0;
                for (int n = 0; n < blockPermalockAccessParams.MaskLength; n += 2)
                {
                    // Each byte pair starting at n is combined by GetUshortFromTwoByteArray, which
                    // is given the host byte order through BitConverter.IsLittleEndian. A
                    // MaskLength of 4 yields two words, built from bytes 0-1 and 2-3.
                    mask[(i++)] = GetUshortFromTwoByteArray(blockPermalockAccessParams.Mask, n, BitConverter.IsLittleEndian);
                }
                accessOperations.blockPermaLockStruct.mask = mask.ToList();
                accessOperations.AccessCriteriaIdx = Convert.ToByte(accessCriteriaId);
                accessOperations.AccessStopCount = AccessStopCount;
                UInt16 errorCode = (UInt16)(768 + parameterID);
                nGEApi.Commands.NGE_setParam(errorCode, accessOperations);
                // The permalock packet is counted only after NGE_setParam succeeds, so a failed
                // write leaves just the password's count.
                nGEApi.ExpectedAccessPackets += 1;
            }
            catch (Zebra.NGE.API.InvalidUsageException ie)
            {
                result = ErrorHelper(ie.Result);


            }
            catch (Zebra.NGE.API.OperationFailureException oe)
            {
                result = ErrorHelper(oe.Result);
            }

            return result;
        }
    }
}
