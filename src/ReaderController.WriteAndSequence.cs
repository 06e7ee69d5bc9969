/*
 * Builds tag write operations and multi-operation access sequences and starts them on the reader
 * through the ngeApi command layer. Each public method first refuses to run while an inventory is
 * in progress. It then turns the client's parameters into AccessOperations records and registers
 * each with NGE_setParam under a command number of 768 plus a slot index. For each configured
 * operation it sets a bit in a 64-bit mask and applies that mask per antenna, then sets tag
 * packets, a stop trigger and a start trigger. ngeApi.IsAccessOperation is set before starting and
 * cleared when the start fails. The single-field write also waits for the tag and checks its
 * status; the other methods return once the operation has started.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

internal partial class ReaderController
{
    #region RFID_WriteSpecificFieldAccessParams
    /// <summary>
    /// Method to perform Write access operation for specific field i.e. ACCESSPASSWORD, KILLPASSWORD, TAG ID etc.
    /// Once the write operation is started successfully, waits for the tag and maps its access status.
    /// If no antennas are specified by the client, then this operation is performed using all supported antennas. 
    /// </summary>
    /// <param name="writeFieldCode">Specific field to be written using WriteAccess operation.</param>
    /// <param name="tagID">Tag ID to apply as selection filter to select a specific tag among multiple tag population.</param>
    /// <param name="writeSpecificFieldAccessParams">Object consisting of the type of field to write</param>
    /// <param name="antennaInfo">The Antenna Information object specifying the antennas to be used for performing this operation.</param>
    /// <returns>RFID_API_SUCCESS: if operation is started successfully; Failure otherwise.</returns>
    public rfid.api.RFIDResults RFID_WriteSpecificFieldAccessParams(rfid.api.WRITE_FIELD_CODE writeFieldCode, string tagID,
        ref rfid.api.TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, rfid.api.AntennaInfo antennaInfo)
    {
        // lret starts as success and is replaced by each configuration step. A step that fails
        // returns its code at once, so later steps only run after every earlier one succeeded.
        rfid.api.RFIDResults lret = rfid.api.RFIDResults.RFID_API_SUCCESS;

        // While an inventory runs, nothing is configured and the caller gets
        // RFID_INVENTORY_IN_PROGRESS as a result code rather than an exception.
        if(this.ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return rfid.api.RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        // Argument errors are thrown as InvalidUsageException before the try block, so they reach
        // the caller instead of becoming a result code. tagID must be non-empty with an even
        // number of characters: "ABC" (3) is rejected, "ABCD" (4) passes.
        if (tagID == null)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (tagID.Length == 0)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteAccessPassword - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
        }
        else if (tagID.Length % 2 != 0)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteAccessPassword - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        else if (writeSpecificFieldAccessParams == null)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (writeSpecificFieldAccessParams.WriteData == null)
        {
            throw new rfid.api.InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (writeSpecificFieldAccessParams.WriteDataLength == 0)
        {
            // A zero WriteDataLength would give an empty word array and a word count of 0, so it
            // is refused before anything is configured.
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams.WriteDataLength", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
        }

        try
        {
            // The shared access state ends up holding a reference to the caller's parameter
            // object. Other code of the controller can reach it there after this call returns.
            globalData.accessOperationParams.m_writeSpecificFieldAccessParams = new rfid.api.TagAccess.WriteSpecificFieldAccessParams();
            globalData.accessOperationParams.m_writeSpecificFieldAccessParams = writeSpecificFieldAccessParams;
            bool hasAccessPassword = false;
            // These starting values are placeholders only. accessCriteria and tagSelectionCriteria
            // are replaced by what SetTagIdCriteria and ConfigureSelectOperation return, and
            // inventoryParamIndex is replaced per antenna.
            UInt32 accessCriteria = 1;
            UInt32 tagSelectionCriteria = 1;
            ushort inventoryParamIndex = 1;
            int i = 0;
            // One bit is set per configured access operation, in the order the operations are
            // registered. i is always the next free bit.
            BitArray accessOpsBitMask = new BitArray(64);

            // The tag ID becomes an access criterion, and the index returned here is stored in the
            // write operation so that the write applies only to matching tags.
            accessCriteria = SetTagIdCriteria(tagID);

            // An access password of 0 means no password. In that case no password operation is
            // configured and the write takes slot 1. Any other value configures a password
            // operation first, sets bit 0 and moves the write to slot 2.
            if (writeSpecificFieldAccessParams.AccessPassword != 0)
            {
                lret = ConfigureAccessPasswordParams(writeSpecificFieldAccessParams.AccessPassword, 1);
                if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + lret.ToString("f"));
                    return lret;
                }
                accessOpsBitMask[i] = true;
                i++;
                hasAccessPassword = true;
            }

            // hasAccessPassword must already be known here, because
            // ConfigureWriteSpecificFieldAccessParams uses it to pick the write's slot and to
            // count the password in ExpectedSeqCount.
            lret = ConfigureWriteSpecificFieldAccessParams(writeFieldCode, writeSpecificFieldAccessParams, hasAccessPassword, accessCriteria);
            if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureWriteSpecificFieldAccessParams :" + lret.ToString("f"));
                return lret;
            }
            // The write's bit comes after the password's: bit 1 when a password was set, bit 0
            // otherwise. The mask therefore always has one or two low bits set.
            accessOpsBitMask[i] = true;
            i++;

            // A select operation on the same tag ID is configured. The index it returns is passed
            // per antenna below, separately from the access criterion already stored in the write.
            tagSelectionCriteria = ConfigureSelectOperation(tagID);

            // Every listed antenna gets the same selection index and operation mask. With no
            // AntennaInfo, antennas 1 through NumAntennaSupported are used, for example 1 to 4 on
            // a reader reporting four.
            if (antennaInfo != null)
            {
                foreach (ushort antennaID in antennaInfo.AntennaID)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                    this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagSelectionCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                }
            }
            else
            {
                for (ushort antennaID = 1; antennaID <= this.globalData.Capabilities.NumAntennaSupported; ++antennaID)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                    this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagSelectionCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                }
            }

            // Tag packet settings are applied only after all operations and antennas are in place,
            // and before any trigger is set.
            this.ConfigureTagPackets();

            // The stop condition is fixed here and cannot be chosen by the caller. The operation
            // stops on one tag observation, bounded by a timeout value of 500.
            rfid.api.TriggerInfo tInfo = new rfid.api.TriggerInfo();
            tInfo.StopTrigger = new rfid.api.StopTrigger();
            tInfo.StopTrigger.Type = rfid.api.STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
            tInfo.StopTrigger.TagObservation.N = 1;
            tInfo.StopTrigger.TagObservation.Timeout = 500;

            if (tInfo != null)
            {
                if (tInfo.StopTrigger != null)
                    this.SetStopCondition(tInfo.StopTrigger);
            }

            // These flags are set before the start trigger. AccessOperationType 11 is the same
            // AccessOpType given to the write record. Memory bank 0 is recorded because the bank
            // is chosen by field code inside ConfigureWriteSpecificFieldAccessParams.
            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 11;
            ngeApi.SelectedMemoryBankAccessOperation = 0;

            // write
            lret = this.SetStartTrigger(tInfo);
            // If the start fails, IsAccessOperation is cleared again so the controller is not left
            // marked as running an access operation.
            if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
            }
            else
            {
                rfid.api.TagData pTagData = null;
                // on success of write, wait for the tag
                lret = this.WaitForTag(tagID, ref pTagData);
                if (lret == rfid.api.RFIDResults.RFID_API_SUCCESS)
                {
                    // A successful wait can still end in failure. If the reported tag ID differs
                    // from tagID or opStatus is not ACCESS_SUCCESS, MapAccessStatus turns opStatus
                    // into the returned code.
                    if (pTagData == null || (tagID != pTagData.TagID || pTagData.opStatus != rfid.api.ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                    {
                        // Access operation failed
                        lret = this.MapAccessStatus(pTagData.opStatus);
                    }
                }
            }
        }
        catch (Zebra.NGE.API.OperationFailureException exp)
        {
            // Failures from the NGE command layer keep their cause through MapConnectionStatus.
            lret = MapConnectionStatus(exp.Result);
            logger.Error("Faild to start Write Wait. " + exp.Result.ToString());
        }
        catch (Exception exp)
        {
            // Any other exception becomes RFID_API_PARAM_ERROR. For example, 600 bytes of data
            // give 300 words, and Convert.ToByte cannot hold 300, so the resulting
            // OverflowException from ConfigureWriteSpecificFieldAccessParams lands here.
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start Write Wait. " + exp.Message);
        }

        return lret;
    }


    /// <summary>
    /// COnfigures write access field parameters
    /// </summary>
    /// <param name="writeFieldCode">Field code to be part of write string.</param>
    /// <param name="writeSpecificFieldAccessParams">Write field data information</param>
    /// <param name="hasAccessPassword">true if AccessPassword is part of ACCESS pattern</param>
    /// <param name="accessCriteria">Access criteria index enabling MB and Mask</param>
    /// <param name="accessStopCount">Access stop count of the operation</param>
    /// <returns>RFID_API_SUCCESS: if operation is successful; Failure otherwise.</returns>
    private rfid.api.RFIDResults ConfigureWriteSpecificFieldAccessParams(rfid.api.WRITE_FIELD_CODE writeFieldCode, rfid.api.TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessParams,
        bool hasAccessPassword, uint accessCriteria, ushort accessStopCount = 1)
    {
        // Builds one write record for a fixed field and registers it with NGE_setParam. The field
        // code alone decides the memory bank and word pointer, and the password slot decides the
        // command number.
        rfid.api.RFIDResults lret = rfid.api.RFIDResults.RFID_API_SUCCESS;
        // index is the write's slot: 1 on its own, 2 when a password operation has taken slot 1.
        int index = 1;

        if (hasAccessPassword)
            index++;

        Zebra.NGE.API.AccessOperations writeOperation = new Zebra.NGE.API.AccessOperations();
        writeOperation.Enabled = 1;
        writeOperation.AccessOpType = 11;

        // The access password is also carried in the write record itself, not only in the separate
        // password operation.
        writeOperation.accessStruct.password = writeSpecificFieldAccessParams.AccessPassword;

        // Two bytes form one word, so 4 bytes of WriteData give a 2-word array. The TAGID case
        // replaces this array with a longer one.
        ushort[] pData = new ushort[writeSpecificFieldAccessParams.WriteDataLength / 2];
        switch (writeFieldCode)
        {
            // Access password goes to the reserved bank starting at word 2. For example, 4 bytes
            // give wordCount 2, covering words 2 and 3.
            case rfid.api.WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
                writeOperation.multiWordWriteStruct.membank = Convert.ToByte(rfid.api.MEMORY_BANK.MEMORY_BANK_RESERVED);
                writeOperation.multiWordWriteStruct.wordPointer = 2;
                writeOperation.multiWordWriteStruct.wordCount = Convert.ToByte(writeSpecificFieldAccessParams.WriteDataLength / 2);
                int mData = 0;
                // Each pass consumes two bytes, so pData is filled word by word in the same order
                // as WriteData.
                for (int i = 0; i < writeSpecificFieldAccessParams.WriteDataLength; i += 2)
                {
                    pData[mData++] = ReadWord(writeSpecificFieldAccessParams.WriteData, i, BitConverter.IsLittleEndian);
                }
                break;
            // Kill password goes to the reserved bank starting at word 0. For example, 4 bytes
            // give wordCount 2, covering words 0 and 1.
            case rfid.api.WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
                writeOperation.multiWordWriteStruct.membank = Convert.ToByte(rfid.api.MEMORY_BANK.MEMORY_BANK_RESERVED);
                writeOperation.multiWordWriteStruct.wordPointer = 0;
                writeOperation.multiWordWriteStruct.wordCount = Convert.ToByte(writeSpecificFieldAccessParams.WriteDataLength / 2);
                int nData = 0;
                for (int i = 0; i < writeSpecificFieldAccessParams.WriteDataLength; i += 2)
                {
                    pData[nData++] = ReadWord(writeSpecificFieldAccessParams.WriteData, i, BitConverter.IsLittleEndian);
                }
                break;
            // Tag ID goes to the EPC bank starting at word 1, with one extra word built in front
            // of the new ID.
            case rfid.api.WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
                writeOperation.multiWordWriteStruct.membank = Convert.ToByte(rfid.api.MEMORY_BANK.MEMORY_BANK_EPC);
                writeOperation.multiWordWriteStruct.wordPointer = 1;
                byte[] pOrgTagID = new byte[2 + writeSpecificFieldAccessParams.WriteDataLength];
                pOrgTagID[1] = 0;
                // The first header byte is the data's word count shifted left by 3 bits, and the
                // second is 0. For example, 12 bytes of data give 6 words, and 6 << 3 = 48 (0x30).
                pOrgTagID[0] = (byte)(writeSpecificFieldAccessParams.WriteDataLength / 2);
                pOrgTagID[0] = (byte)(pOrgTagID[0] << 3);
                // The new ID follows the two header bytes. For example, 12 bytes give a 14-byte
                // buffer, packed into 7 words, so wordCount is 7.
                Array.Copy(writeSpecificFieldAccessParams.WriteData, 0, pOrgTagID, 2, writeSpecificFieldAccessParams.WriteDataLength);
                int tData = 0;
                pData = new ushort[pOrgTagID.Length / 2];
                for (int i = 0; i < pOrgTagID.Length; i += 2)
                {
                    pData[tData++] = ReadWord(pOrgTagID, i, BitConverter.IsLittleEndian);
                }
                writeOperation.multiWordWriteStruct.wordCount = Convert.ToByte(pData.Length);
                break;
        }
        // ExpectedSeqCount is the password operation (1 when present) plus the number of words
        // written. A password plus a 4-byte access password gives 1 + 2 = 3; a 12-byte tag ID
        // without a password gives 7.
        this.ngeApi.ExpectedSeqCount = (hasAccessPassword ? 1 : 0) + writeOperation.multiWordWriteStruct.wordCount;

        try
        {
            // The word array is copied into a new List by ToList before being placed in the
            // record.
            writeOperation.multiWordWriteStruct.data = pData.ToList();
            writeOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
            writeOperation.AccessStopCount = accessStopCount;

            // Configure the WRITE operation
            ushort setParamCommand = (ushort)(768 + index);
            // The command number is 768 plus the slot: 769 without a password, 770 with one.
            this.ngeApi.Commands.NGE_setParam(setParamCommand, writeOperation);
        }
        catch (Zebra.NGE.API.OperationFailureException exp)
        {
            // Errors here are returned as codes, never thrown. The caller checks lret and stops
            // before any antenna is configured.
            lret = this.MapConnectionStatus(exp.Result);
            logger.Error("COnfigureWriteSpecificFieldAccessParams failed:" + exp.Result.ToString("f"));
        }
        catch (Exception exp)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("COnfigureWriteSpecificFieldAccessParams failed:" + exp.Message);
        }

        return lret;
    }
    #endregion //RFID_WriteSpecificFieldAccessParams


    #region Write
    /// <summary>
    /// Method to peform Write access operation of one transaction.
    /// If no antennas are specified by the client, then this operation is performed using all supported antennas. 
    /// </summary>
    /// <param name="writeAccessParams">Write Access Parameters i.e., AccessPassword, MemoryBank, ByteOffset, ByteCount and Length of the Data Patten object</param>
    /// <param name="accessFilter">Access Filter specifying the tag ID and additional filters to apply as selection criteria to select a specific tag among multiple tag population.</param>
    /// <param name="antennaInfo">The Antenna Information object specifying the antenna to be used for performing this operation.</param>
    /// <param name="triggerInfo">Not used; a single attempt stop trigger is applied</param>
    /// <param name="tagData">Not used</param>
    /// <returns>RFID_API_SUCCESS: if operation is started successfully; Failure otherwise.</returns>
    public rfid.api.RFIDResults Write(rfid.api.TagAccess.WriteAccessParams writeAccessParams, rfid.api.AccessFilter accessFilter,
        rfid.api.AntennaInfo antennaInfo, rfid.api.TriggerInfo triggerInfo, ref rfid.api.TagData tagData)
    {
        // Follows the same steps as the single-field write, but configures no select operation and
        // returns once the operation has started. The tag report is not awaited, and tagData is
        // left untouched.
        rfid.api.RFIDResults lret = rfid.api.RFIDResults.RFID_API_SUCCESS;

        if(this.ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return rfid.api.RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        // As in the single-field write, these checks throw before the try block, so invalid
        // arguments reach the caller as exceptions.
        if (writeAccessParams == null)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (writeAccessParams.WriteData == null)
        {
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        else if (writeAccessParams.WriteDataLength == 0)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
        }

        try
        {
            // The shared access state ends up holding a reference to the caller's write
            // parameters.
            globalData.accessOperationParams.m_WriteAccessParams = new rfid.api.TagAccess.WriteAccessParams();
            globalData.accessOperationParams.m_WriteAccessParams = writeAccessParams;
            bool hasAccessPassword = false;
            UInt32 accessCriteria = 1;
            // No select operation is configured here, so every antenna gets a tag filter criterion
            // of 0. Tags are narrowed only through the access filter.
            UInt32 tagFilterCriteria = 0;
            ushort inventoryParamIndex = 1;
            int i = 0;
            BitArray accessOpsBitMask = new BitArray(64);

            // The optional access filter becomes the access criterion index that is stored in the
            // write record.
            accessCriteria = ConfigureAccessFilter(accessFilter);

            if (writeAccessParams.AccessPassword != 0)
            {
                lret = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
                if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + lret.ToString("f"));
                    return lret;
                }
                accessOpsBitMask[i] = true;
                i++;
                hasAccessPassword = true;
            }

            // The write is registered with an access stop count of 0, not the default 1 that the
            // single-field write uses.
            lret = this.ConfigureWriteAccessParams(writeAccessParams, hasAccessPassword, accessCriteria, 0);
            if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + lret.ToString("f"));
                return lret;
            }
            // The write's bit comes after the password's, giving bit 1 with a password and bit 0
            // without.
            accessOpsBitMask[i] = true;
            i++;

            if (antennaInfo != null)
            {
                foreach (ushort antennaID in antennaInfo.AntennaID)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                    this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagFilterCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                }
            }
            else
            {
                // With no AntennaInfo, every supported antenna from 1 to NumAntennaSupported gets
                // the same mask.
                for (ushort antennaID = 1; antennaID <= this.globalData.Capabilities.NumAntennaSupported; ++antennaID)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                    this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagFilterCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                }
            }

            this.ConfigureTagPackets();

            //*************************
            // Issue the operation
            //*************************
            triggerInfo = new rfid.api.TriggerInfo();
            // The caller's triggerInfo is replaced, so any trigger passed in is ignored. The stop
            // condition is always a single attempt, and no timeout value is set on it here.
            triggerInfo.StopTrigger = new rfid.api.StopTrigger();
            triggerInfo.StopTrigger.Type = rfid.api.STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;

            if (triggerInfo != null)
            {
                if (triggerInfo.StopTrigger != null)
                    this.SetStopCondition(triggerInfo.StopTrigger);
            }

            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 11;
            // The memory bank from writeAccessParams is recorded here, unlike the single-field
            // write, which records 0.
            ngeApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;

            // A failed start clears IsAccessOperation. On success the method returns without
            // waiting for any tag.
            lret = SetStartTrigger(triggerInfo);
            if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException exp)
        {
            // NGE InvalidUsageException is mapped the same way as OperationFailureException, so
            // both report their own result instead of a parameter error.
            lret = MapConnectionStatus(exp.Result);
            logger.Error("Faild to start Write Operation.:" + exp.Result.ToString());
        }
        catch (Zebra.NGE.API.OperationFailureException exp)
        {
            lret = MapConnectionStatus(exp.Result);
            logger.Error("Faild to start Write Operation.:" + exp.Result.ToString());
        }

        catch (Exception exp)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start Write Operation.:" + exp.Message);
        }

        return lret;
    }

    /// <summary>
    /// Creates an access operation carrying the access password
    /// </summary>
    private Zebra.NGE.API.AccessOperations CreatePasswordOperation(UInt32 password)
    {
        // Produces the password operation that is placed in front of any sequence operation with a
        // non-zero password. Its criterion index and stop count are fixed at 1, whatever access
        // filter the sequence uses.
        Zebra.NGE.API.AccessOperations passwordOperation = new Zebra.NGE.API.AccessOperations();
        passwordOperation.Enabled = 1;
        passwordOperation.AccessOpType = 5;
        passwordOperation.accessStruct.password = password;
        passwordOperation.AccessCriteriaIdx = 0x01;
        passwordOperation.AccessStopCount = 0x01;

        return passwordOperation;
    }  

    /// <summary>
    /// Configures write access parameters
    /// </summary>
    /// <param name="writeAccessParams">Write access data information</param>
    /// <param name="hasAccessPassword">true if AccessPassword is part of ACCESS pattern</param>
    /// <param name="accessCriteria">Access criteria index enabling MB and Mask</param>
    /// <param name="accessStopCount">Access stop count of the operation</param>
    /// <returns>RFID_API_SUCCESS: if operation is successful; Failure otherwise.</returns>
    private rfid.api.RFIDResults ConfigureWriteAccessParams(rfid.api.TagAccess.WriteAccessParams writeAccessParams, bool hasAccessPassword,
        uint accessCriteria, ushort accessStopCount = 1)
    {
        // ExpectedSeqCount is rebuilt from 0 on each call: plus 1 for a password, then plus the
        // word count. For example, a password with 8 bytes of data gives 1 + 4 = 5.
        this.ngeApi.ExpectedSeqCount = 0;
        rfid.api.RFIDResults lret = rfid.api.RFIDResults.RFID_API_SUCCESS;
        int index = 1;

        if (hasAccessPassword)
        {
            index++;
            this.ngeApi.ExpectedSeqCount++;
        }

        Zebra.NGE.API.AccessOperations writeOperation = new Zebra.NGE.API.AccessOperations();
        writeOperation.Enabled = 1;
        writeOperation.AccessOpType = 11;
        writeOperation.multiWordWriteStruct.membank = Convert.ToByte(writeAccessParams.MemoryBank);
        writeOperation.accessStruct.password = writeAccessParams.AccessPassword;
        // The data is packed two bytes per word, with the word count rounded down from
        // WriteDataLength / 2.
        ushort[] pData = new ushort[writeAccessParams.WriteDataLength / 2];

        try
        {
            int wData = 0;
            // Unlike the single-field version, packing and conversions happen inside the try
            // block. An error here is returned as RFID_API_PARAM_ERROR instead of escaping to the
            // caller.
            for (int i = 0; i < writeAccessParams.WriteDataLength; i += 2)
            {
                pData[wData++] = ReadWord(writeAccessParams.WriteData, i, BitConverter.IsLittleEndian);
            }
            // Convert.ToByte fails above 255, so more than 510 bytes of data end in the catch
            // below.
            writeOperation.multiWordWriteStruct.wordCount = Convert.ToByte(writeAccessParams.WriteDataLength / 2);
            this.ngeApi.ExpectedSeqCount += writeOperation.multiWordWriteStruct.wordCount;
            // The byte offset becomes a word pointer by halving, and odd offsets are rounded down:
            // offset 4 gives word 2, and offset 5 also gives word 2.
            writeOperation.multiWordWriteStruct.wordPointer = (UInt16)(writeAccessParams.ByteOffset / 2);
            writeOperation.multiWordWriteStruct.data = pData.ToList();
            writeOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
            writeOperation.AccessStopCount = accessStopCount;

            // The command number is 769 when the write is alone and 770 when a password occupies
            // slot 1.
            ushort setParamCommand = (ushort)(768 + index);
            this.ngeApi.Commands.NGE_setParam(setParamCommand, writeOperation);
        }
        catch (Zebra.NGE.API.OperationFailureException exp)
        {
            lret = this.MapConnectionStatus(exp.Result);
            logger.Error("ConfigureWriteAccessParams failed:" + exp.Result.ToString("f"));
        }
        catch (Exception exp)
        {
            lret = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("ConfigureWriteAccessParams failed:" + exp.Message);
        }

        return lret;
    }
    #endregion //Write


    #region RFID_PerformSequence
    /// <summary>
    /// Perform Sequence method to perform multiple access operation in sequence. 
    /// The already configured access sequence is used; an empty sequence yields RFID_ACCESS_SEQUENCE_EMPTY.
    /// </summary>
    /// <param name="accessFilter">Access Filter specifying the tagID and the associated filters to restric the access operation to a sub set of tags</param>
    /// <param name="triggerInfo">Stop Trigger parameters to specify when to terminate tag population access operation</param>
    /// <param name="antennaInfo">Antenna Information containing the antennas to be used for access operation</param>
    /// <returns>RFID_API_SUCCESS: if operation is started successfully; Failure otherwise.</returns>
    public rfid.api.RFIDResults RFID_PerformSequence(rfid.api.AccessFilter accessFilter, rfid.api.TriggerInfo triggerInfo, rfid.api.AntennaInfo antennaInfo)
    {
        // ResetOlio and PurgeQueue run before the inventory check, so they take effect even when
        // the method then returns early.
        ResetOlio();

        this.PurgeQueue();
        rfid.api.RFIDResults lret = rfid.api.RFIDResults.RFID_API_SUCCESS;

        logger.Error("RFID_PerformSequence: STarted.");

        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return rfid.api.RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        // A new list is created on every call, so operations from an earlier sequence are dropped.
        // The list's order defines the slot and mask bit of each entry.
        ngeApi.AccessOptInfo = new System.Collections.Generic.List<Zebra.NGE.API.AccessOperations>();
        BitArray accessOpsBitMask = new BitArray(64);
        int i = 0;

        // A non-null trigger is stored in globalData and later supplies both the stop and the
        // start condition. When it is null, the trigger stored by an earlier call is used.
        if (triggerInfo != null)
        {
            globalData.Trigger = triggerInfo;
        }

        // A missing or empty sequence sets RFID_ACCESS_SEQUENCE_EMPTY and skips all configuration,
        // but still reaches the end log and the return.
        if (globalData.AccessSequences == null || globalData.AccessSequences.Count == 0)
        {
            lret = rfid.api.RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY;
        }

        if (lret == rfid.api.RFIDResults.RFID_API_SUCCESS)
        {
            UInt32 accessCriteria = 0;
            UInt32 tagFilterCriteria = 0;
            ushort inventoryParamIndex = 0;

            // Every sequence operation shares the single criterion index built from the access
            // filter. The password operations are the exception, since they always use index 1.
            accessCriteria = ConfigureAccessFilter(accessFilter);

            i = 0;
            // Operations are translated in the order AccessSequences enumerates them. Each one
            // adds zero, one or two list entries, and every entry added also sets the next mask
            // bit.
            foreach (KeyValuePair<UInt32, rfid.api.TagAccess.Sequence.Operation> op in globalData.AccessSequences)
            {
                Zebra.NGE.API.AccessOperations accessOperation = null;
                switch (op.Value.AccessOperationCode)
                {
                    //*****************************
                    // READ
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                        // A non-zero password adds a password operation immediately before the
                        // read.
                        if (op.Value.ReadAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.ReadAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 1; // read
                        accessOperation.ReadStruct.membank = Convert.ToByte(op.Value.ReadAccessParams.MemoryBank);
                        // The byte offset is halved into a word pointer, for example offset 4
                        // gives word 2.
                        accessOperation.ReadStruct.wordPointer = Convert.ToUInt16(op.Value.ReadAccessParams.ByteOffset / 2);

                        // A ByteCount of 0 is given a default that is written back into the stored
                        // sequence operation, so later runs see the new value. EPC gets 16 bytes
                        // (8 words), TID and USER 12 (6 words), RESERVED 8 (4 words), and any
                        // other bank stays 0.
                        if (op.Value.ReadAccessParams.ByteCount == 0)
                        {
                            switch (op.Value.ReadAccessParams.MemoryBank)
                            {
                                case rfid.api.MEMORY_BANK.MEMORY_BANK_EPC:
                                    op.Value.ReadAccessParams.ByteCount = 16;
                                    break;
                                case rfid.api.MEMORY_BANK.MEMORY_BANK_TID:
                                case rfid.api.MEMORY_BANK.MEMORY_BANK_USER:
                                    op.Value.ReadAccessParams.ByteCount = 12;
                                    break;
                                case rfid.api.MEMORY_BANK.MEMORY_BANK_RESERVED:
                                    op.Value.ReadAccessParams.ByteCount = 8;
                                    break;
                                default:
                                    op.Value.ReadAccessParams.ByteCount = 0;
                                    break;
                            }
                        }

                        // The requested and the expected word counts are both half the byte count.
                        accessOperation.ReadStruct.wordCount = Convert.ToByte(op.Value.ReadAccessParams.ByteCount / 2);
                        accessOperation.ReadStruct.wordCountExpected = Convert.ToByte(op.Value.ReadAccessParams.ByteCount / 2);
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        // Every operation built for a sequence uses access stop count 0.
                        accessOperation.AccessStopCount = 0;
                        accessOperation.accessStruct.password = op.Value.ReadAccessParams.AccessPassword;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);

                        break;

                    //*****************************
                    // WRITE
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                        if (op.Value.WriteAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.WriteAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 11; // write
                        accessOperation.multiWordWriteStruct.membank = Convert.ToByte(op.Value.WriteAccessParams.MemoryBank);
                        accessOperation.accessStruct.password = op.Value.WriteAccessParams.AccessPassword;
                        // Write data is packed two bytes per word, the same way as in the single
                        // write.
                        ushort[] pData = new ushort[op.Value.WriteAccessParams.WriteDataLength / 2];
                        int index = 0;
                        for (int j = 0; j < op.Value.WriteAccessParams.WriteDataLength; j += 2)
                        {
                            pData[index++] = ReadWord(op.Value.WriteAccessParams.WriteData, j, BitConverter.IsLittleEndian);
                        }
                        accessOperation.multiWordWriteStruct.wordCount = Convert.ToByte(op.Value.WriteAccessParams.WriteDataLength / 2);
                        // The byte offset is halved and rounded down to give the word pointer.
                        accessOperation.multiWordWriteStruct.wordPointer = (UInt16)(op.Value.WriteAccessParams.ByteOffset / 2);
                        accessOperation.multiWordWriteStruct.data = pData.ToList();
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        accessOpsBitMask[i] = true;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        i++;
                        break;

                    //*****************************
                    // LOCK
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                        if (op.Value.LockAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.LockAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }
                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 4; // lock
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        // The lock mask is built by passing each of the five LOCK_DATA_FIELD
                        // values 0 to 4 to BuildLockMask along with its LockPrivilege entry.
                        // LockPrivilege therefore needs at least five entries.
                        UInt32 lockMask = 0;
                        for (int k = 0; k < 5; k++)
                        {
                            lockMask = BuildLockMask(ref lockMask, (rfid.api.LOCK_DATA_FIELD)k, op.Value.LockAccessParams.LockPrivilege[k]);
                        }

                        accessOpsBitMask[i] = true;
                        i++;
                        accessOperation.lockStruct.maskAction = lockMask;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    //*****************************
                    // KILL
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                        // Kill never gets a password operation; only the kill password is sent,
                        // and the recommission setting is fixed.
                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 3; // kill
                        accessOperation.killStruct.password = op.Value.KillAccessParams.KillPassword;
                        accessOperation.killStruct.recom = (int)rfid.api.KILL_OPERATION.KILL_OPERATION_RECOM_SUCCESS_FAIL_ARE_NOT_REPORTED;
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    //*****************************
                    // BLOCK ERASE
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                        if (op.Value.BlockEraseAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.BlockEraseAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 7; // block erase
                        accessOperation.blockEraseStruct.membank = Convert.ToByte(op.Value.BlockEraseAccessParams.MemoryBank);
                        // Both values are halved: offset 6 and count 4 become word pointer 3 and 2
                        // words.
                        accessOperation.blockEraseStruct.wordCount = Convert.ToByte(op.Value.BlockEraseAccessParams.ByteCount / 2);
                        accessOperation.blockEraseStruct.wordPointer = (UInt16)(op.Value.BlockEraseAccessParams.ByteOffset / 2);
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    //*****************************
                    // BLOCK WRITE
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                        if (op.Value.BlockWriteAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.BlockWriteAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 6; // block write
                        accessOperation.blockWriteStruct.membank = Convert.ToByte(op.Value.BlockWriteAccessParams.MemoryBank);
                        accessOperation.accessStruct.password = op.Value.BlockWriteAccessParams.AccessPassword;
                        // Block write data is packed two bytes per word, so WriteDataLength 8
                        // gives 4 words.
                        UInt16[] pwData = new ushort[op.Value.BlockWriteAccessParams.WriteDataLength/2];
                        int indx = 0;
                        for (int j = 0; j < op.Value.BlockWriteAccessParams.WriteDataLength; j += 2)
                        {
                            pwData[indx++] = ReadWord(op.Value.BlockWriteAccessParams.WriteData, j, BitConverter.IsLittleEndian);
                        }

                        accessOperation.blockWriteStruct.wordCount = Convert.ToByte(op.Value.BlockWriteAccessParams.WriteDataLength / 2);
                        accessOperation.blockWriteStruct.wordPointer = (UInt16)(op.Value.BlockWriteAccessParams.ByteOffset / 2);
                        accessOperation.blockWriteStruct.data = pwData.ToList();
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    //*****************************
                    // BLOCK PERMA LOCK
                    //*****************************
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                        if (op.Value.BlockPermaLockAccessParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.BlockPermaLockAccessParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 8; // block permalock

                        accessOperation.blockPermaLockStruct.membank = Convert.ToByte(op.Value.BlockPermaLockAccessParams.MemoryBank);
                        // Unlike the other operations, ByteOffset and ByteCount are used as given,
                        // not halved, for the block pointer and block range.
                        accessOperation.blockPermaLockStruct.blockPointer = (UInt16)op.Value.BlockPermaLockAccessParams.ByteOffset;
                        accessOperation.blockPermaLockStruct.blockRange = Convert.ToByte(op.Value.BlockPermaLockAccessParams.ByteCount);
                        accessOperation.blockPermaLockStruct.readLock = Convert.ToByte(op.Value.BlockPermaLockAccessParams.ReadLock);
                        accessOperation.accessStruct.password = op.Value.BlockPermaLockAccessParams.AccessPassword;
                        // The mask is packed two bytes per word from MaskLength bytes, so
                        // MaskLength 4 gives 2 mask words.
                        ushort[] vData = new ushort[op.Value.BlockPermaLockAccessParams.MaskLength/2];
                        int index0 = 0;
                        for (int j = 0; j < op.Value.BlockPermaLockAccessParams.MaskLength; j += 2)
                        {
                            vData[index0++] = ReadWord(op.Value.BlockPermaLockAccessParams.Mask, j, BitConverter.IsLittleEndian);
                        }

                        accessOperation.blockPermaLockStruct.mask = vData.ToList() ;
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                        accessOperation = new Zebra.NGE.API.AccessOperations();

                        if (op.Value.QTReadParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.QTReadParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        // QT read uses static persistence and a control value of 0 regardless of
                        // QTReadParams; only its password is taken from the parameters.
                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 65; // Impinj QT
                        accessOperation.ImpinjQTStruct.readWrite = (byte)rfid.api.IMPINJ_QT_RW_MODE.IMPINJ_QT_READ;
                        accessOperation.ImpinjQTStruct.persistence = (byte)rfid.api.IMPINJ_QT_PERSISTENCE.IMPINJ_QT_PERSIST_STATIC;
                        accessOperation.ImpinjQTStruct.qtControl = 0;
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;
                        accessOperation.accessStruct.password = op.Value.QTReadParams.AccessPassword;

                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                        if (op.Value.QTWriteParams.AccessPassword != 0)
                        {
                            accessOperation = CreatePasswordOperation(op.Value.QTWriteParams.AccessPassword);
                            this.ngeApi.AccessOptInfo.Add(accessOperation);
                            accessOpsBitMask[i] = true;
                            i++;
                        }

                        accessOperation = new Zebra.NGE.API.AccessOperations();
                        accessOperation.Enabled = 1;
                        accessOperation.AccessOpType = 65; // Impinj QT
                        accessOperation.AccessCriteriaIdx = Convert.ToByte(accessCriteria);
                        accessOperation.AccessStopCount = 0;
                        // QT write takes persistence and control data from QTWriteParams and marks
                        // the record as a write.
                        accessOperation.ImpinjQTStruct.persistence = Convert.ToByte(op.Value.QTWriteParams.QTPersist);
                        accessOperation.ImpinjQTStruct.readWrite = (byte)rfid.api.IMPINJ_QT_RW_MODE.IMPINJ_QT_WRITE;
                        accessOperation.ImpinjQTStruct.qtControl = op.Value.QTWriteParams.QTControlData;
                        accessOperation.accessStruct.password = op.Value.QTWriteParams.AccessPassword;
                        accessOpsBitMask[i] = true;
                        i++;
                        this.ngeApi.AccessOptInfo.Add(accessOperation);
                        break;

                    // Recommission adds no entry and no mask bit. A sequence made only of these
                    // leaves the list empty and ends as RFID_ACCESS_SEQUENCE_EMPTY.
                    case rfid.api.ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
                        break;
                }
            }

            // Configure the required operations
            if (this.ngeApi.AccessOptInfo.Count > 0)
            {
                // Slot numbering restarts at 1 and follows list order, so entry n is sent with
                // command 768 + n and matches mask bit n - 1. For example, a read with a password
                // becomes 769 for the password and 770 for the read, with bits 0 and 1.
                i = 0;
                foreach (Zebra.NGE.API.AccessOperations eachOp in this.ngeApi.AccessOptInfo)
                {
                    // A failing entry does not stop the loop. The remaining entries are still
                    // sent, and lret keeps the code of the last failure.
                    try
                    {
                        i++;
                        ushort setParamCommand = (ushort)(768 + i);
                        this.ngeApi.Commands.NGE_setParam(setParamCommand, eachOp);
                    }
                    catch (Zebra.NGE.API.OperationFailureException exp)
                    {
                        lret = MapConnectionStatus(exp.Result);
                    }
                    catch (Zebra.NGE.API.InvalidUsageException exp)
                    {
                        lret = MapConnectionStatus(exp.Result);
                    }
                }

                // Any registration failure returns before antennas, tag packets, IsAccessOperation
                // or triggers are touched.
                if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("Faild to configure access sequence: " + lret.ToString("f"));
                    return lret;
                }

                if (antennaInfo == null)
                {
                    // With no AntennaInfo, every supported antenna gets the same mask and a tag
                    // filter criterion of 0.
                    for (ushort antennaID = 1; antennaID <= this.globalData.Capabilities.NumAntennaSupported; ++antennaID)
                    {
                        inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                        this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagFilterCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                    }
                }
                else
                {
                    foreach (ushort antennaID in antennaInfo.AntennaID)
                    {
                        inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                        this.SetAccessAntennaOlio(antennaID, inventoryParamIndex, tagFilterCriteria, this.BitArrayToUInt64(accessOpsBitMask));
                    }
                }
                // Tag packets are configured after the antennas and before the stop and start
                // triggers.
                this.ConfigureTagPackets();
                // IsAccessOperation is set before the trigger calls, and a failed start clears it
                // again.
                ngeApi.IsAccessOperation = true;
                // The stop condition comes from the stored trigger, and the start trigger is
                // attempted only when setting the stop condition succeeded.
                lret = this.SetStopCondition(globalData.Trigger.StopTrigger);
                if (lret == rfid.api.RFIDResults.RFID_API_SUCCESS)
                {
                    lret = this.SetStartTrigger(globalData.Trigger);
                    if (lret != rfid.api.RFIDResults.RFID_API_SUCCESS)
                    {
                        ngeApi.IsAccessOperation = false;
                        logger.Error("Faild to start: " + lret.ToString("f"));
                    }
                }
                else
                {
                    logger.Error("Faild to set stop trigger: " + lret.ToString("f"));
                }
            }
            else
            {
                // Reached when every operation in the sequence was a recommission, which adds
                // nothing to configure.
                lret = rfid.api.RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY;
            }
        }

        // The end log is reached on every path except the inventory and configuration early
        // returns.
        logger.Error("RFID_PerformSequence: end.");
        return lret;
    }
    #endregion //RFID_PerformSequence
}
