/*
 * Builds configuration records for tag reads, inventory, access criteria, post filters and select
 * filters, and sends each to the reader through nGEApi, either as a numbered parameter via
 * Commands.NGE_setParam or through Params.InventoryOperation.Set. ConfigurePostFilter combines
 * several of these steps: it writes an access criteria record, then calls
 * ConfigureReadAccessParams against criteria index 1 so that a one-word EPC read is configured,
 * and returns a status bitmask to its caller. Both ConfigureAccessCriteria overloads and
 * ConfigurePostFilter write the same parameter id, 128 * 7 + 1 = 897. The shared state touched
 * here is nGEApi.ExpectedAccessPackets, IsRSSIFilterApplied and rfidGlobalData.reportFilterRssi.
 * Most methods pass reader-library failures to ErrorHelper and return a default value instead of
 * throwing.
 */
using System;
using System.Collections;
using Zebra.NGE.API;
using System.Linq;
using System.Collections.Generic;

namespace rfid.api.NGEAPIAdapter
{
    internal partial class NGEAdapter
    {

        /// <summary>
        /// Always reports RFID_API_SUCCESS; an exception thrown by nGEApi.PurgeQueue is not caught
        /// here and reaches the caller.
        /// </summary>
        public RFIDResults PurgeQueue()
        {
            nGEApi.PurgeQueue();
            return RFIDResults.RFID_API_SUCCESS;
        }

        #region configure Helpers

        /// <summary>
        /// Function to configure access context paramerters
        /// </summary>
        /// <param name="readAccessParams"></param>
        /// <param name="isaccessPasswordParam"></param>
        /// <param name="accessCriteriaId"></param>
        /// <param name="accessStopCount"></param>
        private RFIDResults ConfigureReadAccessParams(TagAccess.ReadAccessParams readAccessParams, bool isaccessPasswordParam, uint accessCriteriaId, ushort accessStopCount = 1)
        {
            // Stays RFID_API_SUCCESS unless the parameter write fails; Convert overflows in the
            // steps before the try are not caught and propagate to the caller.
            RFIDResults functionReturn = RFIDResults.RFID_API_SUCCESS;
            // ExpectedAccessPackets is reset on every call. It then counts one packet for the
            // password parameter when requested and one for the read once it is written, giving 1
            // or 2 on success.
            nGEApi.ExpectedAccessPackets = 0;
            // OFFSET is added to the parameter id below: 256 * 3 + 1 = 769 without the password
            // flag, and 256 * 3 + 2 = 770 with it.
            int OFFSET = 1;
            if (isaccessPasswordParam)
            {
                OFFSET = 2;
                nGEApi.ExpectedAccessPackets += 1;
            }

            AccessOperations accOp = new AccessOperations();
            accOp.Enabled = 1;
            accOp.AccessOpType = 1;
            accOp.ReadStruct.membank = Convert.ToByte(readAccessParams.MemoryBank);
            // Byte offsets become word offsets by integer division, so an odd offset rounds down:
            // a ByteOffset of 5 gives word pointer 2.
            accOp.ReadStruct.wordPointer = Convert.ToUInt16(readAccessParams.ByteOffset / 2);
            // A ByteCount of zero is replaced by a fixed size for its bank, and that size is
            // written back into readAccessParams. A bank not listed in the switch keeps zero,
            // which gives a word count of zero.
            if (readAccessParams.ByteCount == 0)
            {
                switch (readAccessParams.MemoryBank)
                {
                    case MEMORY_BANK.MEMORY_BANK_RESERVED:
                        readAccessParams.ByteCount = 8;
                        break;
                    case MEMORY_BANK.MEMORY_BANK_EPC:
                        readAccessParams.ByteCount = 16;
                        break;
                    case MEMORY_BANK.MEMORY_BANK_TID:
                        readAccessParams.ByteCount = 12;
                        break;
                    case MEMORY_BANK.MEMORY_BANK_USER:
                        readAccessParams.ByteCount = 64;
                        break;
                }
            }

            // Both wordCount and wordCountExpected are half the byte count; for example, the EPC
            // default of 16 bytes gives 8 words. A ByteCount of 512 or more overflows
            // Convert.ToByte at this point.
            accOp.ReadStruct.wordCount = Convert.ToByte(readAccessParams.ByteCount / 2);
            accOp.ReadStruct.wordCountExpected = Convert.ToByte(readAccessParams.ByteCount / 2);
            // accessCriteriaId must fit in a byte or Convert.ToByte throws. ConfigurePostFilter
            // passes 1, which ties this read to the criteria record it has just written.
            accOp.AccessCriteriaIdx = Convert.ToByte(accessCriteriaId);
            // The default stop count is 1; ConfigurePostFilter passes 0 instead.
            accOp.AccessStopCount = accessStopCount;
            accOp.accessStruct.password = readAccessParams.AccessPassword;
            ushort param56 = (ushort)(256 * 3 + OFFSET);
            try
            {
                nGEApi.Commands.NGE_setParam(param56, accOp);
                // The read packet is counted only after the write succeeds, so a failed write
                // leaves only the password packet in the count, if there is one.
                nGEApi.ExpectedAccessPackets += 1;
            }
            catch (OperationFailureException ex)
            {
                // Reader failures are mapped to an RFIDResults code through ErrorHelper and
                // logged. The method returns that code rather than throwing.
                functionReturn = ErrorHelper(ex.Result);

                logger.Error("ConfigureReadAccessParams failed: " + functionReturn.ToString("f"));

            }
            catch (Exception ex)
            {
                // Any other exception from the write is reported as RFID_API_PARAM_ERROR, and its
                // message is logged.
                functionReturn = RFIDResults.RFID_API_PARAM_ERROR;

                logger.Error("ConfigureReadAccessParams failed: " + ex.Message);
            }
            return functionReturn;
        }

