using rfid.api;
using System;
using System.Collections;
using System.Linq;
using Zebra.NGE.API;
using TagData = rfid.api.TagData;
using ACCESS_OPERATION_STATUS = rfid.api.ACCESS_OPERATION_STATUS;

internal partial class ReaderController
{
    /// <summary>
    /// Singulates the tag and performs the requested Access method on it
    /// </summary>
    /// <param name="blockEraseAccessParams">Access Operation parameters</param>
    /// <param name="accessFilter">Access filter parameter </param>
    /// <param name="antennaInfo"> Custom antenna parameters </param>
    /// <param name="triggerInfo"> Container for AT operation stop triggers </param>
    public RFIDResults BlockErase(TagAccess.BlockEraseAccessParams blockEraseAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        // Starts an asynchronous block erase on tags matching accessFilter and returns as soon as
        // the reader has started, without waiting for a tag. Only the null-parameter check throws;
        // reader and other failures inside the try block become a returned result. The caller's
        // triggerInfo is ignored and replaced with a single attempt and a 500 timeout.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Argument checks
        if (blockEraseAccessParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            // ret is overwritten by the throw, so callers see the exception, not a result code.
            throw new rfid.api.InvalidUsageException("LockWait - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            /* Cache the param to be sset */
            /* Cache the params in case of external trigger mode */
            globalData.accessOperationParams.m_BlockEraseAccessParams = new TagAccess.BlockEraseAccessParams();
            // The cached reference points to the caller's object, so later changes the caller
            // makes to it show up in the cache.
            globalData.accessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;

            bool AccPasswordSet = false;
            BitArray specFlags = new BitArray(64);
            uint accessCriteriaIndex = 0x1;
            int specIndex = 0;
            // A value of 0 is passed to the antenna setup here, because the filtered erase sets no
            // select criteria, unlike the waiting variant.
            uint selectOpsBitMask = 0;
            ushort inventoryParamIndex = 1;

            // Build Access Filter for the selected tag
            accessCriteriaIndex = ConfigureAccessFilter(accessFilter);

            // A password of 0 is treated as no password. The erase spec then takes slot 0 and spec
            // ID 769 instead of 770.
            if (blockEraseAccessParams.AccessPassword != 0)
            {
                // Configure Access Password Parameter
                ret = ConfigureAccessPasswordParams(blockEraseAccessParams.AccessPassword, 1);
                if (ret != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockErase: Faild to ConfigureAccessPasswordParams :" + ret.ToString("f"));
                    return ret;
                }
                specFlags[0] = true;
                specIndex += 1;
                AccPasswordSet = true;
            }

            // Configure BlockErase Access Parameter
            ret = ConfigureBlockEraseParams(blockEraseAccessParams, AccPasswordSet, accessCriteriaIndex, 0);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + ret.ToString("f"));
                return ret;
            }
            // specIndex is 0 or 1 here, so the erase bit lands in slot 0 without a password and in
            // slot 1 with one. This matches the index rule inside ConfigureBlockEraseParams.
            specFlags[specIndex] = true;
            specIndex++;

            // Check for custom antenna info is present
            if (antennaInfo != null)
            {
                // The same specFlags are applied to every antenna. When antennaInfo is given, a
                // null AntennaID array throws inside the try block and is reported as a parameter
                // error.
                for (int i = 0; i < antennaInfo.AntennaID.Length; i++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaInfo.AntennaID[i]);
                    SetAccessAntennaOlio(antennaInfo.AntennaID[i], inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }
            else
            {
                for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antNum);
                    SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }

            // Commit the antenna settings
            ConfigureTagPackets();

            /* Build the Trigger Info */
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.N = 1;
            triggerInfo.StopTrigger.NumAttempts.Timeout = 500;

            // This check always passes, since both objects were just created.
            if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
            {
                SetStopCondition(triggerInfo.StopTrigger);
            }
            // The access flags must be set before the start trigger, so that events raised once
            // the reader starts are treated as a block erase (type 7) on the chosen bank.
            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 7;
            ngeApi.SelectedMemoryBankAccessOperation = (int)blockEraseAccessParams.MemoryBank;

            // Start the inventory operation
            ret = SetStartTrigger(triggerInfo);
            // The flag is cleared only when starting fails. On success it stays set for the event
            // path to handle.
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            ret = MapConnectionStatus(iue.Result);
            logger.Error("Faild to start block erase operation.:" + iue.Result.ToString());
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
            logger.Error("Faild to start block erase operation.:" + ofe.Result.ToString());
        }
        catch (Exception ex)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start block erase operation.:" + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Singulates the tag and performs the requested Access method on it and waits for singulation to complete
    /// </summary>
    /// <param name="tagID">TagID of the tag to be singulated</param>
    /// <param name="blockEraseAccessParams">Access Operation parameters</param>
    /// <param name="antennaInfo">Custom antenna parameters </param>
    /// <param name="triggerInfo">Container for AT operation stop triggers </param>
    public RFIDResults BlockEraseWait(string tagID, TagAccess.BlockEraseAccessParams blockEraseAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo)
    {
        // Erases blocks on the one tag given by tagID and blocks until WaitForTag returns. tagID
        // must be non-empty with an even number of characters, which gives whole bytes when it is
        // read as hex pairs. Success requires the returned tag ID to equal tagID exactly and the
        // operation status to be ACCESS_SUCCESS.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Argument checks
        if (tagID == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        if (tagID.Length == 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
        }

        if (tagID.Length % 2 != 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }

        if (blockEraseAccessParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("LockWait - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        try
        {
            /* Cache the param to be sset */
            /* Cache the params in case of external trigger mode */
            globalData.accessOperationParams.m_BlockEraseAccessParams = new TagAccess.BlockEraseAccessParams();
            globalData.accessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;

            bool AccPasswordSet = false;
            BitArray specFlags = new BitArray(64);
            uint accessCriteriaIndex = 0x1;
            int specIndex = 0;
            uint selectOpsBitMask = 1;
            ushort inventoryParamIndex = 1;

            // Build Access Filter for the selected tag
            accessCriteriaIndex = SetTagIdCriteria(tagID);

            if (blockEraseAccessParams.AccessPassword != 0)
            {
                // Configure Access Password Parameter
                ret = ConfigureAccessPasswordParams(blockEraseAccessParams.AccessPassword, 1);
                if (ret != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockErase: Faild to ConfigureAccessPasswordParams :" + ret.ToString("f"));
                    return ret;
                }
                specFlags[0] = true;
                specIndex += 1;
                AccPasswordSet = true;
            }

            // Configure BlockErase Access Parameter
            ret = ConfigureBlockEraseParams(blockEraseAccessParams, AccPasswordSet, accessCriteriaIndex, 1);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + ret.ToString("f"));
                return ret;
            }
            specFlags[specIndex] = true;
            specIndex++;

            // Build Access Criteria for the subsequent tag singulation
            selectOpsBitMask = ConfigureSelectOperation(tagID);

            // Check for custom antenna info is present
            if (antennaInfo != null)
            {
                for (int i = 0; i < antennaInfo.AntennaID.Length; i++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaInfo.AntennaID[i]);
                    SetAccessAntennaOlio(antennaInfo.AntennaID[i], inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }
            else
            {
                for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antNum);
                    SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }

            // Commit the antenna settings
            ConfigureTagPackets();

            /* Build the Trigger Info */
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            // The stop trigger waits for one tag observation, with a 500 timeout, rather than a
            // number of attempts.
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
            triggerInfo.StopTrigger.TagObservation.N = 1;
            triggerInfo.StopTrigger.TagObservation.Timeout = 500;

            if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
            {
                SetStopCondition(triggerInfo.StopTrigger);
            }
            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 7;
            ngeApi.SelectedMemoryBankAccessOperation = (int)blockEraseAccessParams.MemoryBank;

            // Start the inventory operation
            ret = SetStartTrigger(triggerInfo);
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                // Wait for access operation complete event to be signaled
                TagData tagContainer = null;
                // On a wait failure its result is returned as is. IsAccessOperation is left set on
                // this path as well.
                ret = WaitForTag(tagID, ref tagContainer);
                if (ret == RFIDResults.RFID_API_SUCCESS)
                {
                    if ((tagContainer != null) && (tagID == tagContainer.TagID) && (tagContainer.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                    {
                        ret = RFIDResults.RFID_API_SUCCESS;
                    }
                    else
                    {
                        // tagContainer may be null when WaitForTag reports success without filling
                        // it. That gives a NullReferenceException, which the general catch turns
                        // into a parameter error.
                        ret = MapAccessStatus(tagContainer.opStatus);
                    }
                }
            }
            else
            {
                ngeApi.IsAccessOperation = false;
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            ret = MapConnectionStatus(iue.Result);
            logger.Error("Faild to start BlockErase Operation." + iue.Result.ToString("f"));
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
            logger.Error("Faild to start BlockErase Operation." + ofe.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start BlockErase Operation." + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Configure Access Parameters for BlockErase
    /// </summary>
    /// <param name="blockEraseAccessParams">BlockErase Parameters</param>
    /// <param name="AccPasswordSet">Specifies if Access Password parameter is set</param>
    /// <param name="accessCriteriaIndex">Access Criteria Mask</param>
    /// <param name="accessStopCount">Specification Index</param>
    private RFIDResults ConfigureBlockEraseParams(TagAccess.BlockEraseAccessParams blockEraseAccessParams, bool AccPasswordSet, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {
        // Writes one access operation for a block erase under spec ID 768 + index, where index is
        // 1, or 2 when an access password already occupies the first spec slot. It also adds this
        // operation's share to ngeApi.ExpectedSeqCount and never resets that count first, so the
        // caller's earlier value carries over. The accessStopCount argument ends up as the operation's
        // AccessStopCount. Failures from the reader come back as a mapped result and are not
        // thrown.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
        int index = 1; /// Spec1 Index

        /// Increment index of IDs if access password has been already set
        if (AccPasswordSet)
        {
            index += 1;
            ngeApi.ExpectedSeqCount += 1;
        }

        // BlockErase specified parameters
        AccessOperations accessSpec1 = new AccessOperations();
        accessSpec1.Enabled = 1;
        accessSpec1.AccessOpType = 7;

        //set memory bank
        accessSpec1.blockEraseStruct.membank = (byte)(blockEraseAccessParams.MemoryBank);

        //set block erase word count
        accessSpec1.blockEraseStruct.wordCount = Convert.ToByte(blockEraseAccessParams.ByteCount / 2);

        /* To increment the expected sequence count by number of erased words. For every 4 words it is incremented by 1  */
        if (accessSpec1.blockEraseStruct.wordCount >= 1 && accessSpec1.blockEraseStruct.wordCount < 4)
        {
            // One to three words add exactly one to the expected sequence count. A word count of 0
            // falls through to the last branch and adds nothing.
            ngeApi.ExpectedSeqCount = ngeApi.ExpectedSeqCount + 1;
        }
        else if (accessSpec1.blockEraseStruct.wordCount % 4 != 0)
        {
            // A count that is not a multiple of four rounds up: 10 words give 10 / 4 = 2, plus 1,
            // so 3 is added.
            ngeApi.ExpectedSeqCount = ngeApi.ExpectedSeqCount + (byte)((accessSpec1.blockEraseStruct.wordCount / 4) + 1);
        }
        else
        {
            // An exact multiple of four adds count / 4, so 8 words add 2.
            ngeApi.ExpectedSeqCount = ngeApi.ExpectedSeqCount + (byte)(accessSpec1.blockEraseStruct.wordCount / 4);
        }

        /* Divide ByteOffset by 2 to get the word pointer */
        accessSpec1.blockEraseStruct.wordPointer = (ushort)(blockEraseAccessParams.ByteOffset / 2);

        /* Set Access Criteria Spec Index */
        accessSpec1.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);

        //set admin parameters
        accessSpec1.AccessStopCount = accessStopCount;

        // Specification Id
        ushort specId = (ushort)(768 + index);

        //send commands to reader
        try
        {
            ngeApi.Commands.NGE_setParam(specId, accessSpec1);

        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
            logger.Error("Faild to set ConfigureBlockEraseAccessParams. " + ofe.Result.ToString());
        }
        catch (Exception ex)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to set ConfigureBlockEraseAccessParams. " + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Singulates the tag and performs the requested Access method on it
    /// </summary>
    /// <param name="blockPermalockAccessParams">Access Operation parameters</param>
    /// <param name="accessFilter">Access filter parameter </param>
    /// <param name="antennaInfo"> Custom antenna parameters </param>
    /// <param name="triggerInfo"> Container for AT operation stop triggers </param>
    /// <param name="tagData"> The TagData parameter is valid only if the function succeeds and the returned value is RFID_API_SUCCESS </param>
    public RFIDResults BlockPermaLock(TagAccess.BlockPermalockAccessParams blockPermalockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        // Starts an asynchronous block permalock on filtered tags and returns once the reader has
        // started. The tagData argument is never written here. The caller's triggerInfo is
        // replaced with a single attempt and a 500 timeout.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Check Block Permalock argument
        if (blockPermalockAccessParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        // A null Mask throws without setting ret, which is harmless because the throw ends the
        // method either way.
        if (blockPermalockAccessParams.Mask == null)
        {
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        if (blockPermalockAccessParams.MaskLength == 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
        }

        try
        {
            /* Cache the param to be sset */
            /* Cache the params in case of external trigger mode */
            globalData.accessOperationParams.m_BlockPermalockAccessParams = new TagAccess.BlockPermalockAccessParams();
            globalData.accessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;

            bool AccPasswordSet = false;
            BitArray specFlags = new BitArray(64);
            uint accessCriteriaIndex = 0x1;
            int specIndex = 0;
            uint selectOpsBitMask = 1;
            ushort inventoryParamIndex = 1;

            // Build Access Filter for the selected tag
            accessCriteriaIndex = ConfigureAccessFilter(accessFilter);

            if (blockPermalockAccessParams.AccessPassword != 0)
            {
                // Configure Access Password Parameter
                ret = ConfigureAccessPasswordParams(blockPermalockAccessParams.AccessPassword, 1);
                if (ret != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockPermalock: Faild to ConfigureAccessPasswordParams :" + ret.ToString("f"));
                    return ret;
                }
                specFlags[0] = true;
                specIndex += 1;
                AccPasswordSet = true;
            }

            // Configure BlockPermalock Access Parameter
            ret = ConfigureBlockPermalockParams(blockPermalockAccessParams, AccPasswordSet, accessCriteriaIndex, 0);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + ret.ToString("f"));
                return ret;
            }
            specFlags[specIndex] = true;
            specIndex++;

            // Check for custom antenna info is present
            if (antennaInfo != null)
            {
                for (int i = 0; i < antennaInfo.AntennaID.Length; i++)
                {
                    // Filtered permalock uses inventory target B, while the tag-ID variant uses
                    // target A.
                    inventoryParamIndex = ConfigureInventoryTargetB(antennaInfo.AntennaID[i]);
                    SetAccessAntennaOlio(antennaInfo.AntennaID[i], inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }
            else
            {
                for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetB(antNum);
                    SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }

            // Commit the antenna settings
            ConfigureTagPackets();

            /* Build the Trigger Info */
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
            triggerInfo.StopTrigger.NumAttempts.Timeout = 500;
            triggerInfo.StopTrigger.NumAttempts.N = 1;

            if (triggerInfo != null && triggerInfo.StopTrigger != null)
            {
                SetStopCondition(triggerInfo.StopTrigger);
            }
            ngeApi.IsAccessOperation = true;
            // Access operation type 8 tags the coming events as a permalock.
            ngeApi.AccessOperationType = 8;
            ngeApi.SelectedMemoryBankAccessOperation = (int)blockPermalockAccessParams.MemoryBank;

            // Start the inventory operation
            ret = SetStartTrigger(triggerInfo);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            ret = MapConnectionStatus(iue.Result);
            logger.Error("Faild to start Block PermLock operation.:" + iue.Result.ToString());
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
            logger.Error("Faild to start Block PermLock operation.:" + ofe.Result.ToString());
        }
        catch (Exception ex)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start Block PermLock operation.:" + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Singulates the tag and performs the requested Access method on it and waits for singulation to complete
    /// </summary>
    /// <param name="tagID"> TagID of the tag to be singulated </param>
    /// <param name="blockPermalockAccessParams">Access Operation parameters</param>
    /// <param name="antennaInfo"> Custom antenna parameters </param>
    /// <param name="triggerInfo"> Container for AT operation stop triggers </param>
    /// <param name="tagData"> The TagData parameter is valid only if the function succeeds and the returned value is RFID_API_SUCCESS </param>
    public RFIDResults BlockPermaLockWait(string tagID, TagAccess.BlockPermalockAccessParams blockPermalockAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        // Permalocks blocks on one tag and waits for its result. The input rules for tagID and the
        // mask match those of the filtered variant. tagData is set only when the returned tag
        // matches tagID and reports ACCESS_SUCCESS; otherwise it keeps the caller's value.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Check TagID argument
        if (tagID == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        if (tagID.Length == 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
        }

        if (tagID.Length % 2 != 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }

        /// Check Block Permalock argument
        if (blockPermalockAccessParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        if (blockPermalockAccessParams.Mask == null)
        {
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }

        if (blockPermalockAccessParams.MaskLength == 0)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
        }

        try
        {
            /* Cache the param to be sset */
            /* Cache the params in case of external trigger mode */
            globalData.accessOperationParams.m_BlockPermalockAccessParams = new TagAccess.BlockPermalockAccessParams();
            globalData.accessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;

            bool AccPasswordSet = false;
            BitArray specFlags = new BitArray(64);
            uint accessCriteriaIndex = 0x1;
            int specIndex = 0;
            uint selectOpsBitMask = 1;
            ushort inventoryParamIndex = 1;

            // Build Access Filter for the selected tag
            accessCriteriaIndex = SetTagIdCriteria(tagID);

            if (blockPermalockAccessParams.AccessPassword != 0)
            {
                // Configure Access Password Parameter
                ret = ConfigureAccessPasswordParams(blockPermalockAccessParams.AccessPassword, 1);
                if (ret != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("BlockPermalock: Faild to ConfigureAccessPasswordParams :" + ret.ToString("f"));
                    return ret;
                }
                specFlags[0] = true;
                specIndex += 1;
                AccPasswordSet = true;
            }

            // Configure BlockPermalock Access Parameter
            ret = ConfigureBlockPermalockParams(blockPermalockAccessParams, AccPasswordSet, accessCriteriaIndex, 0);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("BlockErase: Faild to ConfigureBlockEraseAccessParams :" + ret.ToString("f"));
                return ret;
            }
            specFlags[specIndex] = true;
            specIndex++;

            // Build Access Criteria for the subsequent tag singulation
            selectOpsBitMask = ConfigureSelectOperation(tagID);

            // Check for custom antenna info is present
            if (antennaInfo != null)
            {
                for (int i = 0; i < antennaInfo.AntennaID.Length; i++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antennaInfo.AntennaID[i]);
                    SetAccessAntennaOlio(antennaInfo.AntennaID[i], inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }
            else
            {
                for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
                {
                    inventoryParamIndex = ConfigureInventoryTargetA(antNum);
                    SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, BitArrayToUInt64(specFlags));
                }
            }

            // Commit the antenna settings
            ConfigureTagPackets();

            /* Build the Trigger Info */
            triggerInfo = new TriggerInfo();
            triggerInfo.StopTrigger = new StopTrigger();
            triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
            triggerInfo.StopTrigger.TagObservation.N = 1;
            triggerInfo.StopTrigger.TagObservation.Timeout = 500;

            if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
            {
                SetStopCondition(triggerInfo.StopTrigger);
            }

            ngeApi.IsAccessOperation = true;
            ngeApi.AccessOperationType = 8;
            ngeApi.SelectedMemoryBankAccessOperation = (int)blockPermalockAccessParams.MemoryBank;
            // Start the inventory operation
            ret = SetStartTrigger(triggerInfo);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ngeApi.IsAccessOperation = false;
            }
            else
            {
                // Wait for access operation complete event to be signaled
                TagData tagContainer = null;
                ret = WaitForTag(tagID, ref tagContainer);
                if (ret == RFIDResults.RFID_API_SUCCESS)
                {
                    if ((tagContainer != null) && (tagID == tagContainer.TagID) && (tagContainer.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                    {
                        // tagData now refers to the same object as tagContainer, so the field
                        // copies below assign each object's values back onto itself.
                        tagData = tagContainer;

                        tagData.tagId = tagContainer.TagID;
                        tagData.antennaId = tagContainer.AntennaID;
                        tagData.crc = tagContainer.CRC;
                        tagData.channelIndex = tagContainer.ChannelIndex;
                        tagData.memoryBank = tagContainer.MemoryBank;
                        tagData.opCode = tagContainer.OpCode;
                        tagData.memoryBankData = tagContainer.MemoryBankData;
                    }
                    else
                    {
                        ret = MapAccessStatus(tagContainer.opStatus);
                    }
                }
            }
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            ret = MapConnectionStatus(iue.Result);
            logger.Error("Faild to start BlockPermaLock Operation." + iue.Result.ToString("f"));
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
            logger.Error("Faild to start BlockPermaLock Operation." + ofe.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start BlockPermaLock Operation." + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Configures Access Operation parameters of BlockPermalock
    /// </summary>
    /// <param name="blockPermalockAccessParams">BlockPermalock Access Parameters</param>
    /// <param name="AccPasswordSet">Sets to true, if Access Password is set</param>
    /// <param name="accessCriteriaIndex">Access Criteria Mask</param>
    /// <param name="accessStopCount">Specification Index</param>
    private RFIDResults ConfigureBlockPermalockParams(TagAccess.BlockPermalockAccessParams blockPermalockAccessParams, bool AccPasswordSet, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {
        // Writes one block permalock access operation under spec ID 768 + index. Unlike the block
        // erase helper, it resets ngeApi.ExpectedSeqCount to 0 first, so the count ends at 1
        // without a password and 2 with one.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// To increment the SpecConfig by number of Block Permalock commands
        ngeApi.ExpectedSeqCount = 0;
        int index = 1; /// Spec1 Index

        /// Increment index of IDs if access password has been already set
        if (AccPasswordSet)
        {
            index += 1;
            ngeApi.ExpectedSeqCount++;
        }

        // Access specified parameters Set 1
        AccessOperations accessSpec1 = new AccessOperations();
        accessSpec1.Enabled = 1;
        accessSpec1.AccessOpType = 8;
        accessSpec1.blockPermaLockStruct.membank = Convert.ToByte(blockPermalockAccessParams.MemoryBank);
        // ByteOffset and ByteCount are passed through as block pointer and block range, not halved
        // into words as the erase path does. ByteCount must be at most 255, or Convert.ToByte
        // throws outside the try block.
        accessSpec1.blockPermaLockStruct.blockPointer = (ushort)(blockPermalockAccessParams.ByteOffset);
        accessSpec1.blockPermaLockStruct.blockRange = Convert.ToByte(blockPermalockAccessParams.ByteCount);
        accessSpec1.blockPermaLockStruct.readLock = Convert.ToByte(blockPermalockAccessParams.ReadLock);
        accessSpec1.accessStruct.password = blockPermalockAccessParams.AccessPassword;

        // Convert the mask data from byte to short
        ushort[] mask = new ushort[(int)(blockPermalockAccessParams.MaskLength / 2)];

        try
        {
            int c = 0;
            for (int i = 0; i < blockPermalockAccessParams.MaskLength; i += 2)
            {
                // Each word is read from two consecutive bytes of Mask, so Mask must hold at least
                // MaskLength bytes.
                mask[c++] = ReadWord(blockPermalockAccessParams.Mask, i, BitConverter.IsLittleEndian);
            }

            // Asssign Mask parameter
            accessSpec1.blockPermaLockStruct.mask = mask.ToList();

            /* Set Access Criteria Spec Index */
            accessSpec1.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);

            //set admin parameters
            accessSpec1.AccessStopCount = accessStopCount;

            // Specification ID
            ushort specId = (ushort)(768 + index);

            //send commands to reader
            ngeApi.Commands.NGE_setParam(specId, accessSpec1);

            /* Increment SpecConfig to indicate Total number of SPECs */
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            // Only the two reader exception types are caught here, so other exceptions, such as
            // the mask indexing one, reach the caller's catch-all.
            ret = MapConnectionStatus(iue.Result);
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            ret = MapConnectionStatus(ofe.Result);
        }
        return ret;
    }

    /// <summary>
    /// Performs the NXP ChangeConfig command on the singulated tag and waits for the result
    /// </summary>
    /// <param name="tagID">TagID of the tag to be singulated</param>
    /// <param name="changeConfigParams">NXP Change Config parameters</param>
    /// <param name="antennaInfo">Array of antenna ports on which operation is to be performed. null indicates that operation is to be performed on all antenna ports.</param>
    /// <param name="triggerInfo"> Container for AT operation stop triggers </param>
    /// <param name="tagData"> Container for Result of ChangeConfig operation </param>
    public RFIDResults ChangeConfigWait(string tagID, NXP.ChangeConfigParams changeConfigParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        // Sends the NXP ChangeConfig command to one tag and waits for it. Unlike the other waiting
        // methods, a null or empty tagID is allowed through, and only an odd-length ID throws.
        // There is no try block, so reader exceptions reach the caller. A failed password setup
        // returns RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED at once.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Argument checks
        if ((!string.IsNullOrEmpty(tagID)) && (tagID.Length % 2 != 0))
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }

        if (changeConfigParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_NXPChangeConfigParams = new NXP.ChangeConfigParams();
        globalData.accessOperationParams.m_NXPChangeConfigParams = changeConfigParams;
        bool AccPasswordSet = false;
        // The criteria, password spec, access spec and select operation are rebuilt on every pass
        // through the antenna loop, so the last pass sets the reader-wide state. Once one antenna
        // sets AccPasswordSet, it stays true for the rest.
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                uint accessCriteriaIndex = 0x1;
                uint selectOpsBitMask = 0;
                ushort inventoryParamIndex = 1;
                accessCriteriaIndex = SetTagIdCriteria(tagID);
                if (changeConfigParams.AccessPassword != 0)
                {
                    if (ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1) != RFIDResults.RFID_API_SUCCESS)
                    {
                        /// Zebra.NGE.API Error. So exit
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    }
                    AccPasswordSet = true;
                }
                ulong specFlags = ConfigureChangeConfigParams(changeConfigParams, AccPasswordSet, accessCriteriaIndex);
                if (specFlags == 0)
                {
                    /// Zebra.NGE.API Error. So exit
                    return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                }
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                selectOpsBitMask = ConfigureSelectOperation(tagID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectOpsBitMask, specFlags);
            }
        }
        else
        {
            for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
            {
                uint accessCriteriaIndex = 0x1;
                uint selectOpsBitMask = 0;
                ushort inventoryParamIndex = 1;
                accessCriteriaIndex = SetTagIdCriteria(tagID);
                if (changeConfigParams.AccessPassword != 0)
                {
                    if (ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1) != RFIDResults.RFID_API_SUCCESS)
                    {
                        /// Zebra.NGE.API Error. So exit
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    }
                    AccPasswordSet = true;
                }
                ulong specFlags = ConfigureChangeConfigParams(changeConfigParams, AccPasswordSet, accessCriteriaIndex);
                if (specFlags == 0)
                {
                    /// Zebra.NGE.API Error. So exit
                    return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                }
                inventoryParamIndex = ConfigureInventoryTargetA(antNum);
                selectOpsBitMask = ConfigureSelectOperation(tagID);
                SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, specFlags);
            }
        }

        // Commit the antenna settings
        ConfigureTagPackets();

        /* Build the Trigger Info */
        triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;

        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        // Type 49 matches the AccessOpType written by ConfigureChangeConfigParams.
        ngeApi.AccessOperationType = 49;
        // Start the inventory operation
        ret = SetStartTrigger(triggerInfo);
        if (ret == RFIDResults.RFID_API_SUCCESS)
        {
            // Wait for access operation complete event to be signaled
            TagData tagContainer = null;
            ret = WaitForTag(tagID, ref tagContainer);
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                // Unlike the erase and permalock waits, the operation status is not checked here,
                // so a matching tag counts as success. The reported config word is read from
                // ngeApi.ConfigWord, not from tagContainer.
                if ((tagContainer != null) && (tagID == tagContainer.TagID))
                {
                    tagData = tagContainer;
                    tagData.tagId = tagContainer.TagID;
                    tagData.antennaId = tagContainer.AntennaID;
                    tagData.crc = tagContainer.CRC;
                    tagData.channelIndex = tagContainer.ChannelIndex;
                    tagData.opCode = tagContainer.OpCode;
                    tagData.memoryBankData = tagContainer.MemoryBankData;
                    tagData.AccessOperationResult = new AccessOperationResult()
                    {
                        NXPChangeConfigResult = new NXP.ChangeConfigResult
                        {
                            ConfigWordValue = ngeApi.ConfigWord
                        }
                    };
                }
            }
        }
        else
        {
            ngeApi.IsAccessOperation = false;
        }
        return ret;
    }

    /// <summary>
    /// Performs the NXP ChangeConfig command on the tags matching the access filter
    /// </summary>
    /// <param name="changeConfigParams">NXP Change Config parameters</param>
    /// <param name="accessFilter">Different criteria for tag filtering</param>
    /// <param name="antennaInfo">Array of antenna ports on which operation is to be performed. null indicates that operation is to be performed on all antenna ports.</param>
    public RFIDResults ChangeConfigEvent(NXP.ChangeConfigParams changeConfigParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
    {
        // Sends the NXP ChangeConfig command to filtered tags and returns once the reader has
        // started. The stop trigger allows one attempt and sets no timeout, unlike the other
        // methods, which use 500.
        RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

        /// Do not perform the action if inventory operation is in progress
        if (ngeApi.IsInventoryOperation)
        {
            // Inventory operation is already in progress. So exit with the failure result
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }

        /// Argument checks
        if (changeConfigParams == null)
        {
            ret = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_NXPChangeConfigParams = new NXP.ChangeConfigParams();
        globalData.accessOperationParams.m_NXPChangeConfigParams = changeConfigParams;
        bool AccPasswordSet = false;
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                uint accessCriteriaIndex = 0x1;
                // A criteria index of 0 means no select operation is used for the filtered path.
                uint selectOpsBitMask = 0;
                ushort inventoryParamIndex = 1;
                accessCriteriaIndex = ConfigureAccessFilter(accessFilter);
                if (changeConfigParams.AccessPassword != 0)
                {
                    if (ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1) != RFIDResults.RFID_API_SUCCESS)
                    {
                        /// Zebra.NGE.API Error. So exit
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    }
                    AccPasswordSet = true;
                }
                // Passing 0 sets an AccessStopCount of 0, unlike the waiting variant, which uses
                // the default of 1.
                ulong specFlags = ConfigureChangeConfigParams(changeConfigParams, AccPasswordSet, accessCriteriaIndex, 0);
                if (specFlags == 0)
                {
                    /// Zebra.NGE.API Error. So exit
                    return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                }
                inventoryParamIndex = ConfigureInventoryTargetB(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectOpsBitMask, specFlags);
            }
        }
        else
        {
            for (ushort antNum = 1; antNum <= globalData.Capabilities.NumAntennaSupported; antNum++)
            {
                uint accessCriteriaIndex = 0x1;
                uint selectOpsBitMask = 0;
                ushort inventoryParamIndex = 1;
                accessCriteriaIndex = ConfigureAccessFilter(accessFilter);
                if (changeConfigParams.AccessPassword != 0)
                {
                    if (ConfigureAccessPasswordParams(changeConfigParams.AccessPassword, 1) != RFIDResults.RFID_API_SUCCESS)
                    {
                        /// Zebra.NGE.API Error. So exit
                        return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                    }
                    AccPasswordSet = true;
                }
                ulong specFlags = ConfigureChangeConfigParams(changeConfigParams, AccPasswordSet, accessCriteriaIndex, 0);
                if (specFlags == 0)
                {
                    /// Zebra.NGE.API Error. So exit
                    return RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED;
                }
                inventoryParamIndex = ConfigureInventoryTargetB(antNum);
                SetAccessAntennaOlio(antNum, inventoryParamIndex, selectOpsBitMask, specFlags);
            }
        }

        // Commit the antenna settings
        ConfigureTagPackets();

        /* Build the Trigger Info */
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;

        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 49;
        // Start the inventory operation
        ret = SetStartTrigger(triggerInfo);
        if (ret != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        return ret;
    }

    /// <summary>
    /// Configure Access Parameters for ChangeConfig 
    /// </summary>
    /// <param name="changeConfigParams">ChangeConfig commmand Parameters</param>
    /// <param name="AccPasswordSet">Specifies if Access Password parameter is set</param>
    /// <param name="accessCriteriaIndex">Access Criteria Mask</param>
    /// <param name="accessStopCount">Specification Index</param>
    private ulong ConfigureChangeConfigParams(NXP.ChangeConfigParams changeConfigParams, bool AccPasswordSet, uint accessCriteriaIndex, ushort accessStopCount = 1)
    {
        // Builds the change-config access operation and returns a 64-bit mask of the spec slots in
        // use. Bit 0 marks the password spec when one is set. The next bit marks this operation
        // once the reader accepted it. On a reader exception the mapped error result is discarded
        // and 0 is returned, which callers treat as the failure.
        ngeApi.ExpectedSeqCount = 0;
        BitArray specFlags = new BitArray(64);
        int index = 1; /// Spec1 Index
        /// Increment index of IDs if access password has been already set
        if (AccPasswordSet)
        {
            // The password spec sits in slot 0, which matches the spec ID 769 used when
            // ConfigureAccessPasswordParams is called with index 1.
            specFlags[index - 1] = true;   /// Access Password SpecId to bit
            index += 1;
            ngeApi.ExpectedSeqCount++;
        }

        // NXP Custom Command Specified parameters
        AccessOperations accessSpec1 = new AccessOperations();
        accessSpec1.Enabled = 1;
        accessSpec1.AccessOpType = 49;

        //set NXP ChangeConfig specific members
        accessSpec1.NXPChangeConfigStruct.configBits = changeConfigParams.NXPChangeConfigWord;
        // Convert.ToByte throws when the criteria mask is over 255, and this is outside the try
        // block. The calling methods have no catch around this, so the exception reaches their
        // callers.
        accessSpec1.AccessCriteriaIdx = Convert.ToByte(accessCriteriaIndex);

        //set admin parameters
        accessSpec1.AccessStopCount = accessStopCount;
        accessSpec1.accessStruct.password = changeConfigParams.AccessPassword;

        // Specification Id
        ushort specId = (ushort)(768 + index);

        //send commands to reader
        try
        {
            ngeApi.Commands.NGE_setParam(specId, accessSpec1);
            specFlags[index - 1] = true;   /// Custom NXP ChangeConfig to bit
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.OperationFailureException ofe)
        {
            MapConnectionStatus(ofe.Result);
            return 0;
        }
        catch (Zebra.NGE.API.InvalidUsageException iue)
        {
            MapConnectionStatus(iue.Result);
            return 0;
        }

        return BitArrayToUInt64(specFlags);

    }
}
