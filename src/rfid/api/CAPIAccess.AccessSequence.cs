/*
 * Turns managed tag-access operations and pre-filters into unmanaged parameter blocks and passes
 * them to the reader driver through the CAPIAccess.RFID_* calls. AddOperationToAccessSequence
 * switches on the operation's access opcode and copies that opcode's fields into the matching
 * native struct. It allocates HGlobal memory for the struct, plus a second buffer when the
 * operation carries variable-length data, then makes one driver call, frees what it allocated and
 * returns the driver's status. AddPreFilter runs the same allocate, marshal, call, free sequence
 * for one PRE_FILTER. Indexes assigned by the driver come back through ref fields on the managed
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// CAPI_Access wrapper
    /// </summary>
    partial class CAPIAccess
    {
        /// <summary>
        /// Builds an OP_CODE_PARAMS whose opParams points at a freshly marshaled, opcode-specific
        /// struct and adds it to the reader's access sequence. Each case fills its struct from the
        /// one matching sub-object of the operation, such as ReadAccessParams for READ or
        /// BurstWriteParams for FUJITSU_BURST_WRITE; the other sub-objects are not read. All
        /// unmanaged memory made here lives only for the span of the driver call and is freed
        /// before returning, on success and on failure alike. The returned value is the driver's
        /// status, except for an unhandled opcode.
        /// </summary>
        internal static RFIDResults AddOperationToAccessSequence([In] IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
        {
            // The opcode is set before the switch so the native block tells the driver which
            // struct type opParams points at.
            OP_CODE_PARAMS opCodeParams = new OP_CODE_PARAMS();
            opCodeParams.opCode = operation.AccessOperationCode;
            // Declared outside the switch because WRITE and BLOCK_WRITE both fill it, and the code
            // after the driver call needs its pWriteData pointer to free the data buffer.
            WRITE_ACCESS_PARAMS writeParams = new WRITE_ACCESS_PARAMS();
            // Nested buffer of the BLOCK_PERMALOCK or FUJITSU_BURST_WRITE case, freed after the driver call.
            IntPtr nestedData = IntPtr.Zero;
            // Each case below fills a struct, allocates exactly Marshal.SizeOf of it with
            // AllocHGlobal, and copies it into that block with StructureToPtr, whose false
            // argument skips freeing old contents, as a new block holds nothing to release.
            switch (operation.AccessOperationCode) 
            {
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                    READ_ACCESS_PARAMS readAccessParams = new READ_ACCESS_PARAMS();
                    readAccessParams.memoryBank = operation.ReadAccessParams.MemoryBank;
                    // The (UInt16) casts keep the low 16 bits of the managed value in the default
                    // unchecked context, so a ByteCount of 8 becomes a length of 8.
                    readAccessParams.length = (UInt16)operation.ReadAccessParams.ByteCount;
                    readAccessParams.offset = (UInt16)operation.ReadAccessParams.ByteOffset;
                    readAccessParams.accessPassword = operation.ReadAccessParams.AccessPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readAccessParams));
                    Marshal.StructureToPtr(readAccessParams, opCodeParams.opParams, false);
                    break;
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                    // Lock takes an array of privileges rather than a single field, so the managed
                    // list is copied entry by entry into a new fixed-size array.
                    LOCK_ACCESS_PARAMS ockParams = new LOCK_ACCESS_PARAMS();
                    ockParams.accessPassword = operation.LockAccessParams.AccessPassword;
                    ockParams.privilege = new LOCK_PRIVILEGE[5]; // API requires 5 lock privilege entries
                    // Reads LockPrivilege[0] to [4]; a shorter source throws
                    // IndexOutOfRangeException here, before any unmanaged memory has been
                    // allocated.
                    for (int i = 0; i < 5; i++)
                    {
                        ockParams.privilege[i] = operation.LockAccessParams.LockPrivilege[i];
                    }
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(ockParams));
                    Marshal.StructureToPtr(ockParams, opCodeParams.opParams, false);
                    break;
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                    KILL_ACCESS_PARAMS killParams = new KILL_ACCESS_PARAMS();
                    // The kill operation sends only the kill password; no memory bank, offset or
                    // length is involved.
                    killParams.kilPassword = operation.KillAccessParams.KillPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(killParams));
                    Marshal.StructureToPtr(killParams, opCodeParams.opParams, false);
                    break;
                // The write case marshals two blocks: the data bytes in pWriteData, and the
                // WRITE_ACCESS_PARAMS that points at them.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                    writeParams.memoryBank = operation.WriteAccessParams.MemoryBank;
                    writeParams.length = (UInt16)operation.WriteAccessParams.WriteDataLength;
                    writeParams.offset = (UInt16)operation.WriteAccessParams.ByteOffset;
                    writeParams.accessPassword = operation.WriteAccessParams.AccessPassword;
                    // The data is first copied into a managed array of exactly length bytes, so
                    // only the first length bytes of WriteData are sent, for example 4 of a
                    // 16-byte array when WriteDataLength is 4.
                    byte[] data = new byte[writeParams.length];
                    // Buffer.BlockCopy throws if WriteData is null or shorter than length; this
                    // happens before any AllocHGlobal in this case.
                    Buffer.BlockCopy(operation.WriteAccessParams.WriteData, 0, data, 0, writeParams.length);
                    writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.WriteAccessParams.WriteDataLength);
                    Marshal.Copy(data, 0, writeParams.pWriteData, writeParams.length);
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                    // The struct copied here holds the pWriteData pointer, so the native side
                    // reads the data buffer through it, and that buffer must outlive the driver
                    // call below.
                    Marshal.StructureToPtr(writeParams, opCodeParams.opParams, false);
                    break;
                // Mirrors the write case exactly but reads BlockWriteAccessParams; it reuses
                // writeParams, so the same free after the driver call releases its data buffer.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                    writeParams.memoryBank = operation.BlockWriteAccessParams.MemoryBank;
                    writeParams.length = (UInt16)operation.BlockWriteAccessParams.WriteDataLength;
                    writeParams.offset = (UInt16)operation.BlockWriteAccessParams.ByteOffset;
                    writeParams.accessPassword = operation.BlockWriteAccessParams.AccessPassword;
                    byte[] blockWriteData = new byte[writeParams.length];
                    Buffer.BlockCopy(operation.BlockWriteAccessParams.WriteData, 0, blockWriteData, 0, writeParams.length);
                    writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.BlockWriteAccessParams.WriteDataLength);
                    Marshal.Copy(blockWriteData, 0, writeParams.pWriteData, writeParams.length);
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                    Marshal.StructureToPtr(writeParams, opCodeParams.opParams, false);
                    break;
                // Block erase sends only a bank, offset, length and password; there is no data
                // buffer to free.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                    BLOCK_ERASE_ACCESS_PARAMS blockEraseParams = new BLOCK_ERASE_ACCESS_PARAMS();
                    blockEraseParams.memoryBank = operation.BlockEraseAccessParams.MemoryBank;
                    blockEraseParams.length = (UInt16)operation.BlockEraseAccessParams.ByteCount;
                    blockEraseParams.offset = (UInt16)operation.BlockEraseAccessParams.ByteOffset;
                    blockEraseParams.accessPassword = operation.BlockEraseAccessParams.AccessPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockEraseParams));
                    Marshal.StructureToPtr(blockEraseParams, opCodeParams.opParams, false);
                    break;
                // Block permalock can carry a variable-length mask, which goes into its own buffer
                // and is tracked in nestedData for freeing.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                    BLOCK_PERMALOCK_ACCESS_PARAMS blockPermaLockParams = new BLOCK_PERMALOCK_ACCESS_PARAMS();
                    blockPermaLockParams.accessPassword = operation.BlockPermaLockAccessParams.AccessPassword;
                    blockPermaLockParams.byteCount = (UInt16)operation.BlockPermaLockAccessParams.ByteCount;
                    blockPermaLockParams.maskLength = (UInt16)operation.BlockPermaLockAccessParams.MaskLength;
                    blockPermaLockParams.memoryBank = operation.BlockPermaLockAccessParams.MemoryBank;
                    blockPermaLockParams.byteOffset = (UInt16)operation.BlockPermaLockAccessParams.ByteOffset;
                    blockPermaLockParams.readLock = Convert.ToByte (operation.BlockPermaLockAccessParams.ReadLock);
                    // With a zero MaskLength no mask buffer is made, so pMask keeps its default
                    // value and nestedData stays IntPtr.Zero.
                    if (blockPermaLockParams.maskLength != 0)
                    {
                        byte[] mask = new byte[blockPermaLockParams.maskLength];
                        // Copies maskLength bytes of Mask into a managed array, throwing if Mask
                        // is null or shorter, before the mask buffer is allocated.
                        Buffer.BlockCopy(operation.BlockPermaLockAccessParams.Mask, 0, mask, 0, blockPermaLockParams.maskLength);
                        blockPermaLockParams.pMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.BlockPermaLockAccessParams.MaskLength);
                        Marshal.Copy(mask, 0, blockPermaLockParams.pMask, blockPermaLockParams.maskLength);
                        // Recording the pointer is what lets the single FreeHGlobal after the
                        // driver call release this buffer.
                        nestedData = blockPermaLockParams.pMask;
                    }
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockPermaLockParams));
                    Marshal.StructureToPtr(blockPermaLockParams, opCodeParams.opParams, false);
                    break;
                // Set EAS sends the access password and the EAS state converted to one byte.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                    NXP_SET_EAS_PARAMS setEasParams = new NXP_SET_EAS_PARAMS();
                    setEasParams.accessPassword = operation.SetEASParams.AccessPassword;
                    setEasParams.EASState = Convert.ToByte(operation.SetEASParams.SetEAS);
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(setEasParams));
                    Marshal.StructureToPtr(setEasParams, opCodeParams.opParams, false);
                    break;
                // Read protect and reset read protect each send only an access password.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                    NXP_READ_PROTECT_PARAMS readProtectParams = new NXP_READ_PROTECT_PARAMS();
                    readProtectParams.accessPassword = operation.ReadProtectParams.AccessPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readProtectParams));
                    Marshal.StructureToPtr(readProtectParams, opCodeParams.opParams, false);
                    break;
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                    NXP_RESET_READ_PROTECT_PARAMS resetReadProtectParams = new NXP_RESET_READ_PROTECT_PARAMS();
                    resetReadProtectParams.accessPassword = operation.ResetReadProtectParams.AccessPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(resetReadProtectParams));
                    Marshal.StructureToPtr(resetReadProtectParams, opCodeParams.opParams, false);
                    break;
                // The change-config values come from fields named m_nAccessword and
                // m_NXPChangeConfigWord of ChangeConfigParams.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                    NXP_CHANGE_CONFIG_PARAMS changeConfigParams = new NXP_CHANGE_CONFIG_PARAMS();                    
                    changeConfigParams.accessPassword = operation.ChangeConfigParams.m_nAccessword;
                    changeConfigParams.ChangeConfigWord = operation.ChangeConfigParams.m_NXPChangeConfigWord;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeConfigParams));
                    Marshal.StructureToPtr(changeConfigParams, opCodeParams.opParams, false);
                    break;
                // The area readlock and area writelock cases copy the same four fields (offset,
                // password, payload action and mask) into their own struct types.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
                    FUJITSU_AREA_READLOCK_PARAMS fujitsuReadLockParams = new FUJITSU_AREA_READLOCK_PARAMS();
                    fujitsuReadLockParams.areaGroupOffset = operation.AreaReadLockParams.AreaGroupOffset;
                    fujitsuReadLockParams.areaGroupPassword = operation.AreaReadLockParams.AreaGroupPassword;
                    fujitsuReadLockParams.payloadAction = operation.AreaReadLockParams.PayloadAction;
                    fujitsuReadLockParams.payloadMask = operation.AreaReadLockParams.PayloadMask;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuReadLockParams));
                    Marshal.StructureToPtr(fujitsuReadLockParams, opCodeParams.opParams, false);
                    break;
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
                    FUJITSU_AREA_WRITELOCK_PARAMS fujitsuWriteLockParams = new FUJITSU_AREA_WRITELOCK_PARAMS();
                    fujitsuWriteLockParams.areaGroupOffset = operation.AreaWriteLockParams.AreaGroupOffset;
                    fujitsuWriteLockParams.areaGroupPassword = operation.AreaWriteLockParams.AreaGroupPassword;
                    fujitsuWriteLockParams.payloadAction = operation.AreaWriteLockParams.PayloadAction;
                    fujitsuWriteLockParams.payloadMask = operation.AreaWriteLockParams.PayloadMask;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuWriteLockParams));
                    Marshal.StructureToPtr(fujitsuWriteLockParams, opCodeParams.opParams, false);
                    break;
                // The variant without password sends only the area group offset and payload
                // action, with no password or mask.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
                    FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS fujitsuWriteLockWOPwrdParams = new FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS();
                    fujitsuWriteLockWOPwrdParams.areaGroupOffset = operation.AreaWriteLockWOPasswordParams.AreaGroupOffset;                    
                    fujitsuWriteLockWOPwrdParams.payloadAction = operation.AreaWriteLockWOPasswordParams.PayloadAction;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuWriteLockWOPwrdParams));
                    Marshal.StructureToPtr(fujitsuWriteLockWOPwrdParams, opCodeParams.opParams, false);
                    break;
                // Burst erase fields are assigned without casts, so their managed and native types
                // line up directly.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
                    FUJITSU_BURSTERASE_PARAMS fujitsuBurstEraseParams = new FUJITSU_BURSTERASE_PARAMS();
                    fujitsuBurstEraseParams.accessPassword = operation.BurstEraseParams.AccessPassword;
                    fujitsuBurstEraseParams.burstEraseLength = operation.BurstEraseParams.BurstEraseLength;
                    fujitsuBurstEraseParams.byteOffset = operation.BurstEraseParams.ByteOffset;
                    fujitsuBurstEraseParams.memoryBank = operation.BurstEraseParams.MemoryBank;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuBurstEraseParams));
                    Marshal.StructureToPtr(fujitsuBurstEraseParams, opCodeParams.opParams, false);
                    break;
                // Burst write, like the write case, needs a second unmanaged block for its data,
                // here pointed at by pBurstWriteData.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
                    FUJITSU_BURST_WRITE_PARAMS fujitsuBurstWriteParams = new FUJITSU_BURST_WRITE_PARAMS();
                    fujitsuBurstWriteParams.accessPassword = operation.BurstWriteParams.AccessPassword;
                    fujitsuBurstWriteParams.burstWriteDataLength = operation.BurstWriteParams.BurstWriteDataLength;
                    fujitsuBurstWriteParams.byteOffset = operation.BurstWriteParams.ByteOffset;
                    fujitsuBurstWriteParams.memoryBank = operation.BurstWriteParams.MemoryBank;
                    fujitsuBurstWriteParams.pBurstWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * fujitsuBurstWriteParams.burstWriteDataLength);
                    // Copies burstWriteDataLength bytes straight from BurstWriteData into the
                    // unmanaged buffer, with no intermediate managed array as in the write case.
                    Marshal.Copy(operation.BurstWriteParams.BurstWriteData, 0, fujitsuBurstWriteParams.pBurstWriteData, (int)fujitsuBurstWriteParams.burstWriteDataLength);
                    // Tracked in nestedData so the shared FreeHGlobal after the driver call frees
                    // the data buffer.
                    nestedData = fujitsuBurstWriteParams.pBurstWriteData;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuBurstWriteParams));
                    Marshal.StructureToPtr(fujitsuBurstWriteParams, opCodeParams.opParams, false);
                    break;
                // Sends the block or area group offset with both the current and the new password.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
                    FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS fujitsuchngGrpPwrdParams = new FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS();
                    fujitsuchngGrpPwrdParams.blockOrAreaGroupOffset = operation.ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
                    fujitsuchngGrpPwrdParams.currentPassword = operation.ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
                    fujitsuchngGrpPwrdParams.newPassword = operation.ChangeBlockOrAreaGroupPasswordParams.NewPassword;                    
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuchngGrpPwrdParams));
                    Marshal.StructureToPtr(fujitsuchngGrpPwrdParams, opCodeParams.opParams, false);
                    break;
                // Change blocklock uses the same offset, password, action and mask shape as the
                // area lock cases, but addressed by block group.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
                    FUJITSU_CHANGE_BLOCKLOCK_PARAMS fujitsuChangeBlockLockParams = new FUJITSU_CHANGE_BLOCKLOCK_PARAMS();
                    fujitsuChangeBlockLockParams.blockGroupOffset = operation.ChangeBlockLockParams.BlockGroupOffset;
                    fujitsuChangeBlockLockParams.blockGroupPassword = operation.ChangeBlockLockParams.BlockGroupPassword;
                    fujitsuChangeBlockLockParams.payloadAction = operation.ChangeBlockLockParams.PayloadAction;
                    fujitsuChangeBlockLockParams.payloadMask = operation.ChangeBlockLockParams.PayloadMask;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuChangeBlockLockParams));
                    Marshal.StructureToPtr(fujitsuChangeBlockLockParams, opCodeParams.opParams, false);
                    break;
                // Change wordlock adds a memory bank and byte offset to the blocklock fields, and
                // the bank lands in the native field memoryBankName.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
                    FUJITSU_CHANGE_WORDLOCK_PARAMS fujitsuChangeWordLockParams = new FUJITSU_CHANGE_WORDLOCK_PARAMS();
                    fujitsuChangeWordLockParams.memoryBankName = operation.ChangeWordLockParams.MemoryBank;
                    fujitsuChangeWordLockParams.byteOffset = operation.ChangeWordLockParams.ByteOffset;
                    fujitsuChangeWordLockParams.blockGroupPassword = operation.ChangeWordLockParams.BlockGroupPassword;
                    fujitsuChangeWordLockParams.payloadAction = operation.ChangeWordLockParams.PayloadAction;
                    fujitsuChangeWordLockParams.payloadMask = operation.ChangeWordLockParams.PayloadMask;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuChangeWordLockParams));
                    Marshal.StructureToPtr(fujitsuChangeWordLockParams, opCodeParams.opParams, false);
                    break;
                // Read blocklock sends only the block group offset, with no password field.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
                    FUJITSU_READ_BLOCKLOCK_PARAMS fujitsuReadBlockLockParams = new FUJITSU_READ_BLOCKLOCK_PARAMS();
                    fujitsuReadBlockLockParams.blockGroupOffset = operation.ReadBlockLockParams.BlockGroupOffset;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(fujitsuReadBlockLockParams));
                    Marshal.StructureToPtr(fujitsuReadBlockLockParams, opCodeParams.opParams, false);
                    break;
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                    // QT write fills a nested qtData struct inside the parameters; the whole
                    // nested value is copied by the single StructureToPtr.
                    IMPINJ_QT_WRITE_PARAMS QTWriteParams = new IMPINJ_QT_WRITE_PARAMS();
                    QTWriteParams.accessPassword = operation.QTWriteParams.m_nAccessPassword;
                    QTWriteParams.qtPersist = Convert.ToByte(operation.QTWriteParams.m_bQTPersist);
                    QTWriteParams.qtData.qtControlData = operation.QTWriteParams.m_QTControlData;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(QTWriteParams));
                    Marshal.StructureToPtr(QTWriteParams, opCodeParams.opParams, false);
                    break;
                // QT read sends only an access password.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                    IMPINJ_QT_READ_PARAMS QTReadParams = new IMPINJ_QT_READ_PARAMS();
                    QTReadParams.accessPassword = operation.QTReadParams.AccessPassword;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(QTReadParams));
                    Marshal.StructureToPtr(QTReadParams, opCodeParams.opParams, false);
                    break;
                // Recommission carries its own opCode field inside the params, separate from
                // opCodeParams.opCode set at the top.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
                    RECOMMISSION_ACCESS_PARAMS recommissionParam = new RECOMMISSION_ACCESS_PARAMS();
                    recommissionParam.killPassword = operation.RecommisionAccessParams.KillPassword;
                    recommissionParam.opCode = operation.RecommisionAccessParams.OpCode;
                    opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(recommissionParam));
                    Marshal.StructureToPtr(recommissionParam, opCodeParams.opParams, false);                   
                    break;
                // An opcode with no case returns before anything is allocated or sent, so nothing
                // needs freeing and m_nOperationIndex is left unchanged.
                default:
                    return RFIDResults.RFID_API_UNKNOWN_ERROR;
            }
            // The driver call gets opCodeParams by ref and writes the index of the added operation
            // into operation.m_nOperationIndex through the second ref argument.
            RFIDResults rfidStatus = CAPIAccess.RFID_AddOperationToAccessSequence(readerHandle, ref opCodeParams, ref operation.m_nOperationIndex);
           
            // The frees below run whatever the status, because the buffers belong only to this
            // call.
            if ((operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE) ||
                (operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE))
            {
                // The write variants free their nested buffer here. The outer
                // opParams block is freed for every opcode further below.
                Marshal.FreeHGlobal(writeParams.pWriteData);                
            }
            // nestedData is IntPtr.Zero for every opcode except block permalock with a mask and
            // burst write, and FreeHGlobal does nothing for IntPtr.Zero, so this line is harmless
            // elsewhere.
            Marshal.FreeHGlobal(nestedData);
            // opParams was allocated in every case that reaches this point, so it is freed
            // unconditionally.
            Marshal.FreeHGlobal(opCodeParams.opParams);            
            return rfidStatus;
        }
        /// <summary>
        /// Marshals one managed pre-filter into a PRE_FILTER block, adds it for
        /// preFilter.AntennaID, and stores the driver's filter index in preFilter.m_nFilterIndex.
        /// The tag pattern goes into a separate unmanaged buffer that the struct points at, and
        /// both blocks are freed after the call whatever status it returns.
        /// </summary>
        internal static RFIDResults AddPreFilter([In] IntPtr readerHandle, ref PreFilters.PreFilter preFilter)
        {
            IntPtr dataPtr = new IntPtr();
            dataPtr = IntPtr.Zero;
            PRE_FILTER pre_Filter = new PRE_FILTER();
            pre_Filter.memoryBank = preFilter.MemoryBank;
            pre_Filter.bitOffset = (UInt16)preFilter.BitOffset;
            pre_Filter.filterAction = preFilter.FilterAction;
            // Only the state-aware and state-unaware actions fill filterActionParams; any other
            // action leaves that member at its default value.
            if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
            {
                // State-aware filtering needs both an action and a target flag, while
                // state-unaware takes only an action.
                pre_Filter.filterActionParams.stateAwareParams.stateAwareAction = preFilter.StateAwareAction.Action;
                pre_Filter.filterActionParams.stateAwareParams.target = preFilter.StateAwareAction.Target;
            }
            else if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
            {
                pre_Filter.filterActionParams.stateUnawareAction = preFilter.StateUnawareAction.Action;
            }
            pre_Filter.truncateAction = preFilter.TruncateAction;
            // The pattern length is given in bits, so a 12-bit pattern is sent with
            // tagPatternBitCount 12 while its bytes are copied separately.
            pre_Filter.tagPatternBitCount = (UInt16)preFilter.TagPatternBitCount;
            // The pattern is copied into a new managed array of the same length before being
            // marshaled, and a null TagPattern throws here, before any unmanaged allocation.
            byte[] newTagPattern = new byte[preFilter.TagPattern.Length];
            preFilter.TagPattern.CopyTo(newTagPattern, 0);
            pre_Filter.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)preFilter.TagPatternBitCount);
            Marshal.Copy(newTagPattern, 0, pre_Filter.pTagPattern, preFilter.TagPattern.Length);
            dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(pre_Filter));
            // The struct copied here holds the pTagPattern pointer, so the pattern buffer must
            // stay allocated until the driver call returns.
            Marshal.StructureToPtr(pre_Filter, dataPtr, false);
            // AntennaID is passed apart from the struct; the filter index written by the driver
            // lands in preFilter.m_nFilterIndex through the ref argument.
            RFIDResults rfidStatus = CAPIAccess.RFID_AddPreFilter(readerHandle, preFilter.AntennaID, dataPtr, ref preFilter.m_nFilterIndex);
            // pTagPattern is read from the managed struct rather than from dataPtr, so the two
            // frees could run in either order.
            Marshal.FreeHGlobal(pre_Filter.pTagPattern);
            Marshal.FreeHGlobal(dataPtr);
            return rfidStatus;
        }
        /// <summary>
        /// Passes readerHandle straight to the driver and returns its pointer unchanged, with no
        /// status check or marshaling here.
        /// </summary>
        internal static IntPtr AllocateTag([In] IntPtr readerHandle)
        {
            return CAPIAccess.RFID_AllocateTag(readerHandle);
        }
        /// <summary>
        /// Same pass-through as AllocateTag, for the RF survey allocation.
        /// </summary>
        internal static IntPtr AllocateRFSurvey([In] IntPtr readerHandle)
        {
            return CAPIAccess.RFID_AllocateRFSurvey(readerHandle);
        }
    }
}