        /// <summary>
        /// function to configure inventory start params
        /// </summary>
        /// <param name="antenna"></param>
        private ushort ConfigureInventoryParams(ushort antenna)
        {
            // The return value is always the antenna argument unchanged, whether or not the write
            // succeeds.
            ushort antccount = 0;
            try
            {
                antccount = antenna;

                // The settings here are fixed: sel 1, session 0, target 0, initQ 6.
                // ConfigureAccessEventInventoryParams differs only in using target 2.
                InventoryOperation inventoryParams = new InventoryOperation();
                inventoryParams.enable = 1;
                inventoryParams.protocol = 1;
                inventoryParams.configInfo.sel = 1;
                inventoryParams.configInfo.session = 0;
                inventoryParams.configInfo.target = 0;
                inventoryParams.configInfo.initQ = 6;


                // Only OperationFailureException is caught; any other exception from Set reaches
                // the caller.
                nGEApi.Params.InventoryOperation.Set(antccount, inventoryParams);

            }
            catch (OperationFailureException ex)
            {
                // The code returned by ErrorHelper is not kept, and the same antenna value is
                // returned as on success.
                ErrorHelper(ex.Result);
                return antccount;
            }

            return antccount;
        }

        /// <summary>
        /// function to configure inventory start params
        /// </summary>
        /// <param name="antenna"></param>
        private ushort ConfigureInventoryParams(ushort antenna, InventoryOperation inventoryParams)
        {
            // This overload writes caller-built settings unchanged. Unlike the fixed-settings
            // overload, it swallows every exception, and it returns the antenna in all cases.
            ushort antccount = 0;

            try
            {
                antccount = antenna;
                nGEApi.Params.InventoryOperation.Set(antccount, inventoryParams);
            }
            catch (OperationFailureException ex)
            {
                ErrorHelper(ex.Result);
                return antccount;
            }
            catch (Exception)
            {
                return antccount;
            }

            return antccount;
        }


        /// <summary>
        /// function to configure inventory start params
        /// </summary>
        /// <param name="antenna"></param>
        private ushort ConfigureAccessEventInventoryParams(ushort antenna)
        {
            ushort antccount = 0;
            try
            {
                antccount = antenna;

                // Uses the same fields as ConfigureInventoryParams(ushort), except target, which
                // is 2 here instead of 0.
                InventoryOperation inventoryParams = new InventoryOperation();
                inventoryParams.enable = 1;
                inventoryParams.protocol = 1;
                inventoryParams.configInfo.sel = 1;
                inventoryParams.configInfo.session = 0;
                inventoryParams.configInfo.target = 2;
                inventoryParams.configInfo.initQ = 6;


                // Only OperationFailureException is caught; other exceptions propagate to the
                // caller.
                nGEApi.Params.InventoryOperation.Set(antccount, inventoryParams);

            }
            catch (OperationFailureException ex)
            {
                ErrorHelper(ex.Result);
                return antccount;
            }

            return antccount;
        }

