/*
 * Starts tag-write access operations on the reader through nGEApi and, in the waiting forms, reads
 * back the tag's result. Each public entry point first refuses to run while nGEApi reports an
 * inventory. It then validates its inputs by throwing InvalidUsageException. Inside a try it sets
 * up the reader in a fixed order: access criteria, an optional password record, the write record,
 * select filters where a tag ID is given, per-antenna inventory and event settings, packet types
 * and a stop trigger. It then marks nGEApi as running an access operation and calls Start, and
 * errors after validation come back as RFIDResults codes rather than exceptions.
 */
using System;
using System.Linq;
using rfid_api_3_0;
using rfid.api.Enums;
using rfid.api.DataStructures;
using rfid.api.Utilities;
using rfid_api_3_0.DataStructures;
using Zebra.NGE.API;
using Zebra.NGE.API.TagMemoryFiltering;

namespace rfid.api.NGEAPIAdapter
{
    internal partial class NGEAdapter
    {
        #region Write Methods

        /// <summary>
        /// Writes to the one tag named by tagID and waits for the outcome. After Start succeeds it
        /// fetches that tag's access result with GetAccessTagData and copies it into tagData only
        /// when the ID matches and the status is ACCESS_SUCCESS. The triggerInfo argument is
        /// replaced by a fixed stop trigger further down, so the trigger the caller passes is not
        /// applied.
        /// </summary>
        public RFIDResults WriteWait(string tagID, TagAccess.WriteAccessParams writeAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            // The inventory check runs before any validation, so while an inventory is running
            // even a null tagID gets RFID_INVENTORY_IN_PROGRESS back instead of an exception.
            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }
            // These checks sit before the try, so argument errors leave the method as
            // InvalidUsageException and the caller sees the exception rather than a results code.
            if (tagID == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is null", Resources.GetString("ERROR_PARAMETER_NULL"));

            }
            if (tagID.Length == 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is empty", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // An ID with an odd number of characters is refused: "ABC" throws here while "ABCD"
            // passes.
            if (tagID.Length % 2 != 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (writeAccessParams == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams is null", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (writeAccessParams.WriteData == null)
            {
                throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            // A zero WriteDataLength is refused even when WriteData holds bytes, because the
            // length field is checked and not the array.
            if (writeAccessParams.WriteDataLength == 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams.Length", Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }
            try
            {
                // Store the parameters for memory bank write op
                rfidGlobalData.CurrentAccessOpInfo.m_WriteAccessParams = new TagAccess.WriteAccessParams();
                // CurrentAccessOpInfo now holds the caller's own params object, not a copy, so
                // later changes the caller makes to it are seen through the shared data.
                rfidGlobalData.CurrentAccessOpInfo.m_WriteAccessParams = writeAccessParams;

                bool accessPasswordParam = false;
                uint accessCriteriaId = 1;
                uint selectFilterId = 1;
                
                ushort accessStopCount = 1;
                int opsCount = 0;
                // readSetting gets one bit per configured operation, in order: bit 0 for the
                // password record when there is one, then the write record's bit. With a password
                // two bits end up set; without one only bit 0 is set.
                System.Collections.BitArray readSetting = new System.Collections.BitArray(64);
                // The criteria are built from the tag ID, and the id returned here ties the write
                // record to them.
                accessCriteriaId = ConfigureAccessCriteria(tagID);
                

                // A zero AccessPassword means no password record is configured; any other value
                // adds one ahead of the write record.
                if (writeAccessParams.AccessPassword != 0)
                {
                    results = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
                    if (results != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + results.ToString("f"));
                        return results;
                    }
                    readSetting[opsCount++] = true;
                    accessPasswordParam = true;
                }

                // accessPasswordParam tells the write setup that a password record was configured
                // before it. A failure returns at once, and any password record set just above is
                // not undone here.
                results = ConfigureWriteAccessParams(writeAccessParams, accessPasswordParam, accessCriteriaId, 1);
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + results.ToString("f"));
                    return results;
                }
                readSetting[opsCount++] = true;
                // The select filter built from the same tag ID is passed to each antenna's event
                // configuration below.
                selectFilterId = ConfigureSelectFilters(tagID);

                // When antennaInfo is given, only its listed antennas are set up; otherwise every
                // antenna from 1 to NumAntennaSupported is, e.g. 1 through 4 when four are
                // supported. The stop count that ConfigureInventoryParams returns for each antenna
                // goes into that same antenna's event settings.
                if (antennaInfo != null)
                {
                    foreach (var antennaID in antennaInfo.AntennaID)
                    {
                        accessStopCount = ConfigureInventoryParams(antennaID);
                        UpdateAntennaConfigForAccessEvents(antennaID, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }
                }
                else
                {
                    for (ushort i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                    {
                        accessStopCount = ConfigureInventoryParams(i);
                        UpdateAntennaConfigForAccessEvents(i, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }
                }

                EnablePacketTypeForAccess();

                // The stop trigger is fixed at one attempt with a 500 timeout and is then applied
                // to the radio through UpdateRadioStopTrigger.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                triggerInfo.StopTrigger.NumAttempts.N = 1;
                triggerInfo.StopTrigger.NumAttempts.Timeout = 500;

                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                // Set the member variables that access operation is started and the type of the access operation
                nGEApi.IsAccessOperation = true;
                // 11 is the same code that ConfigureWriteSpecificFieldAccessParams puts in
                // AccessOpType. SelectedMemoryBankAccessOperation records the target bank as its
                // enum value.
                nGEApi.AccessOperationType = 11;
                nGEApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;

                // Do the operation
                results = Start(triggerInfo);
                // Only a failed Start clears IsAccessOperation; on success the flag stays set when
                // this method returns.
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    // Access operation failed, so reset the flag
                    nGEApi.IsAccessOperation = false;
                }
               
                else
                {
                    TagData refTagData = null;
                    // A non-success code from GetAccessTagData is returned as it is, and tagData
                    // keeps whatever it held before.
                    results = GetAccessTagData(tagID, ref refTagData);
                    
                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        // Only a result whose TagID equals tagID and whose status is
                        // ACCESS_SUCCESS is handed back. Any other op status is turned into an
                        // RFIDResults code by GetRFIDErrorFromAcessResult.
                        if (refTagData != null && refTagData.TagID == tagID && refTagData.m_eOpStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS)
                        {
                            tagData = refTagData;
                            tagData.m_sTagID = refTagData.TagID;
                            tagData.m_AntennaID = refTagData.AntennaID;
                            tagData.m_CRC = refTagData.CRC;
                            tagData.m_ChannelIndex = refTagData.ChannelIndex;
                            tagData.m_eMemoryBank = refTagData.MemoryBank;
                            tagData.m_eOpCode = refTagData.OpCode;
                            tagData.m_MemoryBankData = refTagData.MemoryBankData;
                            
                        }
                        else
                        {
                            results = GetRFIDErrorFromAcessResult(refTagData.m_eOpStatus);
                        }
                        
                    }
                }


            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                // Reader failures are mapped through ErrorHelper, and any other exception is
                // reported as RFID_API_PARAM_ERROR. Past validation, the method therefore always
                // returns a code instead of throwing.
                results = ErrorHelper(e.Result);
                logger.Error("Faild to start Write Wait. " + e.Result.ToString());
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start Write Wait. " + e.Message);
            }
            
            return results;
        }

        /// <summary>
        /// Writes one named field (access password, kill password or tag ID, as laid out in
        /// ConfigureWriteSpecificFieldAccessParams) on the tag named by tagID, in the same setup
        /// order as WriteWait. It reports success or the mapped op status and returns no tag data.
        /// The ref params object is stored in the shared data but not reassigned here.
        /// </summary>
        public RFIDResults RFID_WriteSpecificFieldAccessParams(WRITE_FIELD_CODE writeFieldCode, string tagID, ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessParams,
            AntennaInfo antennaInfo)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }


            // Validation mirrors WriteWait, and these exceptions also escape before the try.
            if (tagID == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - tagID is null", Resources.GetString("ERROR_PARAMETER_NULL"));

            }
            if (tagID.Length == 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteAccessPassword - tagID is empty", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if (tagID.Length % 2 != 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteAccessPassword - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (writeSpecificFieldAccessParams == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams is null", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (writeSpecificFieldAccessParams.WriteData == null)
            {
                throw new InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams.WriteData", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (writeSpecificFieldAccessParams.WriteDataLength == 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteAccessPassword - writeSpecificFieldAccessParams.WriteDataLength", Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }
            try
            {
                // Store the parameters for memory bank write op
                rfidGlobalData.CurrentAccessOpInfo.m_writeSpecificFieldAccessParams = new TagAccess.WriteSpecificFieldAccessParams();
                rfidGlobalData.CurrentAccessOpInfo.m_writeSpecificFieldAccessParams = writeSpecificFieldAccessParams;

                bool accessPasswordParam = false;
                uint accessCriteriaId = 1;
                uint selectFilterId = 1;
                ushort accessStopCount = 1;
                int opsCount = 0;
                System.Collections.BitArray readSetting = new System.Collections.BitArray(64);
                accessCriteriaId = ConfigureAccessCriteria(tagID);

                // As in WriteWait, a nonzero password adds a password record and sets bit 0 of
                // readSetting, which moves the write record's bit to 1.
                if (writeSpecificFieldAccessParams.AccessPassword != 0)
                {
                    results = ConfigureAccessPasswordParams(writeSpecificFieldAccessParams.AccessPassword, 1);
                    if (results != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + results.ToString("f"));
                        return results;
                    }
                    readSetting[opsCount++] = true;
                    accessPasswordParam = true;
                }

                // The field write goes through its own record builder. No stop count is passed, so
                // the builder's default of 1 is used.
                results = ConfigureWriteSpecificFieldAccessParams(writeFieldCode, writeSpecificFieldAccessParams, accessPasswordParam, accessCriteriaId);
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureWriteSpecificFieldAccessParams :" + results.ToString("f"));
                    return results;
                }

                readSetting[opsCount++] = true;
                selectFilterId = ConfigureSelectFilters(tagID);

                if (antennaInfo != null)
                {
                    foreach (var antennaID in antennaInfo.AntennaID)
                    {
                        accessStopCount = ConfigureInventoryParams(antennaID);
                        UpdateAntennaConfigForAccessEvents(antennaID, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }

                }
                else
                {
                    for (ushort i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                    {
                        accessStopCount = ConfigureInventoryParams(i);
                        UpdateAntennaConfigForAccessEvents(i, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }
                }

                EnablePacketTypeForAccess();

                TriggerInfo triggerInfo;
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                // Unlike WriteWait, this trigger stops on one tag observation or after a 500
                // timeout, rather than after one attempt.
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
                triggerInfo.StopTrigger.TagObservation.N = 1;
                triggerInfo.StopTrigger.TagObservation.Timeout = 500;

                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                // Set the member variables that access operation is started and the type of the access operation
                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 11;
                // SelectedMemoryBankAccessOperation is set to 0 here, whichever bank the chosen
                // field is in.
                nGEApi.SelectedMemoryBankAccessOperation = 0;

                // Do the operation
                results = Start(triggerInfo);
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    // Access operation failed, so reset the flag
                    nGEApi.IsAccessOperation = false;
                }
                else
                {
                    TagData refTagData = null;
                    results = GetAccessTagData(tagID, ref refTagData);
                    
                    if (results == RFIDResults.RFID_API_SUCCESS)
                    {
                        // A matching successful result leaves results as RFID_API_SUCCESS, and
                        // nothing from refTagData is passed back to the caller.
                        if ((refTagData != null) && (tagID == refTagData.TagID) && (refTagData.m_eOpStatus == ACCESS_OPERATION_STATUS.ACCESS_SUCCESS))
                        {
                        }
                        else
                        {
                            results = GetRFIDErrorFromAcessResult(refTagData.m_eOpStatus);
                        }
                        
                    }
                }
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                results = ErrorHelper(e.Result);
                logger.Error("Faild to start Write Wait. " + e.Result.ToString());
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start Write Wait. " + e.Message);
            }
            
            return results;
        }
        /// <summary>
        /// Builds one write record for the chosen field and sends it with NGE_setParam. The
        /// parameter id is 768 plus index, which gives 769 without a password record and 770 with
        /// one.
        /// </summary>
        private RFIDResults ConfigureWriteSpecificFieldAccessParams(WRITE_FIELD_CODE writeFieldCode, TagAccess.WriteSpecificFieldAccessParams writeAccessParams,
            bool isaccessPasswordParam, uint accessCriteriaId, ushort accessStopCount = 1)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;
            int index = 1;
            if (isaccessPasswordParam)
            {
                index++;
            }
            Zebra.NGE.API.AccessOperations accessOperations = new Zebra.NGE.API.AccessOperations();
            accessOperations.Enabled = 1;
            accessOperations.AccessOpType = 11;
            accessOperations.accessStruct.password = writeAccessParams.AccessPassword;
            // Each word takes two bytes, so a 4-byte password gives a 2-word buffer. The byte
            // count comes from WriteDataLength, not from WriteData.Length.
            ushort[] data = new ushort[writeAccessParams.WriteDataLength / 2];

            int i;
            switch (writeFieldCode)
            {
                case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
                    accessOperations.multiWordWriteStruct.membank = System.Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
                    // In the reserved bank the kill password takes words 0–1 and the access
                    // password words 2–3, hence word pointer 2 here and 0 for the kill password
                    // below.
                    accessOperations.multiWordWriteStruct.wordPointer = 2;
                    // Convert.ToByte throws OverflowException above 255. This switch runs before
                    // the method's own try, so that exception reaches the caller's catch and
                    // becomes RFID_API_PARAM_ERROR.
                    accessOperations.multiWordWriteStruct.wordCount = System.Convert.ToByte(writeAccessParams.WriteDataLength / 2);
                    i = 0;
                    // Each pass packs the bytes at index1 and index1+1 into one word, with the
                    // byte order chosen by BitConverter.IsLittleEndian; 4 bytes fill data[0] and
                    // data[1].
                    for (int index1 = 0; index1 < writeAccessParams.WriteDataLength; index1 = index1 + 2)
                    {
                        data[i++] = GetUshortFromTwoByteArray(writeAccessParams.WriteData, index1, BitConverter.IsLittleEndian);

                    }
                    break;

                case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
                    accessOperations.multiWordWriteStruct.membank = System.Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
                    accessOperations.multiWordWriteStruct.wordPointer = 0;
                    accessOperations.multiWordWriteStruct.wordCount = System.Convert.ToByte(writeAccessParams.WriteDataLength / 2);
                    i = 0;
                    for (int index1 = 0; index1 < writeAccessParams.WriteDataLength; index1 = index1 + 2)
                    {
                        data[i++] = GetUshortFromTwoByteArray(writeAccessParams.WriteData, index1, BitConverter.IsLittleEndian);

                    }
                    break;

                case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
                    accessOperations.multiWordWriteStruct.membank = System.Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
                    // Writing starts at word 1, so the leading word of the image built below,
                    // which carries the length bits, lands just ahead of the ID words.
                    accessOperations.multiWordWriteStruct.wordPointer = 1;

                    // Layout of the new EPC-bank image: two leading bytes followed by the caller's
                    // ID bytes. The first byte holds the new ID's word count shifted left by 3 and
                    // the second byte is zero. For a 12-byte ID that is 6 words, so the first byte
                    // is 6 << 3 = 0x30 and 14 bytes are written from word 1.
                    Byte[] data1 = new Byte[2 + writeAccessParams.WriteDataLength];
                    data1[1] = 0;
                    data1[0] = (byte)(writeAccessParams.WriteDataLength / 2);
                    // The count is cut to a byte both before and after the shift. For example, 31
                    // words gives 248, while 32 words gives 256, which keeps only 0.
                    data1[0] = (byte)(data1[0] << 3);
                    Array.Copy(writeAccessParams.WriteData, 0, data1, 2, writeAccessParams.WriteDataLength);
                    // This count includes the extra leading word: the 14-byte image for a 12-byte
                    // ID gives 7.
                    accessOperations.multiWordWriteStruct.wordCount = System.Convert.ToByte(data1.Length / 2);
                    i = 0;
                    // This replaces the buffer sized before the switch, because the image is two
                    // bytes (one word) longer than WriteDataLength. The caller's params object is
                    // left as it was, so a retry with it writes the same ID.
                    data = new ushort[data1.Length / 2];
                    for (int index1 = 0; index1 < data1.Length; index1 = index1 + 2)
                    {
                        data[i++] = GetUshortFromTwoByteArray(data1, index1, BitConverter.IsLittleEndian);

                    }
                    break;
            }

            try
            {
                // The words are handed over as a List. The criteria id must fit in a byte; if it
                // does not, Convert.ToByte throws and the general catch below returns
                // RFID_API_PARAM_ERROR.
                accessOperations.multiWordWriteStruct.data = data.ToList<ushort>();
                accessOperations.AccessCriteriaIdx = System.Convert.ToByte(accessCriteriaId);
                accessOperations.AccessStopCount = accessStopCount;
                UInt16 ID = (ushort)(768 + index);
                // A failure from NGE_setParam arrives as OperationFailureException. It is mapped
                // with ErrorHelper and returned as a code, not rethrown.
                nGEApi.Commands.NGE_setParam(ID, accessOperations);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                results = ErrorHelper(e.Result);
                logger.Error("COnfigureWriteSpecificFieldAccessParams failed:" + e.Result.ToString("f"));
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("COnfigureWriteSpecificFieldAccessParams failed:"+e.Message);
            }

            return results;
        }

