/*
 * Runs four single-tag access operations on the reader: NXP EAS change, NXP read protect, NXP
 * reset read protect and Impinj QT read, each in a blocking Wait form and a trigger-only Event
 * form. Every public method takes the same path: refuse while an inventory runs, check arguments,
 * store the caller's params in globalData, get a criteria index (from the tag ID in Wait forms,
 * from an AccessFilter in Event forms), optionally write a password operation, then write the
 * operation through a private Configure helper at reader parameter 0x300 plus its position. It
 * then binds the operation mask to each antenna, sets a stop trigger, marks ngeApi as running an
 * access operation of the matching type and starts the trigger. Wait forms block in WaitForTag and
 * turn the tag's status into an RFIDResults value, while Event forms return once the trigger
 * starts. The Configure helpers share ngeApi.ExpectedSeqCount, which they set to the count of
 * operations, password included.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using rfid.api;
using static rfid.api.Impinj;
using static rfid.api.NXP;
using Zebra.NGE.API;
using TagData = rfid.api.TagData;
using ACCESS_OPERATION_STATUS = rfid.api.ACCESS_OPERATION_STATUS;

internal partial class ReaderController
{
    /// <summary>
    /// Writes SetEASParams.SetEAS into an NXP change-EAS operation aimed at tagID and blocks until
    /// WaitForTag returns. It returns RFID_INVENTORY_IN_PROGRESS without touching the reader while
    /// an inventory runs. It throws InvalidUsageException for an odd-length tagID or null params.
    /// When a configuration step fails, it logs the result and returns it.
    /// </summary>
    public RFIDResults SetEASWait(string tagID, SetEASParams setEASParams, AntennaInfo antennaInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        // The inventory check comes before argument checks, so a busy reader yields a result code
        // even for arguments that would otherwise throw.
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("SetEASWait:Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        // An odd-length tagID is rejected: "3000" passes, "300" throws. A null or empty tagID
        // skips this check and goes to SetTagIdCriteria and ConfigureSelectOperation as it is.
        if ((!string.IsNullOrEmpty(tagID)) && ((tagID.Length % 2) != 0))
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("SetEASWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        if (setEASParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("SetEASWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        // The caller's own object, not a copy, ends up in globalData.accessOperationParams, so
        // changes the caller makes to it afterwards are visible there.
        globalData.accessOperationParams.m_SetEASParams = new SetEASParams();
        globalData.accessOperationParams.m_SetEASParams = setEASParams;
        bool passwordConfigured = false;
        // AccessCriteriaIdx is later narrowed with Convert.ToByte, which throws OverflowException
        // for values above 255.
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        // Holds one bit per access operation, in the order they are written, and ExpectedResponses
        // is the next free bit. With a password, bits 0 and 1 are set. Without one, only bit 0 is
        // set.
        BitArray accessOpsBitMask = new BitArray(64);
        // SetTagIdCriteria turns the tag ID into a criteria entry, and its index is written into
        // the EAS operation so the operation refers to that entry.
        AccessCriteriaIdx = SetTagIdCriteria(tagID);
        // A zero AccessPassword writes no password operation. Any other value writes one and moves
        // the EAS operation to the second slot.
        if (setEASParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(setEASParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("SetEASWait: Faild to set ConfigureAccessPasswordParams :" + result.ToString("f"));
                return result;
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // passwordConfigured moves the EAS operation from instance 0x301 to 0x302 and raises
        // ExpectedSeqCount by one. The trailing 1 is the AccessStopCount.
        result = ConfigureSetEASParams(setEASParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            logger.Error("SetEASWait: Faild to set ConfigureSetEASParams :" + result.ToString("f"));
            return result;
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        // The select index from the tag ID is handed to every antenna below, together with the
        // operation mask.
        selectIndex = ConfigureSelectOperation(tagID);
        // With no AntennaInfo, each antenna from 1 up to Capabilities.NumAntennaSupported is
        // configured. With AntennaInfo, only the listed IDs are configured, in list order. Each
        // antenna first gets its own inventory parameters (target A here), then
        // SetAccessAntennaOlio binds them to the select index and the mask.
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            // When NumAntennaSupported is 0 this loop runs zero times and no antenna is bound.
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }
        // Tag packet reporting is configured after the antennas and before the stop and start
        // triggers are set.
        ConfigureTagPackets();
        // The Wait form stops after one tag observation or a timeout of 500, whichever comes
        // first.
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // The flag is raised before SetStartTrigger is called and is lowered below only when the
        // start fails. On success it is still set when this method returns. AccessOperationType
        // 0x34 equals the AccessOpType that ConfigureSetEASParams writes, and the two must stay
        // equal.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x34;
        result = SetStartTrigger(triggerInfo);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            TagData tagData = null;
            // A success from WaitForTag only means a tag result came back; whether the operation
            // itself succeeded is checked next.
            result = WaitForTag(tagID, ref tagData);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // Success needs a non-null tag whose TagID equals tagID under C# string equality,
                // which is ordinal and case-sensitive, so "ABCD" and "abcd" do not match. The
                // tag's opStatus must also be ACCESS_SUCCESS. Otherwise the opStatus is mapped to
                // an RFIDResults code.
                if (((tagData != null) && (tagID == tagData.TagID)) && (tagData.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                {
                    result = RFIDResults.RFID_API_SUCCESS;
                }
                else
                {
                    // MapAccessStatus turns the tag-level access status into the code returned to
                    // the caller.
                    result = MapAccessStatus(tagData.opStatus);
                }
            }
        }
        else
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }

    /// <summary>
    /// Trigger-only form of SetEASWait. Target tags come from an AccessFilter instead of a tag ID,
    /// so there is no tag ID to check. No select operation is written, so selectIndex stays 0.
    /// Inventory target B is used, and the method returns as soon as SetStartTrigger answers,
    /// without waiting for a tag.
    /// </summary>
    public RFIDResults SetEASEvent(SetEASParams setEASParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("SetEASEvent:Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if (setEASParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("SetEASEvent - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_SetEASParams = new SetEASParams();
        globalData.accessOperationParams.m_SetEASParams = setEASParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // ConfigureAccessFilter supplies the criteria index from the filter, where the Wait form
        // uses SetTagIdCriteria.
        AccessCriteriaIdx = ConfigureAccessFilter(accessFilter);
        if (setEASParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(setEASParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                logger.Error("SetEASEvent: Faild to set ConfigureAccessPasswordParams :" + result.ToString("f"));
                return result;
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // The same helper as the Wait form, with AccessStopCount 1. A failure is logged and
        // returned.
        result = ConfigureSetEASParams(setEASParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            logger.Error("SetEASEvent: Faild to set ConfigureSetEASParams :" + result.ToString("f"));
            return result;
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        // Binds antennas the same way as SetEASWait, but with ConfigureInventoryTargetB and a
        // select index of 0.
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        ConfigureTagPackets();
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        // Stops after one attempt. NumAttempts.Timeout is not assigned here, so it keeps whatever
        // the new StopTrigger holds.
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // AccessOperationType 0x34 matches ConfigureSetEASParams. On success, IsAccessOperation is
        // still set after return.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x34;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }


    /// <summary>
    /// Writes one enabled EAS access operation to reader parameter 0x300 + opIndex and counts it in
    /// ngeApi.ExpectedSeqCount. The count is reset to 0, raised by 1 for a password operation, and
    /// raised again only if NGE_setParam succeeds. A success with a password leaves 2 and paramId
    /// 0x302; a success without one leaves 1 and 0x301. Exceptions thrown before the try, such as
    /// one from Convert.ToByte, reach the caller.
    /// </summary>
    private RFIDResults ConfigureSetEASParams(SetEASParams inputParams, bool bAccessPasswordDone, uint AccessCriteriaIdx, ushort AccessStopCount = 1)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        int opIndex = 1;
        ngeApi.ExpectedSeqCount = 0;
        if (bAccessPasswordDone)
        {
            opIndex++;
            ngeApi.ExpectedSeqCount++;
        }
        Zebra.NGE.API.AccessOperations accessOperation = new Zebra.NGE.API.AccessOperations();
        accessOperation.Enabled = 1;
        accessOperation.AccessOpType = 0x34;
        // SetEAS is converted to a byte and stored as setReset in the NXP change-EAS struct.
        accessOperation.NXPChangeEASStruct.setReset = Convert.ToByte(inputParams.SetEAS);
        accessOperation.AccessCriteriaIdx = Convert.ToByte(AccessCriteriaIdx);
        accessOperation.AccessStopCount = AccessStopCount;
        // AccessPassword is copied into the operation even when it is 0 and no password operation
        // was written.
        accessOperation.accessStruct.password = inputParams.AccessPassword;
        // The operation follows the password operation when one was configured.
        ushort paramId = (ushort)(0x300 + opIndex);
        try
        {
            ngeApi.Commands.NGE_setParam(paramId, accessOperation);
            // The count is raised only after the reader accepts the parameter, so a failed write
            // leaves ExpectedSeqCount at 0 or 1.
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.OperationFailureException oFException)
        {
            // Only the two NGE exception types are caught and mapped to result codes. Any other
            // exception type propagates.
            result = MapConnectionStatus(oFException.Result);
            logger.Error("Failed to set ConfigureSetEASParams params: " + result.ToString("f"));
        }
        catch (Zebra.NGE.API.InvalidUsageException iEx)
        {
            result = MapConnectionStatus(iEx.Result);
            logger.Error("Failed to set ConfigureSetEASParams params: " + result.ToString("f"));
        }
        return result;
    }


    /// <summary>
    /// Runs the same flow as SetEASWait for the NXP read-protect operation. Configuration failures
    /// are thrown as rfid.api.OperationFailureException carrying the result, instead of being
    /// logged and returned. The stop trigger is always rebuilt here as one observation with a
    /// timeout of 500.
    /// </summary>
    public RFIDResults ReadProtectWait(string tagID, ReadProtectParams readProtectParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("ReadProtectWait: Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if ((!string.IsNullOrEmpty(tagID)) && ((tagID.Length % 2) != 0))
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadProtectWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        if (readProtectParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadProtectWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ReadProtectParams = new ReadProtectParams();
        globalData.accessOperationParams.m_ReadProtectParams = readProtectParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // In the Wait form, the criteria come from the tag ID, as in SetEASWait.
        AccessCriteriaIdx = SetTagIdCriteria(tagID);
        if (readProtectParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(readProtectParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                // When configuration fails here, this method throws where SetEASWait returns a
                // code, so callers need a try block.
                throw new rfid.api.OperationFailureException("ReadProtectWait - ConfigureAccessPasswordParams", result, false);
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // The Wait form passes AccessStopCount 1.
        result = ConfigureReadProtectParams(readProtectParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            throw new rfid.api.OperationFailureException("ReadProtectWait - ReadProtectParams", result, false);
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        // The select operation is built from the tag ID and shared by all antennas below.
        selectIndex = ConfigureSelectOperation(tagID);
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        ConfigureTagPackets();
        triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // AccessOperationType 50 equals the AccessOpType that ConfigureReadProtectParams writes.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 50;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        else
        {
            TagData data = null;
            result = WaitForTag(tagID, ref data);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // The same result check as SetEASWait. The caller's tagData is left unchanged.
                if (((data != null) && (tagID == data.TagID)) && (data.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                {
                    result = RFIDResults.RFID_API_SUCCESS;
                }
                else
                {
                    result = MapAccessStatus(data.opStatus);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Event form of read protect. It takes criteria from the AccessFilter, writes no select
    /// operation, and uses inventory target A, where the other Event methods use target B. It
    /// passes AccessStopCount 0 and stops after one attempt with a timeout of 500. Configuration
    /// failures throw, as in ReadProtectWait.
    /// </summary>
    public RFIDResults ReadProtectEvent(ReadProtectParams readProtectParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if (readProtectParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ReadProtectParams = new ReadProtectParams();
        globalData.accessOperationParams.m_ReadProtectParams = readProtectParams;
        bool passwordConfigured = false;
        int ExpectedResponses = 0;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // The filter's criteria index replaces the tag-ID criteria of the Wait form.
        AccessCriteriaIdx = ConfigureAccessFilter(accessFilter);
        if (readProtectParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(readProtectParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                throw new rfid.api.OperationFailureException("ReadProtectWait - ConfigureAccessPasswordParams", result, false);
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // AccessStopCount is 0 here, where ReadProtectWait passes 1.
        result = ConfigureReadProtectParams(readProtectParams, passwordConfigured, AccessCriteriaIdx, 0);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            throw new rfid.api.OperationFailureException("ReadProtectWait - ReadProtectParams", result, false);
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        ConfigureTagPackets();
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;
        // Among the Event methods, only this one sets a NumAttempts timeout.
        triggerInfo.StopTrigger.NumAttempts.Timeout = 500;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 50;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }
    /// <summary>
    /// Builds the read-protect access operation. It places it after the password operation when one
    /// was configured: instance 0x302 with a password, 0x301 without.
    /// </summary>
    private RFIDResults ConfigureReadProtectParams(ReadProtectParams inputParams, bool bAccessPasswordDone, uint AccessCriteriaIdx, ushort AccessStopCount = 1)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        int opIndex = 1;
        if (bAccessPasswordDone)
        {
            opIndex++;
        }
        // ExpectedSeqCount is set to opIndex before the write and is not raised after it. It ends
        // at 1 or 2 even when NGE_setParam fails, while the other Configure helpers count the
        // operation only on success.
        ngeApi.ExpectedSeqCount = opIndex;
        Zebra.NGE.API.AccessOperations accessOperation = new Zebra.NGE.API.AccessOperations();
        accessOperation.Enabled = 1;
        accessOperation.AccessOpType = 50;
        // Convert.ToByte throws OverflowException above 255, and it runs outside the try, so that
        // exception reaches the caller.
        accessOperation.AccessCriteriaIdx = Convert.ToByte(AccessCriteriaIdx);
        accessOperation.AccessStopCount = AccessStopCount;
        // The password is written into NXPResetReadProtectStruct, the same struct the reset
        // operation fills, and also into accessStruct.
        accessOperation.NXPResetReadProtectStruct.password = inputParams.AccessPassword;
        accessOperation.accessStruct.password = inputParams.AccessPassword;
        // Worked example: with bAccessPasswordDone true, opIndex becomes 2 and paramId becomes
        // 0x300 + 2 = 0x302.
        ushort paramId = (ushort)(0x300 + opIndex);
        try
        {
            ngeApi.Commands.NGE_setParam(paramId, accessOperation);
        }
        catch (Zebra.NGE.API.OperationFailureException oFException)
        {
            result = MapConnectionStatus(oFException.Result);
            logger.Error("Failed to set ReadProtectParams:" + result.ToString("f"));
        }
        catch (Exception)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Failed to set ReadProtectParams:" + result.ToString("f"));
        }
        return result;
    }

    /// <summary>
    /// Wait form for NXP reset read protect. Configuration failures are returned without logging.
    /// Otherwise it follows SetEASWait: tag-ID criteria, a select operation, target A, one
    /// observation with a timeout of 500, then the check of TagID and opStatus.
    /// </summary>
    public RFIDResults ResetReadProtectWait(string tagID, ResetReadProtectParams resetReadProtectParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if ((!string.IsNullOrEmpty(tagID)) && ((tagID.Length % 2) != 0))
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        if (resetReadProtectParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ResetReadProtectParams = new ResetReadProtectParams();
        globalData.accessOperationParams.m_ResetReadProtectParams = resetReadProtectParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // A null or empty tagID passes the length check and reaches SetTagIdCriteria as it is.
        AccessCriteriaIdx = SetTagIdCriteria(tagID);
        if (resetReadProtectParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(resetReadProtectParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                return result;
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // Passes AccessStopCount 1. A failure is returned without a log entry.
        result = ConfigureResetReadProtectParams(resetReadProtectParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            return result;
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        selectIndex = ConfigureSelectOperation(tagID);
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        ConfigureTagPackets();
        triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // AccessOperationType 0x33 equals the AccessOpType that ConfigureResetReadProtectParams
        // writes.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x33;
        result = SetStartTrigger(triggerInfo);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            TagData data = null;
            result = WaitForTag(tagID, ref data);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // Success needs the same tagID and the status ACCESS_SUCCESS. tagData is not
                // written back to the caller.
                if (((data != null) && (tagID == data.TagID)) && (data.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                {
                    result = RFIDResults.RFID_API_SUCCESS;
                }
                else
                {
                    result = MapAccessStatus(data.opStatus);
                }
            }
        }
        else
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }

    /// <summary>
    /// Event form of reset read protect. It uses AccessFilter criteria, target B and no select
    /// operation, and stops after one attempt with no timeout set here. Configuration failures are
    /// returned without logging.
    /// </summary>
    public RFIDResults ResetReadProtectEvent(ResetReadProtectParams resetReadProtectParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if (resetReadProtectParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ResetReadProtectParams = new ResetReadProtectParams();
        globalData.accessOperationParams.m_ResetReadProtectParams = resetReadProtectParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        AccessCriteriaIdx = ConfigureAccessFilter(accessFilter);
        if (resetReadProtectParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(resetReadProtectParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                return result;
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // AccessStopCount is 1 here, as in the Wait form.
        result = ConfigureResetReadProtectParams(resetReadProtectParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            return result;
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }
        ConfigureTagPackets();
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x33;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }
    /// <summary>
    /// Builds the reset-read-protect access operation. Like the EAS version, it resets
    /// ExpectedSeqCount and writes after the password operation when one was configured.
    /// </summary>
    private RFIDResults ConfigureResetReadProtectParams(ResetReadProtectParams inputParams, bool bAccessPasswordDone, uint AccessCriteriaIdx, ushort AccessStopCount = 1)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        // Worked count: it starts at 0, a password operation makes it 1, and a successful write
        // makes it 2. Without a password, a success leaves 1, and a failed write leaves 0.
        ngeApi.ExpectedSeqCount = 0;
        int opIndex = 1;
        if (bAccessPasswordDone)
        {
            opIndex++;
            ngeApi.ExpectedSeqCount++;
        }
        Zebra.NGE.API.AccessOperations accessOperation = new Zebra.NGE.API.AccessOperations();
        accessOperation.Enabled = 1;
        accessOperation.AccessOpType = 0x33;
        accessOperation.AccessCriteriaIdx = Convert.ToByte(AccessCriteriaIdx);
        accessOperation.AccessStopCount = AccessStopCount;
        accessOperation.NXPResetReadProtectStruct.password = inputParams.AccessPassword;
        accessOperation.accessStruct.password = inputParams.AccessPassword;
        // paramId is 0x301 without a password operation and 0x302 with one.
        ushort paramId = (ushort)(0x300 + opIndex);
        try
        {
            ngeApi.Commands.NGE_setParam(paramId, accessOperation);
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.OperationFailureException oFException)
        {
            // Only the two NGE exception types are mapped, and other exceptions reach the caller.
            result = MapConnectionStatus(oFException.Result);
            logger.Error("Failed to set ConfigureResetReadProtectParams params: " + result.ToString("f"));
        }
        catch (Zebra.NGE.API.InvalidUsageException iEx)
        {
            result = MapConnectionStatus(iEx.Result);
            logger.Error("Failed to set ConfigureResetReadProtectParams params: " + result.ToString("f"));
        }
        return result;
    }

    /// <summary>
    /// Reads the Impinj QT control data of tagID. On success it hands the data back through tagData
    /// as AccessOperationResult.ImpinjQTData.ControlDataValue. Configuration failures are returned
    /// without logging. tagData is written only on full success; for any other result it keeps what
    /// the caller passed in.
    /// </summary>
    public RFIDResults QTReadWait(string tagID, QTReadAccessParams qtReadAccessParams, AntennaInfo antennaInfo, ref TagData tagData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if ((!string.IsNullOrEmpty(tagID)) && ((tagID.Length % 2) != 0))
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
        }
        if (qtReadAccessParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ImpinjQTReadParams = new QTReadAccessParams();
        globalData.accessOperationParams.m_ImpinjQTReadParams = qtReadAccessParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        int ExpectedResponses = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // The criteria come from the tag ID, and the select index comes from it further down.
        AccessCriteriaIdx = SetTagIdCriteria(tagID);
        if (qtReadAccessParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(qtReadAccessParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                return result;
            }
            passwordConfigured = true;
            accessOpsBitMask[ExpectedResponses] = true;
            ExpectedResponses++;
        }
        // ConfigureQTReadAccessParams also sets ngeApi.ImpinjQTRead.
        result = ConfigureQTReadAccessParams(qtReadAccessParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            return result;
        }
        accessOpsBitMask[ExpectedResponses] = true;
        ExpectedResponses++;
        selectIndex = ConfigureSelectOperation(tagID);
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetA(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        // Tag packets are configured before the stop trigger is set and the start trigger is
        // called.
        ConfigureTagPackets();
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
        triggerInfo.StopTrigger.TagObservation.N = 1;
        triggerInfo.StopTrigger.TagObservation.Timeout = 500;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        // AccessOperationType 0x41 equals the AccessOpType that ConfigureQTReadAccessParams
        // writes.
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x41;
        result = SetStartTrigger(triggerInfo);
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            TagData data = null;
            result = WaitForTag(tagID, ref data);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                if (((data != null) && (tagID == data.TagID)) && (data.opStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                {
                    // tagData now refers to the same object as data, so the assignments below also
                    // change data.
                    tagData = data;
                    tagData.tagId = data.TagID;
                    tagData.antennaId = data.AntennaID;
                    tagData.crc = data.CRC;
                    tagData.channelIndex = data.ChannelIndex;
                    // ControlData is read into a local first, because two lines down
                    // AccessOperationResult on that shared object is replaced and its old
                    // ImpinjQTData is dropped.
                    ushort controlData = data.AccessOperationResult.ImpinjQTData.ControlData;
                    tagData.AccessOperationResult = new AccessOperationResult();
                    tagData.AccessOperationResult.ImpinjQTData = new QTData();
                    tagData.AccessOperationResult.ImpinjQTData.ControlDataValue = controlData;
                    tagData.opCode = data.OpCode;
                    tagData.opStatus = data.opStatus;
                }
                else
                {
                    // A mismatched TagID or a failing status is mapped through MapAccessStatus,
                    // and tagData stays as the caller passed it.
                    result = MapAccessStatus(data.opStatus);
                }
            }
        }
        else
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }

    /// <summary>
    /// Event form of QT read. It uses AccessFilter criteria, target B and no select operation, and
    /// stops after one attempt with no timeout set here. Configuration failures are returned
    /// without logging.
    /// </summary>
    public RFIDResults QTReadEvent(QTReadAccessParams qtReadAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (ngeApi.IsInventoryOperation)
        {
            logger.Error("Faild to start Access Operation. Inventory is in progress.");
            return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
        }
        if (qtReadAccessParams == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            throw new rfid.api.InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
        }
        globalData.accessOperationParams.m_ImpinjQTReadParams = new QTReadAccessParams();
        globalData.accessOperationParams.m_ImpinjQTReadParams = qtReadAccessParams;
        bool passwordConfigured = false;
        uint AccessCriteriaIdx = 0;
        uint selectIndex = 0;
        ushort inventoryParamIndex = 0;
        BitArray accessOpsBitMask = new BitArray(64);
        // The filter's criteria index replaces the tag-ID criteria of QTReadWait.
        AccessCriteriaIdx = ConfigureAccessFilter(accessFilter);
        if (qtReadAccessParams.AccessPassword != 0)
        {
            result = ConfigureAccessPasswordParams(qtReadAccessParams.AccessPassword, 1);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                return result;
            }
            passwordConfigured = true;
            // Control bits are set by fixed position here rather than through a counter: bit 0 is
            // the password operation, and the QT operation follows it.
            accessOpsBitMask[0] = true;
        }
        result = ConfigureQTReadAccessParams(qtReadAccessParams, passwordConfigured, AccessCriteriaIdx, 1);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            return result;
        }
        // Worked example: with a password, the QT bit is 1 and the mask holds bits 0 and 1.
        // Without one, only bit 0 is set, the same layout the counter gives in the other methods.
        accessOpsBitMask[passwordConfigured ? 1 : 0] = true;
        if (antennaInfo != null)
        {
            foreach (ushort antennaID in antennaInfo.AntennaID)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaID);
                SetAccessAntennaOlio(antennaID, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
            }
        }
        else
        {
            ushort antennaId = 1;
            while (antennaId <= globalData.Capabilities.NumAntennaSupported)
            {
                inventoryParamIndex = ConfigureInventoryTargetB(antennaId);
                SetAccessAntennaOlio(antennaId, inventoryParamIndex, selectIndex, BitArrayToUInt64(accessOpsBitMask));
                antennaId = (ushort)(antennaId + 1);
            }
        }

        ConfigureTagPackets();
        TriggerInfo triggerInfo = new TriggerInfo();
        triggerInfo.StopTrigger = new StopTrigger();
        // One attempt. NumAttempts.Timeout keeps whatever the new StopTrigger holds.
        triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
        triggerInfo.StopTrigger.NumAttempts.N = 1;
        if ((triggerInfo != null) && (triggerInfo.StopTrigger != null))
        {
            SetStopCondition(triggerInfo.StopTrigger);
        }
        ngeApi.IsAccessOperation = true;
        ngeApi.AccessOperationType = 0x41;
        result = SetStartTrigger(triggerInfo);
        if (result != RFIDResults.RFID_API_SUCCESS)
        {
            ngeApi.IsAccessOperation = false;
        }
        return result;
    }


    /// <summary>
    /// Writes the Impinj QT access operation with readWrite, persistence and qtControl all set to
    /// 0, so only the password, criteria index and stop count come from the caller.
    /// ExpectedSeqCount is counted as in ConfigureSetEASParams: 0, plus 1 for a password, plus 1
    /// after a successful write.
    /// </summary>
    private RFIDResults ConfigureQTReadAccessParams(QTReadAccessParams inputParams, bool bAccessPasswordDone, uint AccessCriteriaIdx, ushort AccessStopCount = 1)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        ngeApi.ExpectedSeqCount = 0;
        // ImpinjQTRead is set before the write and stays true whether or not the write succeeds.
        ngeApi.ImpinjQTRead = true;
        int opIndex = 1;
        if (bAccessPasswordDone)
        {
            opIndex++;
            ngeApi.ExpectedSeqCount++;
        }
        Zebra.NGE.API.AccessOperations accessOperation = new Zebra.NGE.API.AccessOperations();
        accessOperation.Enabled = 1;
        accessOperation.AccessOpType = 0x41;
        accessOperation.ImpinjQTStruct.readWrite = Convert.ToByte(0);
        accessOperation.ImpinjQTStruct.persistence = Convert.ToByte(0);
        accessOperation.ImpinjQTStruct.qtControl = Convert.ToByte(0);
        accessOperation.AccessCriteriaIdx = Convert.ToByte(AccessCriteriaIdx);
        accessOperation.AccessStopCount = AccessStopCount;
        accessOperation.accessStruct.password = inputParams.AccessPassword;
        // 0x300 + 2 = 0x302 with a password operation, and 0x301 without one.
        ushort paramId = (ushort)(0x300 + opIndex);
        try
        {
            ngeApi.Commands.NGE_setParam(paramId, accessOperation);
            ngeApi.ExpectedSeqCount++;
        }
        catch (Zebra.NGE.API.OperationFailureException oFException)
        {
            result = MapConnectionStatus(oFException.Result);
            logger.Error("Failed to set impinj QT read access params: " + result.ToString("f"));
        }
        catch (Exception exp)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Failed to set impinj QT read access params: " + exp.Message);
        }
        return result;
    }


}