        /// <summary>
        /// This function configures Access Criteria
        /// </summary>
        /// <param name="tagID"></param>
        private uint ConfigureAccessCriteria(string tagID)
        {
            // Returns 1 on every path. That includes when tagID is null or empty and nothing is
            // written, and when the write throws one of the two caught exception types.
            uint accesscriteriaId = 1;
            try
            {
                if (!string.IsNullOrEmpty(tagID))
                {
                    byte[] tagIDInBytes = null;
                    uint con = 0;
                    if (tagID != string.Empty)
                    {
                        // tagID is read as hex, four characters per two-byte word: "30001234"
                        // gives bytes 30 00 12 34 and con = 4. Characters after the last full
                        // group of four are not parsed, and any byte slot they would fill stays
                        // zero. A non-hex character throws FormatException, which is not caught
                        // here.
                        tagIDInBytes = new byte[tagID.Length / 2];
                        for (int i = 0; i < tagID.Length / 4; i++)
                        {
                            tagIDInBytes[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
                            tagIDInBytes[2 * i + 1] = Convert.ToByte(tagID.Substring(i * 4 + 2, 2), 16);
                        }
                        con = (uint)tagIDInBytes.Length;
                    }

                    AccessCriteria accessCriteria = new AccessCriteria();
                    accessCriteria.Filter1 = new CriteriaFilter();
                    accessCriteria.Enabled = Convert.ToByte(1);
                    // Filter1 compares con / 2 words of the EPC bank starting at word pointer 2,
                    // and Match_NonMatch 1 selects matching tags.
                    accessCriteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
                    accessCriteria.Filter1.WordCount = Convert.ToByte(con / 2);
                    accessCriteria.Filter1.WordPointer = 2;
                    accessCriteria.Filter1.Match_NonMatch = 1;
                    // The mask buffer is filled with 0xFF. Only its first con bytes become mask
                    // words, one mask word per pattern word.
                    byte[] tagMask = new byte[con + 2];
                    for (int i = 0; i < tagMask.Length; i++)
                    {
                        tagMask[i] = 255;
                    }
                    List<ushort> maskList = new List<ushort>();
                    for (int j = 0; j < con; j += 2)
                    {
                        maskList.Add(GetUshortFromTwoByteArray(tagMask, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.Mask = maskList;

                    byte[] actualMask = new byte[con];
                    Buffer.BlockCopy(tagIDInBytes, 0, actualMask, 0, (int)con);
                    // Pattern words are built from the parsed tag bytes two at a time, passing the
                    // host byte-order flag through to GetUshortFromTwoByteArray.
                    List<ushort> bitPatternList = new List<ushort>();
                    for (int j = 0; j < con; j += 2)
                    {
                        bitPatternList.Add(GetUshortFromTwoByteArray(actualMask, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.BitPattern = bitPatternList;
                    // Filter2 is a placeholder with zero length, pointer 0, and a single zero word
                    // for both mask and pattern.
                    accessCriteria.Filter2 = new CriteriaFilter();
                    accessCriteria.Filter2.Membank = 0;
                    accessCriteria.Filter2.Mask = new List<ushort>() { 0 };
                    accessCriteria.Filter2.BitPattern = new List<ushort>() { 0 };
                    accessCriteria.Filter2.WordCount = 0;
                    accessCriteria.Filter2.WordPointer = 0;
                    accessCriteria.Filter2.Match_NonMatch = 0;
                    // 128 * 7 + 1 = 897, the same parameter id that the AccessFilter overload and
                    // ConfigurePostFilter write.
                    ushort paramAccessCriteria = (128 * 7 + 1);
                    nGEApi.Commands.NGE_setParam(paramAccessCriteria, accessCriteria);
                }
            }
            catch (InvalidUsageException ex)
            {

                ErrorHelper(ex.Result);
                return accesscriteriaId;
            }
            catch (OperationFailureException oe)
            {
                ErrorHelper(oe.Result);
                return accesscriteriaId;
            }
            return accesscriteriaId;
        }


        /// <summary>
        /// This function sets access criteria
        /// </summary>
        /// <param name="accessFilter"></param>
        private uint ConfigureAccessCriteria(AccessFilter accessFilter)
        {
            // Returns 0 when accessFilter is null and the criteria are cleared, and 1 when a
            // filter is given. The same value comes back when one of the caught exceptions is
            // thrown.
            uint accesscriteriaId = 0;
            try
            {


                AccessCriteria accessCriteria = new AccessCriteria();
                accessCriteria.Enabled = Convert.ToByte(1);
                // Two zero bytes, which become a single zero word, stand in for any mask or
                // pattern the filter leaves out.
                byte[] tagIDInBytes = new byte[2] { 0, 0 };
                if (accessFilter != null)
                {
                    accesscriteriaId = 1;
                    // When TagPatternA is null, Filter1 is not assigned on this path and keeps
                    // whatever the new AccessCriteria holds.
                    if (accessFilter.TagPatternA != null)
                    {
                        accessCriteria.Filter1 = new CriteriaFilter();
                        accessCriteria.Filter1.Membank = Convert.ToByte(accessFilter.TagPatternA.MemoryBank);

                        // A pattern of two or more bytes covers Length / 2 words starting at
                        // BitOffset / 16; for example, a 12-byte pattern at bit offset 32 gives 6
                        // words from word 2. Otherwise the filter falls back to one word at word 2
                        // and ignores BitOffset. A pattern of 512 or more bytes overflows
                        // Convert.ToByte, and that exception is not caught.
                        if (accessFilter.TagPatternA.TagPattern != null && accessFilter.TagPatternA.TagPattern.Length > 1)
                        {
                            accessCriteria.Filter1.WordCount = Convert.ToByte(accessFilter.TagPatternA.TagPattern.Length / 2);
                            accessCriteria.Filter1.WordPointer = (ushort)((accessFilter.TagPatternA.BitOffset / 8) / 2);
                        }
                        else
                        {
                            accessCriteria.Filter1.WordCount = 1;
                            accessCriteria.Filter1.WordPointer = 2;
                        }

                        // Filter1 is a match (1) for A, None and A_AND_NOTB. Any other pattern,
                        // such as NOTA_AND_B, makes it a non-match (0).
                        if (accessFilter.MatchPattern == MATCH_PATTERN.A || accessFilter.MatchPattern == MATCH_PATTERN.None
                            || accessFilter.MatchPattern == MATCH_PATTERN.A_AND_NOTB)
                        {
                            accessCriteria.Filter1.Match_NonMatch = 1;
                        }
                        else
                        {
                            accessCriteria.Filter1.Match_NonMatch = 0;
                        }
                        List<ushort> tagMaskList = new List<ushort>();
                        List<ushort> tagBitPatternList = new List<ushort>();
                        // Mask and pattern are converted independently, two bytes per word, and
                        // neither list is checked against WordCount here.
                        if (accessFilter.TagPatternA.TagMask != null && accessFilter.TagPatternA.TagMask.Length > 0)
                        {

                            for (int j = 0; j < accessFilter.TagPatternA.TagMask.Length; j += 2)
                            {
                                tagMaskList.Add(GetUshortFromTwoByteArray(accessFilter.TagPatternA.TagMask, j, BitConverter.IsLittleEndian));
                            }
                        }
                        else
                        {
                            for (int j = 0; j < tagIDInBytes.Length; j += 2)
                            {
                                tagMaskList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                            }
                        }
                        accessCriteria.Filter1.Mask = tagMaskList;

                        if (accessFilter.TagPatternA.TagPattern != null && accessFilter.TagPatternA.TagPattern.Length > 0)
                        {

                            for (int j = 0; j < accessFilter.TagPatternA.TagPattern.Length; j += 2)
                            {
                                tagBitPatternList.Add(GetUshortFromTwoByteArray(accessFilter.TagPatternA.TagPattern, j, BitConverter.IsLittleEndian));
                            }

                        }
                        else
                        {
                            for (int j = 0; j < tagIDInBytes.Length; j += 2)
                            {
                                tagBitPatternList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                            }
                        }
                        accessCriteria.Filter1.BitPattern = tagBitPatternList;
                    }

                    // Filter2 is built only when TagPatternB is present. With MatchPattern A it
                    // gets the zeroed reserved-bank placeholder instead, so B's own settings are
                    // not sent.
                    if (accessFilter.TagPatternB != null)
                    {
                        if (accessFilter.MatchPattern != MATCH_PATTERN.A)
                        {
                            accessCriteria.Filter2 = new CriteriaFilter();
                            accessCriteria.Filter2.Membank = Convert.ToByte(accessFilter.TagPatternB.MemoryBank);
                            // Unlike Filter1, a one-byte pattern still takes this branch and gives
                            // WordCount 1 / 2 = 0. The word pointer always comes from BitOffset.
                            if (accessFilter.TagPatternB.TagPattern != null && accessFilter.TagPatternB.TagPattern.Length > 0)
                            {
                                accessCriteria.Filter2.WordCount = Convert.ToByte(accessFilter.TagPatternB.TagPattern.Length / 2);
                            }
                            else
                            {
                                accessCriteria.Filter2.WordCount = 1;
                            }
                            accessCriteria.Filter2.WordPointer = (ushort)((accessFilter.TagPatternB.BitOffset / 8) / 2);

                            // Filter2 is a match (1) only for None and NOTA_AND_B. A_AND_NOTB and
                            // any other value make it a non-match (0).
                            if (accessFilter.MatchPattern == MATCH_PATTERN.None
                                || accessFilter.MatchPattern == MATCH_PATTERN.NOTA_AND_B)
                            {
                                accessCriteria.Filter2.Match_NonMatch = 1;
                            }
                            else
                            {
                                accessCriteria.Filter2.Match_NonMatch = 0;
                            }
                            List<ushort> tagMaskList = new List<ushort>();
                            List<ushort> tagBitPatternList = new List<ushort>();
                            if (accessFilter.TagPatternB.TagMask != null && accessFilter.TagPatternB.TagMask.Length > 0)
                            {

                                for (int j = 0; j < accessFilter.TagPatternB.TagMask.Length; j += 2)
                                {
                                    tagMaskList.Add(GetUshortFromTwoByteArray(accessFilter.TagPatternB.TagMask, j, BitConverter.IsLittleEndian));
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tagIDInBytes.Length; j += 2)
                                {
                                    tagMaskList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                                }
                            }
                            accessCriteria.Filter2.Mask = tagMaskList;

                            if (accessFilter.TagPatternB.TagPattern != null && accessFilter.TagPatternB.TagPattern.Length > 0)
                            {

                                for (int j = 0; j < accessFilter.TagPatternB.TagPattern.Length; j += 2)
                                {
                                    tagBitPatternList.Add(GetUshortFromTwoByteArray(accessFilter.TagPatternB.TagPattern, j, BitConverter.IsLittleEndian));
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tagIDInBytes.Length; j += 2)
                                {
                                    tagBitPatternList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                                }
                            }
                            accessCriteria.Filter2.BitPattern = tagBitPatternList;
                        }
                        else
                        {
                            accessCriteria.Filter2 = new CriteriaFilter();
                            accessCriteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
                            accessCriteria.Filter2.Mask = new List<ushort>() { 0 };
                            accessCriteria.Filter2.BitPattern = new List<ushort>() { 0 };
                            accessCriteria.Filter2.WordCount = 0;
                            accessCriteria.Filter2.WordPointer = 0;
                            accessCriteria.Filter2.Match_NonMatch = 0;
                        }
                    }
                    // set the access criteria param
                    ushort paramAccessCriteria = (128 * 7 + 1);
                    // The criteria are written once, with both filters. Only InvalidUsageException
                    // and OperationFailureException are caught below.
                    nGEApi.Commands.NGE_setParam(paramAccessCriteria, accessCriteria);
                }
                else
                {
                    // Clearing Access criteria
                    accessCriteria.Filter1 = new CriteriaFilter();
                    // Clearing still writes an enabled record (Enabled was set to 1 above). Its
                    // Filter1 is one EPC word at pointer 0 with a zero mask and pattern, and its
                    // Filter2 is a zeroed filter on the reserved bank.
                    accessCriteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
                    accessCriteria.Filter1.WordCount = 1;
                    accessCriteria.Filter1.WordPointer = 0;
                    accessCriteria.Filter1.Match_NonMatch = 1;
                    byte[] empty = new byte[2] { 00, 00 };
                    List<ushort> tagMaskList = new List<ushort>();
                    for (int j = 0; j < empty.Length; j += 2)
                    {
                        tagMaskList.Add(GetUshortFromTwoByteArray(empty, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.Mask = tagMaskList;

                    byte[] aMask = new byte[2] { 000, 000 };
                    List<ushort> tagbitpatternList = new List<ushort>();
                    for (int j = 0; j < aMask.Length; j += 2)
                    {
                        tagbitpatternList.Add(GetUshortFromTwoByteArray(aMask, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.BitPattern = tagbitpatternList;
                    accessCriteria.Filter2 = new CriteriaFilter();
                    accessCriteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
                    accessCriteria.Filter2.Mask = new List<ushort>() { 0 };
                    accessCriteria.Filter2.BitPattern = new List<ushort>() { 0 };
                    accessCriteria.Filter2.WordCount = 0;
                    accessCriteria.Filter2.WordPointer = 0;
                    accessCriteria.Filter2.Match_NonMatch = 0;
                    ushort paramAccessCriteria = (128 * 7 + 1);
                    nGEApi.Commands.NGE_setParam(paramAccessCriteria, accessCriteria);
                }

            }
            catch (InvalidUsageException ex)
            {

                ErrorHelper(ex.Result);
                return accesscriteriaId;
            }
            catch (OperationFailureException oe)
            {
                ErrorHelper(oe.Result);
                return accesscriteriaId;
            }

            return accesscriteriaId;
        }
        /// <summary>
        /// This Function sets Post Filters
        /// </summary>
        /// <param name="postFilter"></param>
        private ulong ConfigurePostFilter(PostFilter postFilter)
        {
            // accesscriteriaId becomes 1 whenever postFilter is non-null and is passed to
            // ConfigureReadAccessParams. The method itself returns rfidStatusFlag, which stays 0
            // unless a tag pattern was given and the criteria write did not throw.
            uint accesscriteriaId = 0;
            ulong rfidStatusFlag = 0;
            try
            {


                Zebra.NGE.API.AccessCriteria accessCriteria = new Zebra.NGE.API.AccessCriteria();

                accessCriteria.Enabled = Convert.ToByte(1);
                byte[] tagIDInBytes = new byte[2] { 0, 0 };
                if (postFilter != null)
                {
                    accesscriteriaId = 1;
                    if (postFilter.TagPatternA != null)
                    {
                        accesscriteriaId = 1;
                        accessCriteria.Filter1 = new CriteriaFilter();
                        accessCriteria.Filter1.Membank = Convert.ToByte(postFilter.TagPatternA.MemoryBank);
                        // Here a pattern of any non-zero length gives Length / 2 words, so a
                        // one-byte pattern gives 0 words. WordPointer always comes from BitOffset
                        // (bit 32 gives word 2), with no fallback to word 2 as in
                        // ConfigureAccessCriteria.
                        if (postFilter.TagPatternA.TagPattern != null && postFilter.TagPatternA.TagPattern.Length > 0)
                        {
                            accessCriteria.Filter1.WordCount = Convert.ToByte(postFilter.TagPatternA.TagPattern.Length / 2);
                        }
                        else
                        {
                            accessCriteria.Filter1.WordCount = 1;
                        }
                        accessCriteria.Filter1.WordPointer = (ushort)((postFilter.TagPatternA.BitOffset / 8) / 2);
                        // These are the same match rules as in ConfigureAccessCriteria: 1 for A,
                        // None and A_AND_NOTB, otherwise 0.
                        if (postFilter.MatchPattern == MATCH_PATTERN.A || postFilter.MatchPattern == MATCH_PATTERN.None
                            || postFilter.MatchPattern == MATCH_PATTERN.A_AND_NOTB)
                        {
                            accessCriteria.Filter1.Match_NonMatch = 1;
                        }
                        else
                        {
                            accessCriteria.Filter1.Match_NonMatch = 0;
                        }
                        List<ushort> tagMaskList = new List<ushort>();
                        List<ushort> tagBitPatternList = new List<ushort>();
                        if (postFilter.TagPatternA.TagMask != null && postFilter.TagPatternA.TagMask.Length > 0)
                        {

                            for (int j = 0; j < postFilter.TagPatternA.TagMask.Length; j += 2)
                            {
                                tagMaskList.Add(GetUshortFromTwoByteArray(postFilter.TagPatternA.TagMask, j, BitConverter.IsLittleEndian));
                            }
                        }
                        else
                        {
                            for (int j = 0; j < tagIDInBytes.Length; j += 2)
                            {
                                tagMaskList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                            }
                        }
                        accessCriteria.Filter1.Mask = tagMaskList;

                        if (postFilter.TagPatternA.TagPattern != null && postFilter.TagPatternA.TagPattern.Length > 0)
                        {

                            for (int j = 0; j < postFilter.TagPatternA.TagPattern.Length; j += 2)
                            {
                                tagBitPatternList.Add(GetUshortFromTwoByteArray(postFilter.TagPatternA.TagPattern, j, BitConverter.IsLittleEndian));
                            }

                        }
                        else
                        {
                            for (int j = 0; j < tagIDInBytes.Length; j += 2)
                            {
                                tagBitPatternList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                            }
                        }
                        accessCriteria.Filter1.BitPattern = tagBitPatternList;
                    }
                    if (postFilter.TagPatternB != null)
                    {
                        accesscriteriaId = 1;
                        // Filter2 is created for any TagPatternB, but with MatchPattern A none of
                        // its fields are set here. ConfigureAccessCriteria writes a zeroed
                        // placeholder in that case instead.
                        accessCriteria.Filter2 = new CriteriaFilter();
                        if (postFilter.MatchPattern != MATCH_PATTERN.A)
                        {

                            accessCriteria.Filter2.Membank = Convert.ToByte(postFilter.TagPatternB.MemoryBank);
                            if (postFilter.TagPatternB.TagPattern != null && postFilter.TagPatternB.TagPattern.Length > 0)
                            {
                                accessCriteria.Filter2.WordCount = Convert.ToByte(postFilter.TagPatternB.TagPattern.Length / 2);
                            }
                            else
                            {
                                accessCriteria.Filter2.WordCount = 1;
                            }
                            accessCriteria.Filter2.WordPointer = (ushort)((postFilter.TagPatternB.BitOffset / 8) / 2);

                            if (postFilter.MatchPattern == MATCH_PATTERN.None
                                || postFilter.MatchPattern == MATCH_PATTERN.NOTA_AND_B)
                            {
                                accessCriteria.Filter2.Match_NonMatch = 1;
                            }
                            else
                            {
                                accessCriteria.Filter2.Match_NonMatch = 0;
                            }
                            List<ushort> tagMaskList = new List<ushort>();
                            List<ushort> tagBitPatternList = new List<ushort>();
                            if (postFilter.TagPatternB.TagMask != null && postFilter.TagPatternB.TagMask.Length > 0)
                            {

                                for (int j = 0; j < postFilter.TagPatternB.TagMask.Length; j += 2)
                                {
                                    tagMaskList.Add(GetUshortFromTwoByteArray(postFilter.TagPatternB.TagMask, j, BitConverter.IsLittleEndian));
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tagIDInBytes.Length; j += 2)
                                {
                                    tagMaskList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                                }
                            }
                            accessCriteria.Filter2.Mask = tagMaskList;

                            if (postFilter.TagPatternB.TagPattern != null && postFilter.TagPatternB.TagPattern.Length > 0)
                            {

                                for (int j = 0; j < postFilter.TagPatternB.TagPattern.Length; j += 2)
                                {
                                    tagBitPatternList.Add(GetUshortFromTwoByteArray(postFilter.TagPatternB.TagPattern, j, BitConverter.IsLittleEndian));
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tagIDInBytes.Length; j += 2)
                                {
                                    tagBitPatternList.Add(GetUshortFromTwoByteArray(tagIDInBytes, j, BitConverter.IsLittleEndian));
                                }
                            }
                            accessCriteria.Filter2.BitPattern = tagBitPatternList;
                        }
                    }
                    // set the access criteria param
                    ushort paramAccessCriteria = (ushort)((128 * 7) + 1);


                    // Set the Gen2AccessCriteria parameters
                    if (postFilter.TagPatternA != null || postFilter.TagPatternB != null)
                    {
                        // Criteria are written only when at least one tag pattern is present. A
                        // post filter with only an RSSI range writes nothing to the reader here
                        // and returns 0.
                        nGEApi.Commands.NGE_setParam(paramAccessCriteria, accessCriteria);
                        // now enable Bit 0 in the RFID status for TagReportData
                        TagAccess.ReadAccessParams ReadAccessParams = new TagAccess.ReadAccessParams();

                        // The read is one EPC word at word 1 (ByteOffset 2 / 2 = 1, ByteCount 2 /
                        // 2 = 1 word) with no password. ConfigureReadAccessParams therefore uses
                        // parameter id 769 and sets ExpectedAccessPackets to 1 on success.
                        ReadAccessParams.AccessPassword = 0;
                        ReadAccessParams.ByteOffset = 2;
                        ReadAccessParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                        ReadAccessParams.ByteCount = 2;

                        BitArray rfidBitArray = new BitArray(64);

                        // The RFIDResults from this call is discarded, so the status flag below is
                        // set even if the read parameter write failed. A stop count of 0 is passed
                        // in place of the default 1.
                        ConfigureReadAccessParams(ReadAccessParams, false, accesscriteriaId, 0);

                        // Only bit 0 of the 64-bit array is set before BitMaskArrayToULong
                        // converts it into the returned flag.
                        rfidBitArray[0] = true;
                        rfidStatusFlag = BitMaskArrayToULong(rfidBitArray);
                    }
                    // set RSSI peak range filter

                    if (postFilter.UseRSSIRangeFilter && postFilter.RssiRangeFilter != null)
                    {
                        // The RSSI filter is not sent to the reader here. It is stored in
                        // rfidGlobalData.reportFilterRssi with IsRSSIFilterApplied set, and both
                        // are reset in the else branch below.
                        IsRSSIFilterApplied = true;
                        rfidGlobalData.reportFilterRssi = new Zebra.NGE.API.ReportFilterRssi();
                        // Both thresholds start at the full signed-byte range, and a limit enables
                        // the filter only when it narrows that range.
                        int lowerThreshold = -128;
                        int upperThreshold = 127;
                        bool validRange = false;
                        // OUTSIDE_RANGE matches neither branch below, so validRange stays false
                        // and the filter is stored disabled.
                        if (postFilter.RssiRangeFilter.MatchRange == MATCH_RANGE.OUTSIDE_RANGE)
                        {
                            validRange = false;
                        }

                        if (postFilter.RssiRangeFilter.MatchRange == MATCH_RANGE.GREATER_THAN_LOWER_LIMIT
                            || postFilter.RssiRangeFilter.MatchRange == MATCH_RANGE.None)
                        {
                            // A lower limit of -128 or below leaves the threshold at -128 and does
                            // not enable the filter on its own. With GREATER_THAN_LOWER_LIMIT, the
                            // upper threshold stays at 127.
                            if (lowerThreshold < postFilter.RssiRangeFilter.PeakRSSILowerLimit)
                            {
                                lowerThreshold = postFilter.RssiRangeFilter.PeakRSSILowerLimit;
                                validRange = true;
                            }
                        }

                        if (postFilter.RssiRangeFilter.MatchRange == MATCH_RANGE.LOWER_THAN_UPPER_LIMIT
                            || postFilter.RssiRangeFilter.MatchRange == MATCH_RANGE.None)
                        {
                            // An upper limit of 127 or above does not narrow the range. With
                            // LOWER_THAN_UPPER_LIMIT, the lower threshold stays at -128.
                            if (upperThreshold > postFilter.RssiRangeFilter.PeakRSSIUpperLimit)
                            {
                                upperThreshold = postFilter.RssiRangeFilter.PeakRSSIUpperLimit;
                                validRange = true;
                            }

                        }
                        if (validRange)
                        {
                            rfidGlobalData.reportFilterRssi.Enable = 1;
                            // Thresholds are stored as their two's-complement low byte, with A
                            // holding the upper value and B the lower. For example, with None,
                            // lower -70 and upper -30: thresholdA = -30 & 0xFF = 226 and
                            // thresholdB = -70 & 0xFF = 186.
                            rfidGlobalData.reportFilterRssi.RSSI_thresholdA = Convert.ToByte((upperThreshold & 0xFF));
                            rfidGlobalData.reportFilterRssi.RSSI_thresholdB = Convert.ToByte((lowerThreshold & 0xFF));

                        }
                        else
                        {
                            // A disabled filter still carries the widest range: 0x7F is 127 and
                            // 0x80 is -128 in two's complement.
                            rfidGlobalData.reportFilterRssi.Enable = 0;
                            rfidGlobalData.reportFilterRssi.RSSI_thresholdA = 0x7F;
                            rfidGlobalData.reportFilterRssi.RSSI_thresholdB = Convert.ToByte(0x80);
                        }
                    }
                    else
                    {
                        // When no RSSI range is requested, the flag is cleared and the stored
                        // filter is dropped.
                        IsRSSIFilterApplied = false;
                        rfidGlobalData.reportFilterRssi = null;

                    }


                }
                else
                {
                    // Clearing post filter and all filter access criteria
                    accessCriteria.Filter1 = new CriteriaFilter();
                    // A null postFilter writes the same cleared criteria record as
                    // ConfigureAccessCriteria(null) and returns 0. It leaves IsRSSIFilterApplied
                    // and reportFilterRssi as they were.
                    accessCriteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
                    accessCriteria.Filter1.WordCount = 1;
                    accessCriteria.Filter1.WordPointer = 0;
                    accessCriteria.Filter1.Match_NonMatch = 1;
                    byte[] empty = new byte[2] { 00, 00 };
                    List<ushort> tagMaskList = new List<ushort>();
                    for (int j = 0; j < empty.Length; j += 2)
                    {
                        tagMaskList.Add(GetUshortFromTwoByteArray(empty, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.Mask = tagMaskList;

                    byte[] aMask = new byte[2] { 000, 000 };
                    List<ushort> tagbitpatternList = new List<ushort>();
                    for (int j = 0; j < aMask.Length; j += 2)
                    {
                        tagbitpatternList.Add(GetUshortFromTwoByteArray(aMask, j, BitConverter.IsLittleEndian));
                    }
                    accessCriteria.Filter1.BitPattern = tagbitpatternList;
                    accessCriteria.Filter2 = new CriteriaFilter();
                    accessCriteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
                    accessCriteria.Filter2.Mask = new List<ushort>() { 0 };
                    accessCriteria.Filter2.BitPattern = new List<ushort>() { 0 };
                    accessCriteria.Filter2.WordCount = 0;
                    accessCriteria.Filter2.WordPointer = 0;
                    accessCriteria.Filter2.Match_NonMatch = 0;
                    ushort paramAccessCriteria = (128 * 7 + 1);
                    nGEApi.Commands.NGE_setParam(paramAccessCriteria, accessCriteria);
                }
            }
            catch (InvalidUsageException ex)
            {

                // Returns the flag computed so far, which is 0 when the criteria write threw.
                ErrorHelper(ex.Result);
                return rfidStatusFlag;
            }
            catch (OperationFailureException oe)
            {
                ErrorHelper(oe.Result);
                return rfidStatusFlag;
            }
            return rfidStatusFlag;
        }



        /// <summary>
        /// function to configure select params
        /// </summary>
        /// <param name="tagID"></param>
        private uint ConfigureSelectFilters(string tagID)
        {
            // Returns 0 when tagID is null or empty, in which case nothing is written. Otherwise
            // it returns the value from BitMaskArrayToUInt32, which is computed before the write,
            // so a caught failure returns the same value as success.
            uint antccount = 0;
            if (!string.IsNullOrEmpty(tagID))
            {
                byte[] tagIDInBytes = null;
                uint con = 0;
                if (tagID != string.Empty)
                {
                    // Parses the hex the same way as ConfigureAccessCriteria(string), four
                    // characters per two bytes. Here a FormatException from a non-hex character is
                    // also not caught.
                    tagIDInBytes = new byte[tagID.Length / 2];
                    for (int i = 0; i < tagID.Length / 4; i++)
                    {
                        tagIDInBytes[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
                        tagIDInBytes[2 * i + 1] = Convert.ToByte(tagID.Substring(i * 4 + 2, 2), 16);
                    }
                    con = (uint)tagIDInBytes.Length;
                }

                // Selects on the EPC bank starting at bit TRUCATE_TAG_EPCSTARTBIT, with the parsed
                // bytes as the mask.
                Zebra.NGE.API.SelectOPs sop = new Zebra.NGE.API.SelectOPs();
                sop.Enable = 1;
                sop.Target = 0;
                sop.Action = 0;
                sop.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
                sop.Pointer = TRUCATE_TAG_EPCSTARTBIT;
                // Length is in bits: four tag bytes give 32. A tag of 32 or more bytes makes con *
                // 8 exceed 255, and Convert.ToByte throws outside any try.
                sop.Length = Convert.ToByte(con * 8);
                sop.Mask = tagIDInBytes.ToList();


                // The bit array's length is TRUCATE_TAG_EPCSTARTBIT and only bit 0 is set;
                // BitMaskArrayToUInt32 turns it into the return value.
                BitArray readAccessParams = new BitArray(TRUCATE_TAG_EPCSTARTBIT);
                readAccessParams[0] = true;
                antccount = BitMaskArrayToUInt32(readAccessParams);
                {
                    // 256 * 1 + 1 = 257, the parameter id the select record is written to.
                    ushort paramISOInventoryOperation = (256 * 1 + 1);
                    try
                    {
                        nGEApi.Commands.NGE_setParam(paramISOInventoryOperation, sop);

                    }
                    catch (InvalidUsageException ex)
                    {

                        // Both caught exception types pass their result to ErrorHelper and return
                        // the value already computed above.
                        ErrorHelper(ex.Result);
                        return antccount;
                    }
                    catch (OperationFailureException ex)
                    {
                        ErrorHelper(ex.Result);
                        return antccount;
                    }
                }


            }


            return antccount;
        }


        #endregion




    }
}