        /// <summary>
        /// Starts a write on whatever tags match accessFilter. It neither waits for nor returns a
        /// tag result: tagData is not touched and the call returns once Start reports. No select
        /// filter is configured, so each antenna gets select filter id 0.
        /// </summary>
        public RFIDResults Write(TagAccess.WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
        {
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            if (nGEApi.IsInventoryOperation)
            {
                logger.Error("Faild to start Access Operation. Inventory is in progress.");
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
            }

            // There is no tag ID here, so validation covers only the params object, its data and
            // its length.
            if (writeAccessParams == null)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams is null", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (writeAccessParams.WriteData == null)
            {
                throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (writeAccessParams.WriteDataLength == 0)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                throw new InvalidUsageException("WriteWait - writeAccessParams.Length", Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }
            try
            {
                // Store the parameters for memory bank write op
                rfidGlobalData.CurrentAccessOpInfo.m_WriteAccessParams = new TagAccess.WriteAccessParams();
                rfidGlobalData.CurrentAccessOpInfo.m_WriteAccessParams = writeAccessParams;

                bool accessPasswordParam = false;
                uint accessCriteriaId = 1;
                uint selectFilterId = 0;

                ushort accessStopCount = 1;
                int opsCount = 0;
                System.Collections.BitArray readSetting = new System.Collections.BitArray(64);
                // The criteria come from accessFilter instead of a tag ID, and their id is passed
                // on to the write record.
                accessCriteriaId = ConfigureAccessCriteria(accessFilter);


                if (writeAccessParams.AccessPassword != 0)
                {
                    results = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
                    if (results != RFIDResults.RFID_API_SUCCESS)
                    {
                        logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + results.ToString("f"));
                        return results;
                    }
                    readSetting[opsCount++] = true;
                    accessPasswordParam = true;
                }

                // The last argument is 0 here, where WriteWait passes 1.
                results = ConfigureWriteAccessParams(writeAccessParams, accessPasswordParam, accessCriteriaId, 0);
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + results.ToString("f"));
                    return results;
                }
                readSetting[opsCount++] = true;

                if (antennaInfo != null)
                {
                    foreach (var antennaID in antennaInfo.AntennaID)
                    {
                        accessStopCount = ConfigureInventoryParams(antennaID);
                        UpdateAntennaConfigForAccessEvents(antennaID, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }

                }
                else
                {
                    for (ushort i = 1; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported; i++)
                    {
                        accessStopCount = ConfigureInventoryParams(i);
                        UpdateAntennaConfigForAccessEvents(i, accessStopCount, selectFilterId, BitMaskArrayToULong(readSetting));
                    }
                }

                EnablePacketTypeForAccess();

                // Only the attempt count is set on this trigger, and no timeout is assigned in
                // this method. As in WriteWait, the caller's triggerInfo is replaced.
                triggerInfo = new TriggerInfo();
                triggerInfo.StopTrigger = new StopTrigger();
                triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
                triggerInfo.StopTrigger.NumAttempts.N = 1;

                if (triggerInfo != null && triggerInfo.StopTrigger != null)
                {
                    UpdateRadioStopTrigger(triggerInfo.StopTrigger);
                }

                // Set the member variables that access operation is started and the type of the access operation
                nGEApi.IsAccessOperation = true;
                nGEApi.AccessOperationType = 11;
                nGEApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;

                // Do the operation
                results = Start(triggerInfo);
                // On success the access flag stays set and RFID_API_SUCCESS is returned without
                // reading back any tag result.
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    // Access operation failed, so reset the flag
                    nGEApi.IsAccessOperation = false;
                }
                
            }
            catch (Zebra.NGE.API.InvalidUsageException ex)
            {
                // Zebra.NGE.API.InvalidUsageException from the reader layer is mapped through
                // ErrorHelper like an operation failure. The validation exceptions above are
                // thrown before this try, so they are not caught here.
                results = ErrorHelper(ex.Result);
                logger.Error("Faild to start Write Operation.:" + ex.Result.ToString());
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                results = ErrorHelper(e.Result);
                logger.Error("Faild to start Write Operation.:" + e.Result.ToString());
            }
            catch (Exception e)
            {
                results = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start Write Operation.:" + e.Message);
            }
            return results;
        }
        #endregion Write Methods

        #region Access Operation Helpers

        /// <summary>
        /// Builds a password access-operation record with type 5, criteria index 1 and stop count
        /// 1. It returns the record without sending it to the reader.
        /// </summary>
        private Zebra.NGE.API.AccessOperations AddAccessPassword(UInt32 AccessPassword)
        {
            return new Zebra.NGE.API.AccessOperations()
            {
                Enabled = 1,
                AccessOpType = 5,
                accessStruct = { password = AccessPassword },
                AccessCriteriaIdx = 1,
                AccessStopCount = 1
            };
        }
        #endregion
    }
}
