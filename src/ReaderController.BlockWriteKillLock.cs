/*
 * Starts block-write, kill and lock operations on tags through the reader command interface held
 * in ngeApi. Each public method refuses to run while an inventory is active, checks its arguments
 * and stores the parameters in globalData.accessOperationParams. It then programs access-operation
 * slots with NGE_setParam at parameter IDs 769 upward: a password slot first when one is needed,
 * then the operation itself. Every chosen antenna is bound to an inventory target, a select mask
 * and a bit mask of those slots; the method then sets its own fixed stop trigger, marks ngeApi as
 * running an access operation of a given type and sets the start trigger. The Wait variants select
 * the tag by ID, stop after one tag observation or a timeout of 500, and block in WaitForTag for
 * that tag's result.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using rfid.api;

internal partial class ReaderController
{
    /// <summary>
    /// Starts a block write on tags chosen by an access filter and returns once the start trigger
    /// is set, without waiting for the tag's outcome.
    /// </summary>
    public RFIDResults BlockWrite(TagAccess.WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        // Check for inventorying
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            // An active inventory blocks any access operation, and this is reported as a result
            // code rather than thrown.
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        // These checks sit outside the try block, so an InvalidUsageException raised here reaches
        // the caller instead of being turned into a result code.
        if (writeAccessParams == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        } 
        else if(writeAccessParams.WriteData == null)
        {
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if(writeAccessParams.WriteDataLength == 0)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
        }

        try
        {
            // The second assignment replaces the fresh instance, so the shared access parameters
            // end up holding writeAccessParams.
            globalData.accessOperationParams.m_WriteAccessParams = new TagAccess.WriteAccessParams();
            globalData.accessOperationParams.m_WriteAccessParams = writeAccessParams;

            bool passwordFlag = false;
            uint accessCriteriaIndex = 1;
            uint selectOpsBitMask = 0;
            ushort inventoryParamIndex = 0;
            // accessOpCount is the next bit to set in accessOpsBitMask; each configured slot sets
            // one bit in order, so bit 0 is the password slot when one exists and the block-write
            // slot follows it.
            int accessOpCount = 0;
            /* BitArray to fine out which param block has are selected and configured -- SelectCriteria, AccessParams */
            BitArray accessOpsBitMask = new BitArray(64);
            /* Fill the Select Criteria */
            accessCriteriaIndex = ConfigureAccessFilter(accessFilter);
            /* Fill the Access Password */
            if (writeAccessParams.AccessPassword != 0)
            {
                // The password always goes to slot index 1, parameter 769; passwordFlag then makes
                // ConfigureBlockWriteAccessParams move the write to 770, so the two never share a
                // slot. A zero AccessPassword skips this slot entirely.
                Result = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
                if (Result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockWriteWait: Faild to ConfigureAccessPasswordParams :" + Result.ToString("f"));
                    return Result;
                }
                /* update the set flags now */
                accessOpsBitMask[accessOpCount] = true;
                accessOpCount++;
                passwordFlag = true;
            }
            /* Configure Block Write Access Parameter */
            Result = ConfigureBlockWriteAccessParams(writeAccessParams, passwordFlag, accessCriteriaIndex, 0);
            // The write slot was just programmed with an access stop count of 0, where the wait
            // variant uses 1; a failure returns before any antenna is bound.
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + Result.ToString("f"));
                return Result;
            }
            /* update the set flags now */
            accessOpsBitMask[accessOpCount] = true;
            // After this the mask is 0x1 without a password (write only) or 0x3 with one (password
            // at bit 0, write at bit 1), and it is the same for every antenna below.
            accessOpCount++;
            /* Fill Antenna Info */
            if (antennaInfo != null)    /* Antenna parameters are specified */
            {
                // Each listed antenna gets its own inventory target index from
                // ConfigureInventoryTargetA, while the select and access masks passed to
                // SetAccessAntennaOlio are identical across antennas.
                foreach (ushort AntennaID in antennaInfo.AntennaID)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(AntennaID);
                    // selectOpsBitMask stays 0 in this variant because only the wait variant
                    // builds a select operation for a tag ID.
                    this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            else    /* Use all the antennas, supported and connected */
            {
                // Antenna IDs are 1-based here: with NumAntennaSupported = 4, antennas 1 to 4 are
                // configured, and with 0 none are.
                for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                    this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            // Tag-report configuration is applied after every antenna is bound and before the stop
            // and start triggers are set.
            ConfigureTagPackets();

            // The caller's triggerInfo is replaced here, so the operation always stops after one
            // attempt whatever was passed in, and the null check below always succeeds.
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;

           // Default triggers
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                this.SetStopCondition(triggerInfo.StopTrigger);
            }
            
            // The access flags are set before SetStartTrigger; type 6 matches the AccessOpType
            // written by ConfigureBlockWriteAccessParams, and the memory bank is recorded
            // alongside it.
            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 6;
            ngeApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;

            Result = this.SetStartTrigger(triggerInfo);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                // Clears the flag raised above when the start trigger cannot be set, so ngeApi
                // does not report an access operation that never began.
                ngeApi.IsAccessOperation = false;
                return Result;
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException ex)
        {
            // Reader API exceptions carry their own result code, which MapConnectionStatus turns
            // into the RFIDResults value returned.
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start BlockWrite.:" + ex.Result.ToString());
        }
        catch(Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start BlockWrite.:" + ex.Result.ToString());
        }
        catch (Exception ex)
        {
            // Any other exception, including an InvalidUsageException of this library, ends as
            // RFID_API_PARAM_ERROR with only its message logged.
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start BlockWrite.:" + ex.Message);
        }

        return Result;

    }
    
    /// <summary>
    /// Performs the block write on one tag chosen by its ID and blocks until that tag's report
    /// arrives. Unlike BlockWrite, the argument checks sit inside the outer try, so a bad argument
    /// is not thrown: tagID "ABC" has odd length, Result becomes RFID_API_PARAM_ERROR, the
    /// exception is caught by the outer handler, logged, and that code is returned.
    /// </summary>
    public RFIDResults BlockWriteWait(string tagID, TagAccess.WriteAccessParams  writeAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        try
        {
            // Check for inventorying
            if (ngeApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            /* Sanity check the input parameters ? */
            if (tagID == null)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            else if (tagID.Length == 0)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            else if ((tagID.Length % 2) != 0)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (writeAccessParams == null)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            else if (writeAccessParams.WriteData == null)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            else if (writeAccessParams.WriteDataLength == 0)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }

            try
            {
                globalData.accessOperationParams.m_WriteAccessParams = new TagAccess.WriteAccessParams();
                globalData.accessOperationParams.m_WriteAccessParams = writeAccessParams;

                bool passwordFlag = false;
                // The criteria index comes from SetTagIdCriteria(tagID) instead of
                // ConfigureAccessFilter, tying the write slot to the requested tag ID.
                uint accessCriteriaIndex = 1;
                uint selectOpsBitMask = 1;
                ushort inventoryParamIndex = 0;
                int accessOpCount = 0;
                /* BitArray to fine out which param block has are selected and configured -- SelectCriteria, AccessParams */
                BitArray accessOpsBitMask = new BitArray(64);
                /* Fill the Select Criteria */
                accessCriteriaIndex = SetTagIdCriteria(tagID);
                /* Fill the Access Password */
                if (writeAccessParams.AccessPassword != 0)
                {
                    // Same password slot as BlockWrite: parameter 769 and bit 0 of the access
                    // mask, with passwordFlag shifting the write slot to 770.
                    Result = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
                    if (Result != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("BlockWriteWait: Faild to ConfigureAccessPasswordParams :" + Result.ToString("f"));
                        return Result;
                    }
                    /* update the set flags now */
                    accessOpsBitMask[accessOpCount] = true;
                    accessOpCount++;
                    passwordFlag = true;
                }
                /* Configure Block Write Access Parameter */
                Result = ConfigureBlockWriteAccessParams(writeAccessParams, passwordFlag, accessCriteriaIndex, 1);
                // The write slot is set with an access stop count of 1 here, where BlockWrite
                // passes 0.
                if (Result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + Result.ToString("f"));
                    return Result;
                }
                /* update the set flags now */
                accessOpsBitMask[accessOpCount] = true;
                accessOpCount++;
                /* Configure Select Criteria */
                selectOpsBitMask = this.ConfigureSelectOperation(tagID);

                /* Fill Antenna Info */
                if (antennaInfo != null)    /* Antenna parameters are specified */
                {
                    foreach (ushort AntennaID in antennaInfo.AntennaID)
                    {
                        inventoryParamIndex = this.ConfigureInventoryTargetA(AntennaID);
                        // ConfigureSelectOperation runs again for every antenna, after the call
                        // before the loop, and the value from this latest call is the one bound to
                        // the antenna.
                        selectOpsBitMask = this.ConfigureSelectOperation(tagID);

                        this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                    }
                }
                else    /* Use all the antennas, supported and connected */
                {
                    for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                    {
                        inventoryParamIndex = this.ConfigureInventoryTargetA(antennaId);
                        // Same per-antenna target and select setup when all supported antennas, 1
                        // to NumAntennaSupported, are used.
                        selectOpsBitMask = this.ConfigureSelectOperation(tagID);

                        this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                    }
                }
                ConfigureTagPackets();

                // The caller's triggerInfo is discarded; the wait variant always stops after one
                // tag observation or a timeout of 500.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                triggerInfo.StopTrigger.TagObservation.N = 1;
                triggerInfo.StopTrigger.TagObservation.Timeout = 500;

                // Default triggers
                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    this.SetStopCondition(triggerInfo.StopTrigger);
                }
                
                // Type 6 and the memory bank are recorded on ngeApi before the start trigger, as
                // in BlockWrite.
                ngeApi.IsAccessOperation = true;
                ngeApi.AccessOperationType = 6;
                ngeApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;
                Result = this.SetStartTrigger(triggerInfo);
                if (Result != RFIDResults.RFID_API_SUCCESS)
                {
                    // A failed start clears the access flag and returns without calling
                    // WaitForTag.
                    ngeApi.IsAccessOperation = false;
                    return Result;
                }
                else
                {
                    TagData tmpTagData = null;
                    // WaitForTag fills tmpTagData with the report for tagID; when its own result
                    // is not RFID_API_SUCCESS, that result is returned unchanged.
                    Result = this.WaitForTag(tagID, ref tmpTagData);
                    if (Result == RFIDResults.RFID_API_SUCCESS)
                    {
                        // Success needs a report that exists, carries exactly the requested TagID
                        // (string equality is ordinal, so letter case matters) and has opStatus 0;
                        // any other status is translated by MapAccessStatus.
                        if (tmpTagData != null && tagID == tmpTagData.TagID && tmpTagData.opStatus == 0)
                        {
                            Result = RFIDResults.RFID_API_SUCCESS;
                        }
                        else
                        {
                            Result = MapAccessStatus(tmpTagData.opStatus);
                        }
                    }
                }

            }
            catch (Zebra.NGE.API.InvalidUsageException ex)
            {
                // Reader API exceptions from the configuration steps are mapped to result codes
                // here without logging.
                Result = MapConnectionStatus(ex.Result);
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                Result = MapConnectionStatus(ex.Result);
            }
            catch (Exception ex)
            {
                Result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start BlockWriteWait.:" + ex.Message);
            }
        }
        catch (Exception ex)
        {
            // This outer handler only logs, so Result keeps the value set before the throw; every
            // argument check sets RFID_API_PARAM_ERROR first, so that is what a rejected argument
            // returns.
            logger.Error("Faild to start BlockWriteWait.:" + ex.Message);
        }
        return Result;

    }
    /// <summary>
    /// Builds the block-write access operation from writeAccessParams, writes it to the slot after
    /// the optional password slot, and recomputes ngeApi.ExpectedSeqCount for it. Errors raised
    /// inside the try are returned as codes: OperationFailureException is mapped, anything else
    /// becomes RFID_API_PARAM_ERROR.
    /// </summary>
    private RFIDResults ConfigureBlockWriteAccessParams(TagAccess.WriteAccessParams writeAccessParams, bool bPassword, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;
        // The count restarts at zero on each call; the password slot, when present, contributes
        // one, and the word groups below add the rest.
        ngeApi.ExpectedSeqCount = 0;
        int index = 1;
        if (bPassword == true)
        {
            // With a password the write moves from slot 1 (parameter 769) to slot 2 (parameter
            // 770), leaving 769 to the password operation.
            index++;
            ngeApi.ExpectedSeqCount++;
        }
        // The operation struct carries the access password in accessStruct next to the block-write
        // fields, with type 6 as its operation type.
        Zebra.NGE.API.AccessOperations accessMember = new Zebra.NGE.API.AccessOperations();
        accessMember.Enabled = 1;
        accessMember.AccessOpType = 6;
        accessMember.blockWriteStruct.membank = Convert.ToByte(writeAccessParams.MemoryBank);
        accessMember.accessStruct.password = writeAccessParams.AccessPassword;
        // WriteDataLength counts bytes and is halved into 16-bit words, so it needs to be even:
        // with 3, the array holds one word, and the loop's second pass at i = 2 goes out of range,
        // which the general handler returns as RFID_API_PARAM_ERROR.
        ushort[] writeData = new ushort[writeAccessParams.WriteDataLength / 2];
        try
        {
            int writeDataIndex = 0;
            for (int i = 0; i < writeAccessParams.WriteDataLength; i+=2)
            {
                // Each word is built from bytes i and i + 1, and the host byte order decides which
                // of the two ends up high (see ReadWord).
                writeData[writeDataIndex++] = ReadWord(writeAccessParams.WriteData,i,BitConverter.IsLittleEndian);
            }

            // wordCount is a byte, so more than 255 words (WriteDataLength of 512 or more) makes
            // Convert.ToByte throw OverflowException, and the method returns RFID_API_PARAM_ERROR.
            accessMember.blockWriteStruct.wordCount = Convert.ToByte(writeAccessParams.WriteDataLength/2);
            // The three branches add the number of four-word groups, rounded up, to the expected
            // sequence count: 3 words give 1, 6 words give 6/4 + 1 = 2, 8 words give 8/4 = 2; with
            // a password, 6 words make the total 3.
            if(accessMember.blockWriteStruct.wordCount >= 1 && accessMember.blockWriteStruct.wordCount < 4)
            {
                ngeApi.ExpectedSeqCount++;
            }
            else if(accessMember.blockWriteStruct.wordCount % 4 != 0)
            {
                ngeApi.ExpectedSeqCount += Convert.ToByte(accessMember.blockWriteStruct.wordCount / 4 + 1);
            }
            else
            {
                ngeApi.ExpectedSeqCount += Convert.ToByte(accessMember.blockWriteStruct.wordCount / 4);
            }

            // The byte offset is halved to a word pointer with truncation, so ByteOffset 5 starts
            // the write at word 2, the same as ByteOffset 4.
            accessMember.blockWriteStruct.wordPointer = (ushort)(writeAccessParams.ByteOffset / 2);

            accessMember.blockWriteStruct.data = writeData.ToList();
             
            // Convert.ToByte also throws for a criteria index above 255, which ends in the general
            // handler.
            accessMember.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);
            accessMember.AccessStopCount = accessStopCount;
            // Slot parameter IDs start at 768, so index 1 gives 769 and index 2 gives 770.
            ushort paramId = (ushort)(768 + index);
            /* Set the parameter */
            ngeApi.Commands.NGE_setParam(paramId, accessMember);
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            // OperationFailureException is mapped here; a reader InvalidUsageException has no
            // handler of its own and falls to the general one below.
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to set ConfigureBlockWriteAccessParams. " + ex.Result.ToString());
        }
        catch (Exception ex)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to set ConfigureBlockWriteAccessParams. " + ex.Message);
        }
        return Result;
    }
    /// <summary>
    /// Combines two bytes of data, starting at index, into one 16-bit word, with the byte order
    /// chosen by isLittleEndian.
    /// </summary>
    private ushort ReadWord(byte[] data, int index, bool isLittleEndian = false)
    {
        byte[] streamInBytes = new byte[2];
        ushort returnValue = 0;
        streamInBytes[0] = data[index];
        // A single-byte array gets a zero second byte instead of an index error, so [0x12] with
        // isLittleEndian true gives 0x1200; for longer arrays, index + 1 must lie inside the data.
        streamInBytes[1] = data.Length != 1 ? data[index + 1] : (byte)0;

            if(isLittleEndian)
            {
                // Here the first byte becomes the high byte: bytes 0x12, 0x34 give 0x1234.
                // BlockWrite passes BitConverter.IsLittleEndian, so this branch runs on
                // little-endian hosts.
                returnValue = Convert.ToUInt16(streamInBytes[1] | streamInBytes[0] << 8);
            }
            else
            {                    
            // Here the first byte becomes the low byte: bytes 0x12, 0x34 give 0x3412.
            returnValue = Convert.ToUInt16(streamInBytes[0] | streamInBytes[1] << 8);
            }
        
       
        return returnValue;
    }
    /// <summary>
    /// Starts a kill on tags chosen by an access filter without waiting for the outcome. No
    /// separate password slot is configured; the kill password travels inside the kill operation
    /// itself.
    /// </summary>
    public RFIDResults Kill(TagAccess.KillAccessParams killAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        // Check for inventorying
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        // This check is outside the try block, so a null killAccessParams is thrown to the caller
        // rather than returned as a code.
        if (killAccessParams == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("KillWait - killAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            globalData.accessOperationParams.m_KillAccessParams = new TagAccess.KillAccessParams();
            globalData.accessOperationParams.m_KillAccessParams = killAccessParams;

            /* Fill Antenna Info */
            if (antennaInfo != null)    /* Antenna parameters are specified */
            {
                // For every antenna, the access filter and the kill slot are written again; each
                // pass sets parameter 769 with the same arguments and gets mask 0x1 back.
                foreach (ushort AntennaID in antennaInfo.AntennaID)
                {
                    uint selectOpsBitMask = 0;
                    uint accessCriteriaIndex = 0;
                    ushort inventoryParamIndex = 0;
                    /* Configure the SelectCriteria */
                    accessCriteriaIndex = this.ConfigureAccessFilter(accessFilter);
                    /* Configure the Kill Command */
                    ulong accessOpsBitMask = this.ConfigureKillAccessParams(killAccessParams, false, accessCriteriaIndex, 0);
                    // ConfigureKillAccessParams rethrows reader API exceptions, so a failure on
                    // any antenna leaves the loop, with earlier antennas already bound, and lands
                    // in the handlers at the end of this method.
                    inventoryParamIndex = ConfigureInventoryTargetA(AntennaID);
                    // selectOpsBitMask stays 0 here. Only the wait variant passes a
                    // select-operation result.
                    this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, accessOpsBitMask);
                }
            }
            else    /* Use all the antennas, supported and connected */
            {
                for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                {
                    uint selectOpsBitMask = 0;
                    uint accessCriteriaIndex = 0;
                    ushort inventoryParamIndex = 0;
                    /* Configure the SelectCriteria */
                    accessCriteriaIndex = this.ConfigureAccessFilter(accessFilter);
                    /* Configure the Kill Command */
                    ulong accessOpsBitMask = this.ConfigureKillAccessParams(killAccessParams, false, accessCriteriaIndex, 0);
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                    this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, accessOpsBitMask);
                }
            }

            ConfigureTagPackets();

            // The caller's triggerInfo is replaced, so the kill always stops after one attempt;
            // unlike Lock, no timeout value is set here.
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;

            // Default triggers
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                this.SetStopCondition(triggerInfo.StopTrigger);
            }

            ngeApi.IsAccessOperation = true;
            // Type 3 matches the AccessOpType written by ConfigureKillAccessParams; no memory bank
            // is recorded for a kill.
            ngeApi.AccessOperationType = 3;

            Result = this.SetStartTrigger(triggerInfo);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
                return Result;
            }
        }

        catch(Zebra.NGE.API.InvalidUsageException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start Kill operation.:" + ex.Result.ToString());
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start Kill operation.:" + ex.Result.ToString());
        }
        catch (Exception ex)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start Kill operation.:" + ex.Message);
        }

        return Result;
    }
    /// <summary>
    /// Kills one tag chosen by ID and waits for its report. The argument checks run outside the
    /// try, so unlike BlockWriteWait, a null, empty or odd-length tagID is thrown to the caller as
    /// InvalidUsageException.
    /// </summary>
    public RFIDResults KillWait(string tagID, TagAccess.KillAccessParams killAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        // Check for inventorying
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        if (tagID == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("KillWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (tagID.Length == 0)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("KillWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
        }
        else if ((tagID.Length % 2) != 0)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("KillWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }

        if (killAccessParams == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("KillWait - killAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            globalData.accessOperationParams.m_KillAccessParams = new TagAccess.KillAccessParams();
            globalData.accessOperationParams.m_KillAccessParams = killAccessParams;

            /* Fill Antenna Info */
            if (antennaInfo != null)    /* Antenna parameters are specified */
            {
                foreach (ushort AntennaID in antennaInfo.AntennaID)
                {
                    // Each antenna repeats the whole setup: tag-ID criteria, the kill slot at 769
                    // with stop count 1, an inventory target and the select operation for tagID,
                    // all bound with access mask 0x1.
                    uint selectOpsBitMask = 0;
                    uint accessCriteriaIndex = 0;
                    ushort inventoryParamIndex = 0;
                    /* Configure the SelectCriteria */
                    accessCriteriaIndex = this.SetTagIdCriteria(tagID);
                    /* Configure the Kill Command */
                    ulong accessOpsBitMask = this.ConfigureKillAccessParams(killAccessParams, false, accessCriteriaIndex, 1);
                    inventoryParamIndex = ConfigureInventoryTargetA(AntennaID);
                    selectOpsBitMask = this.ConfigureSelectOperation(tagID);

                    this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, accessOpsBitMask);
                }
            }
            else    /* Use all the antennas, supported and connected */
            {
                // Same per-antenna setup for antennas 1 through NumAntennaSupported.
                for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                {
                    uint selectOpsBitMask = 0;
                    uint accessCriteriaIndex = 0;
                    ushort inventoryParamIndex = 0;
                    /* Configure the SelectCriteria */
                    accessCriteriaIndex = this.SetTagIdCriteria(tagID);
                    /* Configure the Kill Command */
                    ulong accessOpsBitMask = this.ConfigureKillAccessParams(killAccessParams, false, accessCriteriaIndex, 1);
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                    selectOpsBitMask = this.ConfigureSelectOperation(tagID);

                    this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, accessOpsBitMask);
                }
            }

            ConfigureTagPackets();

            // The stop is fixed at one tag observation or a timeout of 500; the caller's
            // triggerInfo is not used.
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
            triggerInfo.StopTrigger.TagObservation.N = 1;
            triggerInfo.StopTrigger.TagObservation.Timeout = 500;

            // Default triggers
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                this.SetStopCondition(triggerInfo.StopTrigger);
            }

            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 3;
            Result = this.SetStartTrigger(triggerInfo);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
                return Result;
            }
            else
            {
                TagData tmpTagData = null;
                // Blocks until WaitForTag returns the report for tagID; a non-success result from
                // it is returned as is.
                Result = this.WaitForTag(tagID, ref tmpTagData);
                if (Result == RFIDResults.RFID_API_SUCCESS)
                {
                    // Success requires a report with the exact tagID and opStatus 0; otherwise
                    // MapAccessStatus turns the status into the returned code.
                    if (tmpTagData != null && tagID == tmpTagData.TagID && tmpTagData.opStatus == 0)
                    {
                        Result = RFIDResults.RFID_API_SUCCESS;
                    }
                    else
                    {
                        Result = MapAccessStatus(tmpTagData.opStatus);
                    }
                }
            }
        }

        catch (Zebra.NGE.API.InvalidUsageException ex)
        {
            // Reader API exceptions, including those rethrown by ConfigureKillAccessParams, are
            // mapped and logged here.
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start KillWait Operation." + ex.Result.ToString("f"));
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start KillWait Operation." + ex.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start KillWait Operation." + ex.Message);
        }

        return Result;
    }
    /// <summary>
    /// Writes one kill operation to a reader slot and returns the bit mask of the slots it marked.
    /// Both callers pass bPassword false, so the slot is parameter 769, ExpectedSeqCount ends at 1
    /// and the mask is 0x1; with true, the slot would be 770, bit 0 would mark the password slot,
    /// the mask would be 0x3 and the count 2.
    /// </summary>
    private ulong ConfigureKillAccessParams(TagAccess.KillAccessParams killAccessParams, bool bPassword, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {
        // The bit array marks which access-operation slots are set. Bit 0 is set only after
        // NGE_setParam succeeds, and a failed set throws to the caller.
        ngeApi.ExpectedSeqCount = 0;
        BitArray accessOpsBits = new BitArray(64);
        int index = 1;

        if (bPassword == true)
        {
            accessOpsBits[index - 1] = true;
            index++;
            ngeApi.ExpectedSeqCount++;
        }
        Zebra.NGE.API.AccessOperations accessMember = new Zebra.NGE.API.AccessOperations();
        accessMember.Enabled = 1;
        accessMember.AccessOpType = 3; // Kill operation
        accessMember.killStruct.password = killAccessParams.KillPassword;
        accessMember.killStruct.recom = 0;
        // Fill the Select Critea
        accessMember.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);
        accessMember.AccessStopCount = accessStopCount;
        ushort paramId = (ushort)(768 + index);
        try
        {
            /* Set the parameter */
            ngeApi.Commands.NGE_setParam(paramId, accessMember);
            ngeApi.ExpectedSeqCount++;
            accessOpsBits[index - 1] = true;
        }
        catch (Zebra.NGE.API.InvalidUsageException ex)
        {
            // Reader errors are mapped and rethrown, so the caller's handlers report them.
            MapConnectionStatus(ex.Result);
            throw;
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            MapConnectionStatus(ex.Result);
            throw;
        }
        /* Construct the ops code */
        ulong accessOpsBitMask = BitArrayToUInt64(accessOpsBits);

        return accessOpsBitMask;        
    }
    /// <summary>
    /// Appends "0" characters to the end of the decimal text of value until it is eight characters
    /// long: 42 gives "42000000", and values with eight or more digits, such as 4294967295, come
    /// back unchanged.
    /// </summary>
    private string PadToEightDigits(uint value)
    {
        string retString = value.ToString();
        // The loop count is fixed from the length before any character is appended, so it runs 8
        // minus the digit count times, and not at all when the text already has eight or more
        // characters.
        for (int i = 8 - value.ToString().Length; i > 0; i--)
        {
            retString = retString.ToString() + "0";
        }
        return retString;
    }
    /// <summary>
    /// Starts a lock on tags matched by an access filter without waiting. Like BlockWrite, it uses
    /// a password slot at 769 when AccessPassword is nonzero and puts the lock operation in the
    /// next slot, giving an access mask of 0x1 or 0x3.
    /// </summary>
    public RFIDResults Lock(TagAccess.LockAccessParams lockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        // Check for inventorying
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        // Thrown to the caller, since this check runs outside the try block.
        if (lockAccessParams == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            globalData.accessOperationParams.m_LockAccessParams = new TagAccess.LockAccessParams();
            globalData.accessOperationParams.m_LockAccessParams = lockAccessParams;

            bool passwordFlag = false;
            uint accessCriteriaIndex = 1;
            uint selectOpsBitMask = 0;
            ushort inventoryParamIndex = 0;
            int accessOpCount = 0;
            /* BitArray to fine out which param block has are selected and configured -- SelectCriteria, AccessParams */
            BitArray accessOpsBitMask = new BitArray(64);
            /* Fill the Select Criteria */
            accessCriteriaIndex = this.ConfigureAccessFilter(accessFilter);
            /* Fill the Access Password */
            if (lockAccessParams.AccessPassword != 0)
            {
                Result = ConfigureAccessPasswordParams(lockAccessParams.AccessPassword, 1);
                if (Result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("LockWait: Faild to ConfigureAccessPasswordParams :" + Result.ToString("f"));
                    return Result;
                }
                /* update the set flags now */
                accessOpsBitMask[accessOpCount] = true;
                accessOpCount++;
                passwordFlag = true;
            }

            /* Configure Lock Access Parameter */
            Result = ConfigureLockAccessParams(lockAccessParams, passwordFlag, accessCriteriaIndex, 0);
            // The lock slot was just written with an access stop count of 0, where LockWait uses
            // 1.
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("LockWait: Faild to ConfigureReadAccessParams :" + Result.ToString("f"));
                return Result;
            }
            /* update the set flags now */
            accessOpsBitMask[accessOpCount] = true;
            accessOpCount++;

            /* Fill Antenna Info */
            if (antennaInfo != null)    /* Antenna parameters are specified */
            {
                foreach (ushort AntennaID in antennaInfo.AntennaID)
                {
                    inventoryParamIndex = this.ConfigureInventoryTargetA(AntennaID);

                    // Neither a select operation nor tag-ID criteria is used here, so
                    // selectOpsBitMask stays 0 for every antenna.
                    this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            else    /* Use all the antennas, supported and connected */
            {
                for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                    
                    this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            ConfigureTagPackets();

            // The lock always stops after one attempt or a timeout of 5000, replacing whatever
            // triggerInfo the caller passed.
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;
            triggerInfo.StopTrigger.NumAttempts.Timeout = 5000;
            // Default triggers
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                this.SetStopCondition(triggerInfo.StopTrigger);
            }
            
            ngeApi.IsAccessOperation = true;
            // Type 4 matches the AccessOpType written by ConfigureLockAccessParams.
            ngeApi.AccessOperationType = 4;
            Result = this.SetStartTrigger(triggerInfo);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
                return Result;
            }
        }
        catch( Zebra.NGE.API.InvalidUsageException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start lock operation.:" + ex.Result.ToString());
        }
        catch(Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start lock operation.:" + ex.Result.ToString());
        }
        catch (Exception ex)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start lock operation.:" + ex.Message);
        }

        return Result;
    }

    /// <summary>
    /// Locks one tag chosen by ID and waits for its report; as in KillWait, argument errors are
    /// thrown to the caller because the checks are outside the try.
    /// </summary>
    public RFIDResults LockWait(string tagID, TagAccess.LockAccessParams lockAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;

        // Check for inventorying
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        if (tagID == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (tagID.Length == 0)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
        }
        else if ((tagID.Length % 2) != 0)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }

        if (lockAccessParams == null)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            globalData.accessOperationParams.m_LockAccessParams = new TagAccess.LockAccessParams();
            globalData.accessOperationParams.m_LockAccessParams = lockAccessParams;

            bool passwordFlag = false;
            uint accessCriteriaIndex = 1;
            uint selectOpsBitMask = 1;
            ushort inventoryParamIndex = 0;
            int accessOpCount = 0;
            /* BitArray to fine out which param block has are selected and configured -- SelectCriteria, AccessParams */
            BitArray accessOpsBitMask = new BitArray(64);
            /* Fill the Select Criteria */
            accessCriteriaIndex = this.SetTagIdCriteria(tagID);
            /* Fill the Access Password */
            if (lockAccessParams.AccessPassword != 0)
            {
                // Same password slot as Lock: parameter 769 and bit 0, with passwordFlag moving
                // the lock slot to 770.
                Result = ConfigureAccessPasswordParams(lockAccessParams.AccessPassword, 1);
                if (Result != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("LockWait: Faild to ConfigureAccessPasswordParams :" + Result.ToString("f"));
                    return Result;
                }
                /* update the set flags now */
                accessOpsBitMask[accessOpCount] = true;
                accessOpCount++;
                passwordFlag = true;
            }

            /* Configure Lock Access Parameter */
            Result = ConfigureLockAccessParams(lockAccessParams, passwordFlag, accessCriteriaIndex, 1);
            // The lock slot is written with an access stop count of 1 here.
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("LockWait: Faild to ConfigureReadAccessParams :" + Result.ToString("f"));
                return Result;
            }
            /* update the set flags now */
            accessOpsBitMask[accessOpCount] = true;
            accessOpCount++;

            /* Configure Select Criteria */
            selectOpsBitMask = this.ConfigureSelectOperation(tagID);

            /* Fill Antenna Info */
            if (antennaInfo != null)    /* Antenna parameters are specified */
            {
                // Unlike BlockWriteWait and KillWait, the select operation for tagID is configured
                // once, before this loop, and the same mask is bound to every antenna.
                foreach (ushort AntennaID in antennaInfo.AntennaID)
                {
                    inventoryParamIndex = this.ConfigureInventoryTargetA(AntennaID);

                    this.SetAccessAntennaOlio(AntennaID, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            else    /* Use all the antennas, supported and connected */
            {
                for (ushort antennaId = 1; antennaId <= globalData.Capabilities.NumAntennaSupported; antennaId++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                    this.SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(accessOpsBitMask));
                }
            }
            ConfigureTagPackets();

            // Fixed stop after one tag observation or a timeout of 500, as in the other wait
            // methods.
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
            triggerInfo.StopTrigger.TagObservation.N = 1;
            triggerInfo.StopTrigger.TagObservation.Timeout = 500;
            // Default triggers
            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                this.SetStopCondition(triggerInfo.StopTrigger);
            }
            
            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 4;
            Result = this.SetStartTrigger(triggerInfo);
            // On a successful start the method waits for the tag; otherwise the else branch clears
            // the access flag, and the failed code falls through to the final return.
            if (Result == RFIDResults.RFID_API_SUCCESS)
            {
                TagData tmpTagData = null;
                Result = this.WaitForTag(tagID, ref tmpTagData);
                if (Result == RFIDResults.RFID_API_SUCCESS)
                {
                    // A report with the exact tagID and OpStatus 0 means success; any other status
                    // is mapped by MapAccessStatus.
                    if (tmpTagData != null && tagID == tmpTagData.TagID && tmpTagData.OpStatus == 0)
                    {
                        Result = RFIDResults.RFID_API_SUCCESS;
                    }
                    else
                    {
                        Result = MapAccessStatus(tmpTagData.OpStatus);
                    }
                }
            }
            else
            {
                ngeApi.IsAccessOperation = false;
            }
        }

        catch (Zebra.NGE.API.InvalidUsageException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start Lock Operation." + ex.Result.ToString("f"));
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to start Lock Operation." + ex.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start Lock Operation." + ex.Message);
        }

        return Result;
    }
    /// <summary>
    /// Builds the lock operation and writes it to the slot after the optional password slot,
    /// resetting ExpectedSeqCount and adding one for the lock slot once NGE_setParam returns.
    /// OperationFailureException is mapped; every other exception in the try, including a reader
    /// InvalidUsageException, becomes RFID_API_PARAM_ERROR.
    /// </summary>
    private RFIDResults ConfigureLockAccessParams(TagAccess.LockAccessParams lockAccessParams, bool bPassword, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {

        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;
        ngeApi.ExpectedSeqCount = 0;
        int index = 1;

        if (bPassword == true)
        {
            index++;
            ngeApi.ExpectedSeqCount++;
        }
        Zebra.NGE.API.AccessOperations accessMember = new Zebra.NGE.API.AccessOperations();
        accessMember.Enabled = 1;
        accessMember.AccessOpType = 4; // Lock operation

        // Fill the Select Critea
        accessMember.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);
        accessMember.AccessStopCount = accessStopCount;
        // The access password is carried in the killStruct password field of the lock operation.
        accessMember.killStruct.password = lockAccessParams.AccessPassword;


        try
        {
            uint lockMask = 0;
            // The loop reads five privileges, indexes 0 to 4 cast to LOCK_DATA_FIELD, so
            // LockPrivilege needs at least five entries; a shorter one raises an index error, and
            // the method returns RFID_API_PARAM_ERROR.
            for (int i = 0; i < 5; i++)
            {
                // Each call receives the mask built so far by reference, and its return value
                // becomes the new mask; after the fifth field the result is stored as
                // lockStruct.maskAction.
                lockMask = BuildLockMask(ref lockMask, (LOCK_DATA_FIELD)i, lockAccessParams.LockPrivilege[i]);
            }
            accessMember.lockStruct.maskAction = lockMask;
            ushort paramId = (ushort)(768 + index);
            /* Set the parameter */
            ngeApi.Commands.NGE_setParam(paramId, accessMember);
            // The lock slot adds one to ExpectedSeqCount only after NGE_setParam returns, so a
            // failed set leaves only the password's share in the count.
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            Result = MapConnectionStatus(ex.Result);
        }
        catch (Exception)
        {
            Result = RFIDResults.RFID_API_PARAM_ERROR;
        }
        return Result;
    }
    /// <summary>
    /// Writes a password access operation of type 5 to parameter 768 + index; callers here pass 1,
    /// giving 769. It leaves ExpectedSeqCount alone; the operation helpers account for the password
    /// through their bPassword flag.
    /// </summary>
    private RFIDResults ConfigureAccessPasswordParams(uint accessPassword, int index = 1)
    {
        RFIDResults Result = RFIDResults.RFID_API_SUCCESS;
        Zebra.NGE.API.AccessOperations accessMember = new Zebra.NGE.API.AccessOperations();
        accessMember.Enabled = 1;
        accessMember.AccessOpType = 5;
        accessMember.accessStruct.password = accessPassword;
        // Criteria index and stop count are fixed at 1, whatever criteria the following operation
        // uses.
        accessMember.AccessCriteriaIdx = 1;
        accessMember.AccessStopCount = 1;
        ushort paramId = (ushort)(768 + index);
        try
        {
            ngeApi.Commands.NGE_setParam(paramId, accessMember);
            Result = RFIDResults.RFID_API_SUCCESS;
        }
        catch (Zebra.NGE.API.InvalidUsageException ex)
        {
            Result = MapConnectionStatus(ex.Result);
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            // Only reader API exceptions become codes here; any other exception propagates to the
            // caller, whose general handler returns RFID_API_PARAM_ERROR.
            Result = MapConnectionStatus(ex.Result);
        }

        return Result;
    }
}
