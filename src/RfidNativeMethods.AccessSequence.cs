/*
 * Turns managed descriptions of tag-access operations and pre-filters into unmanaged structures
 * and passes them to native RFID calls. Each builder allocates HGlobal memory for a parameter
 * struct, plus any variable-length byte buffer the struct points to. It marshals the struct into
 * that memory, calls the native add function, frees every block it allocated and returns the
 * native result unchanged. All unmanaged memory built here lives only until the native call
 * returns, so the pointers are valid only for the duration of that call. Two small wrappers return
 * handles from the native tag and RF-survey allocators.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using rfid.api;

internal partial class RfidNativeMethods
{
    //builder for the operation
    internal static RFIDResults AddAccessOperation([In]IntPtr apiHandle, ref TagAccess.Sequence.Operation operation)
    { 
        // The outer record carries the opcode plus an untyped pointer, opParams. The switch below
        // fills that pointer with the one struct whose layout matches the opcode, so the opcode
        // and the struct type must always agree.
        OpCodeParams accessOperation = new OpCodeParams();
        accessOperation.opCode = operation.AccessOperationCode;
        ReadAccess readParams;
        // writeParams, permalockParams and burstWriteParams are created up front, unlike the other
        // structs, because the cleanup after the switch reads their pointer fields. C# definite
        // assignment requires these variables to hold a value on every path, even when another
        // case ran.
        WriteAccess writeParams = new WriteAccess();
        LockAccess lockParams;
        KillAccess killParams;
        BlockEraseAccess blockEraseParams;
        BlockPermalockAccess permalockParams = new BlockPermalockAccess();
        EasStateAccess easParams;
        NxpReadProtectAccess readProtectParams;
        NxpResetReadProtectAccess resetReadProtectParams;
        ChangeConfigAccess changeConfigParams;
        FujitsuAreaReadLockAccess areaReadLockParams;
        FujitsuAreaWriteLockAccess areaWriteLockParams;
        FujitsuAreaWriteLockWoPasswordAccess areaWriteLockWoPasswordParams;
        BurstEraseAccess burstEraseParams;
        BurstWriteAccess burstWriteParams = new BurstWriteAccess();
        ChangePasswordAccess changePasswordParams;
        FujitsuChangeBlockLockAccess blockLockParams;
        FujitsuChangeWordLockAccess wordLockParams;
        FujitsuReadBlockLockAccess readBlockLockParams;
        QtReadAccess qtReadParams;
        QtWriteAccess qtWriteParams;
        RecommissionOperation recommissionParams;
        // Each case builds exactly one parameter struct and stores its unmanaged copy in opParams.
        // An unrecognised opcode returns RFID_API_UNKNOWN_ERROR before anything is allocated or
        // the native call is made, so that path needs no cleanup.
        switch (operation.AccessOperationCode)
        {
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                readParams = new ReadAccess();
                readParams.memoryBank = operation.ReadAccessParams.MemoryBank;
                // ByteCount and ByteOffset are narrowed to ushort with an unchecked cast, so
                // values above 65535 wrap; for example 65536 becomes 0 and 65540 becomes 4.
                readParams.length = (ushort)operation.ReadAccessParams.ByteCount;
                readParams.offset = (ushort)operation.ReadAccessParams.ByteOffset;
                readParams.accessPassword = operation.ReadAccessParams.AccessPassword;
                // The block is sized with Marshal.SizeOf for the struct's marshalled layout.
                // StructureToPtr is called with fDeleteOld false because the memory is freshly
                // allocated and holds no earlier structure to release.
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readParams));
                Marshal.StructureToPtr(readParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                lockParams = new LockAccess();
                lockParams.accessPassword = operation.LockAccessParams.AccessPassword;
                // The native lock struct holds exactly five privilege entries, and they are copied
                // one by one. LockPrivilege must therefore have at least five elements, or the
                // loop throws IndexOutOfRangeException before any unmanaged memory is allocated
                // for this case.
                lockParams.privilege = new LOCK_PRIVILEGE[5];
                for (int index = 0; index < 5; index++)
                {
                    lockParams.privilege[index] = operation.LockAccessParams.LockPrivilege[index];
                }
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(lockParams));
                Marshal.StructureToPtr(lockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                killParams = new KillAccess();
                killParams.kilPassword = operation.KillAccessParams.KillPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(killParams));
                Marshal.StructureToPtr(killParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                // writeParams is reused here rather than recreated, because the cleanup after the
                // native call frees its pWriteData pointer.
                writeParams.memoryBank = operation.WriteAccessParams.MemoryBank;
                writeParams.length = (ushort) operation.WriteAccessParams.WriteDataLength;
                writeParams.offset = (ushort) operation.WriteAccessParams.ByteOffset;
                writeParams.accessPassword = operation.WriteAccessParams.AccessPassword;
                // The payload is first copied into an array of exactly length bytes. WriteData
                // must hold at least that many bytes, or Buffer.BlockCopy throws; for example,
                // WriteDataLength 8 copies bytes 0 to 7.
                byte[] writeData = new byte[(int)writeParams.length];
                Buffer.BlockCopy(operation.WriteAccessParams.WriteData, 0, writeData, 0, (int)writeParams.length);
                // The payload gets its own unmanaged buffer, separate from the struct. The struct
                // stores only the pointer, so this buffer must outlive the native call and is
                // freed afterwards by the write cleanup branch.
                writeParams.pWriteData = Marshal.AllocHGlobal(sizeof(byte) * (int)operation.WriteAccessParams.WriteDataLength);
                Marshal.Copy(writeData, 0, writeParams.pWriteData, (int)writeParams.length);
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                Marshal.StructureToPtr(writeParams, accessOperation.opParams, false);
                break;
            // Block write fills the same WriteAccess struct and writeParams variable as a plain
            // write, reading from BlockWriteAccessParams instead. Only the opcode tells the native
            // side which operation to perform, and the shared cleanup branch frees pWriteData for
            // both.
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                writeParams.memoryBank = operation.BlockWriteAccessParams.MemoryBank;
                writeParams.length = (ushort)operation.BlockWriteAccessParams.WriteDataLength;
                writeParams.offset = (ushort)operation.BlockWriteAccessParams.ByteOffset;
                writeParams.accessPassword = operation.BlockWriteAccessParams.AccessPassword;
                byte[] blockWriteData = new byte[(int)writeParams.length];
                Buffer.BlockCopy(operation.BlockWriteAccessParams.WriteData, 0, blockWriteData, 0, (int)writeParams.length);
                writeParams.pWriteData = Marshal.AllocHGlobal(sizeof(byte) * (int)operation.BlockWriteAccessParams.WriteDataLength);
                Marshal.Copy(blockWriteData, 0, writeParams.pWriteData, (int)writeParams.length);
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                Marshal.StructureToPtr(writeParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                blockEraseParams = new BlockEraseAccess();
                blockEraseParams.memoryBank = operation.BlockEraseAccessParams.MemoryBank;
                blockEraseParams.length = (ushort) operation.BlockEraseAccessParams.ByteCount;
                blockEraseParams.offset = (ushort)operation.BlockEraseAccessParams.ByteOffset;
                blockEraseParams.accessPassword = operation.BlockEraseAccessParams.AccessPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockEraseParams));
                Marshal.StructureToPtr(blockEraseParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                // The mask buffer is allocated only when maskLength is non-zero. With a zero
                // length, pMask keeps its default IntPtr.Zero, which is the value the cleanup
                // branch checks before freeing.
                permalockParams = new BlockPermalockAccess();
                permalockParams.accessPassword = operation.BlockPermaLockAccessParams.AccessPassword;
                permalockParams.byteCount = (ushort)operation.BlockPermaLockAccessParams.ByteCount;
                permalockParams.maskLength = (ushort)operation.BlockPermaLockAccessParams.MaskLength;
                permalockParams.memoryBank = operation.BlockPermaLockAccessParams.MemoryBank;
                permalockParams.byteOffset = (ushort)operation.BlockPermaLockAccessParams.ByteOffset;
                // ReadLock is converted to a single byte because the native struct stores the flag
                // as a byte field.
                permalockParams.readLock = Convert.ToByte(operation.BlockPermaLockAccessParams.ReadLock);
                if (permalockParams.maskLength != 0)
                {
                    byte[] maskData = new byte[(int)permalockParams.maskLength];
                    // Mask must contain at least maskLength bytes, or the copy throws before the
                    // mask buffer is allocated.
                    Buffer.BlockCopy(operation.BlockPermaLockAccessParams.Mask, 0, maskData, 0, (int)permalockParams.maskLength);
                    permalockParams.pMask = Marshal.AllocHGlobal(sizeof(byte) * (int)operation.BlockPermaLockAccessParams.MaskLength);
                    Marshal.Copy(maskData, 0, permalockParams.pMask, (int)permalockParams.maskLength);
                }
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(permalockParams));
                Marshal.StructureToPtr(permalockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                easParams = new EasStateAccess();
                easParams.accessPassword = operation.SetEASParams.AccessPassword;
                // The EAS setting is passed to the native struct as a byte.
                easParams.EASState = Convert.ToByte(operation.SetEASParams.SetEAS);
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(easParams));
                Marshal.StructureToPtr(easParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                readProtectParams = new NxpReadProtectAccess();
                readProtectParams.accessPassword = operation.ReadProtectParams.AccessPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readProtectParams));
                Marshal.StructureToPtr(readProtectParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                resetReadProtectParams = new NxpResetReadProtectAccess();
                resetReadProtectParams.accessPassword = operation.ResetReadProtectParams.AccessPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(resetReadProtectParams));
                Marshal.StructureToPtr(resetReadProtectParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                changeConfigParams = new ChangeConfigAccess();
                // For change-config, the value named PasswordValue is what fills the struct's
                // accessPassword field.
                changeConfigParams.accessPassword = operation.ChangeConfigParams.PasswordValue;
                changeConfigParams.ChangeConfigWord = operation.ChangeConfigParams.ConfigWordValue;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeConfigParams));
                Marshal.StructureToPtr(changeConfigParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
                areaReadLockParams = new FujitsuAreaReadLockAccess();
                // The four area-read-lock fields are copied as they are, with no narrowing cast.
                // Their types must therefore already match the native struct.
                areaReadLockParams.areaGroupOffset = operation.AreaReadLockParams.AreaGroupOffset;
                areaReadLockParams.areaGroupPassword = operation.AreaReadLockParams.AreaGroupPassword;
                areaReadLockParams.payloadAction = operation.AreaReadLockParams.PayloadAction;
                areaReadLockParams.payloadMask = operation.AreaReadLockParams.PayloadMask;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaReadLockParams));
                Marshal.StructureToPtr(areaReadLockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
                areaWriteLockParams = new FujitsuAreaWriteLockAccess();
                areaWriteLockParams.areaGroupOffset = operation.AreaWriteLockParams.AreaGroupOffset;
                areaWriteLockParams.areaGroupPassword = operation.AreaWriteLockParams.AreaGroupPassword;
                areaWriteLockParams.payloadAction = operation.AreaWriteLockParams.PayloadAction;
                areaWriteLockParams.payloadMask = operation.AreaWriteLockParams.PayloadMask;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaWriteLockParams));
                Marshal.StructureToPtr(areaWriteLockParams, accessOperation.opParams, false);
                break;
            // This variant carries only an offset and an action, with no password field in its
            // struct.
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
                areaWriteLockWoPasswordParams = new FujitsuAreaWriteLockWoPasswordAccess();
                areaWriteLockWoPasswordParams.areaGroupOffset = operation.AreaWriteLockWOPasswordParams.AreaGroupOffset;
                areaWriteLockWoPasswordParams.payloadAction = operation.AreaWriteLockWOPasswordParams.PayloadAction;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaWriteLockWoPasswordParams));
                Marshal.StructureToPtr(areaWriteLockWoPasswordParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
                burstEraseParams = new BurstEraseAccess();
                burstEraseParams.accessPassword = operation.BurstEraseParams.AccessPassword;
                // Burst-erase fields are assigned without casts, unlike the read, write and erase
                // cases, which narrow their lengths and offsets to ushort.
                burstEraseParams.burstEraseLength = operation.BurstEraseParams.BurstEraseLength;
                burstEraseParams.byteOffset = operation.BurstEraseParams.ByteOffset;
                burstEraseParams.memoryBank = operation.BurstEraseParams.MemoryBank;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(burstEraseParams));
                Marshal.StructureToPtr(burstEraseParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
                burstWriteParams = new BurstWriteAccess();
                burstWriteParams.accessPassword = operation.BurstWriteParams.AccessPassword;
                burstWriteParams.burstWriteDataLength = operation.BurstWriteParams.BurstWriteDataLength;
                burstWriteParams.byteOffset = operation.BurstWriteParams.ByteOffset;
                burstWriteParams.memoryBank = operation.BurstWriteParams.MemoryBank;
                // The burst-write payload is copied directly from BurstWriteData into unmanaged
                // memory, with no intermediate array. BurstWriteData must hold at least
                // burstWriteDataLength bytes, or Marshal.Copy throws.
                burstWriteParams.pBurstWriteData = Marshal.AllocHGlobal(sizeof(byte) * (int)burstWriteParams.burstWriteDataLength);
                Marshal.Copy(operation.BurstWriteParams.BurstWriteData, 0, burstWriteParams.pBurstWriteData, (int)burstWriteParams.burstWriteDataLength);
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(burstWriteParams));
                Marshal.StructureToPtr(burstWriteParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
                changePasswordParams = new ChangePasswordAccess();
                // The struct carries both the current and the new password together with the block
                // or area-group offset they apply to.
                changePasswordParams.blockOrAreaGroupOffset = operation.ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
                changePasswordParams.currentPassword = operation.ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
                changePasswordParams.newPassword = operation.ChangeBlockOrAreaGroupPasswordParams.NewPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changePasswordParams));
                Marshal.StructureToPtr(changePasswordParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
                blockLockParams = new FujitsuChangeBlockLockAccess();
                blockLockParams.blockGroupOffset = operation.ChangeBlockLockParams.BlockGroupOffset;
                blockLockParams.blockGroupPassword = operation.ChangeBlockLockParams.BlockGroupPassword;
                blockLockParams.payloadAction = operation.ChangeBlockLockParams.PayloadAction;
                blockLockParams.payloadMask = operation.ChangeBlockLockParams.PayloadMask;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockLockParams));
                Marshal.StructureToPtr(blockLockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
                wordLockParams = new FujitsuChangeWordLockAccess();
                // Word lock addresses its target by memory bank and byte offset, while block lock
                // uses a block-group offset.
                wordLockParams.memoryBankName = operation.ChangeWordLockParams.MemoryBank;
                wordLockParams.byteOffset = operation.ChangeWordLockParams.ByteOffset;
                wordLockParams.blockGroupPassword = operation.ChangeWordLockParams.BlockGroupPassword;
                wordLockParams.payloadAction = operation.ChangeWordLockParams.PayloadAction;
                wordLockParams.payloadMask = operation.ChangeWordLockParams.PayloadMask;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(wordLockParams));
                Marshal.StructureToPtr(wordLockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
                // Reading block-lock state needs only the block-group offset. No password is set
                // in this struct.
                readBlockLockParams = new FujitsuReadBlockLockAccess();
                readBlockLockParams.blockGroupOffset = operation.ReadBlockLockParams.BlockGroupOffset;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readBlockLockParams));
                Marshal.StructureToPtr(readBlockLockParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                qtWriteParams = new QtWriteAccess();
                qtWriteParams.accessPassword = operation.QTWriteParams.PasswordValue;
                // The persist flag is stored as a byte, and the control data goes into the nested
                // qtData struct inside the QT write parameters.
                qtWriteParams.qtPersist = Convert.ToByte(operation.QTWriteParams.PersistValue);
                qtWriteParams.qtData.qtControlData = operation.QTWriteParams.ControlDataValue;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(qtWriteParams));
                Marshal.StructureToPtr(qtWriteParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                qtReadParams = new QtReadAccess();
                qtReadParams.accessPassword = operation.QTReadParams.AccessPassword;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(qtReadParams));
                Marshal.StructureToPtr(qtReadParams, accessOperation.opParams, false);
                break;
            case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
                recommissionParams = new RecommissionOperation();
                // The recommission struct has its own opCode field, taken from the recommission
                // parameters. It is separate from the access opcode already stored in the outer
                // record.
                recommissionParams.killPassword = operation.RecommisionAccessParams.KillPassword;
                recommissionParams.opCode = operation.RecommisionAccessParams.OpCode;
                accessOperation.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(recommissionParams));
                Marshal.StructureToPtr(recommissionParams, accessOperation.opParams, false);
                break;
            default:
                return RFIDResults.RFID_API_UNKNOWN_ERROR;
        }
        // The outer record is passed by ref so native code reads it in place. sequenceIndex is
        // also passed by ref, so the native side can write the position it assigns back into the
        // caller's operation, which is why operation itself is a ref parameter.
        RFIDResults resp = RFID_AddOperationToAccessSequence(apiHandle, ref accessOperation, ref operation.sequenceIndex);
        // Cleanup runs whatever resp holds, so every allocation from the switch is released even
        // when the native add fails. Each branch tests the opcode, so it frees only the buffers
        // that its own case created.
        if (operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE || operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE)
        {
            // For both write opcodes, pWriteData was always allocated in the switch, so no
            // IntPtr.Zero test is needed here.
            Marshal.FreeHGlobal(writeParams.pWriteData);
        }
        // The zero test covers the permalock case with an empty mask, where no buffer was
        // allocated.
        if (operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK && permalockParams.pMask != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(permalockParams.pMask);
        }
        if (operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE && burstWriteParams.pBurstWriteData != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(burstWriteParams.pBurstWriteData);
        }
        // opParams is freed last. Every case that reaches this point allocated it, because the
        // default case has already returned.
        Marshal.FreeHGlobal(accessOperation.opParams);
        return resp;
    }

    //builder for the prefilter
    internal static RFIDResults AddPreFilter([In]IntPtr apiHandle, ref PreFilters.PreFilter preFilter)
    {
        // One TagFilter struct is filled from the managed pre-filter, and its pattern bytes and
        // the struct itself are copied to unmanaged memory. Both blocks are passed to the native
        // add call and then freed.
        IntPtr filter = IntPtr.Zero;
        TagFilter tagFilter;
        tagFilter = new TagFilter();
        
        tagFilter.memoryBank = preFilter.MemoryBank;
        tagFilter.bitOffset = (ushort)preFilter.BitOffset;
        tagFilter.filterAction = preFilter.FilterAction;
        // filterActionParams is filled only for the state-aware and state-unaware actions, each
        // writing its own member. For any other FilterAction, those members keep the defaults from
        // new TagFilter().
        if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
        {
            tagFilter.filterActionParams.stateAwareParams.stateAwareAction = preFilter.StateAwareAction.Action;
            tagFilter.filterActionParams.stateAwareParams.target = preFilter.StateAwareAction.Target;
        }
        else if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE )
        {
            tagFilter.filterActionParams.stateUnawareAction = preFilter.StateUnawareAction.Action;
        }
        tagFilter.truncateAction = preFilter.TruncateAction;
        // The bit count is sent separately from the pattern's byte length. For example, a 12-bit
        // pattern is passed in a 2-byte array with TagPatternBitCount 12, so the native side knows
        // where the meaningful bits end.
        tagFilter.tagPatternBitCount = (ushort)preFilter.TagPatternBitCount;
        // TagPattern is copied in full into a fresh array before marshalling. The unmanaged buffer
        // has the array's byte length, not a size derived from the bit count.
        byte[] tagPattern = new byte[preFilter.TagPattern.Length];
        preFilter.TagPattern.CopyTo(tagPattern, 0);
        tagFilter.pTagPattern = Marshal.AllocHGlobal(sizeof(byte) * preFilter.TagPattern.Length);
        Marshal.Copy(tagPattern, 0, tagFilter.pTagPattern, preFilter.TagPattern.Length);
        filter = Marshal.AllocHGlobal(Marshal.SizeOf(tagFilter));
        Marshal.StructureToPtr(tagFilter, filter, false);
        // The filter is attached to the antenna given by AntennaID. filterIndexValue is passed by
        // ref so the native side can write the index it assigns back into the caller's pre-filter.
        RFIDResults resp = RFID_AddPreFilter(apiHandle, preFilter.AntennaID, filter, ref preFilter.filterIndexValue);
        // Both unmanaged blocks are freed right after the call, whatever result it returned. The
        // pattern buffer is freed through the managed struct's copy of its pointer.
        Marshal.FreeHGlobal(tagFilter.pTagPattern);
        Marshal.FreeHGlobal(filter);
        return resp;
    }

    /// <summary>
    /// Returns the native tag handle unchanged, passing apiHandle straight to RFID_AllocateTag.
    /// </summary>
    internal static IntPtr AllocateTagHandle([In]IntPtr apiHandle)
    {
        return RFID_AllocateTag(apiHandle);
    }

    /// <summary>
    /// Returns the native RF-survey handle unchanged, passing apiHandle straight to
    /// RFID_AllocateRFSurvey.
    /// </summary>
    internal static IntPtr AllocateRFSurveyHandle([In]IntPtr apiHandle)
    {
        return RFID_AllocateRFSurvey(apiHandle);
    }
}
#pragma warning restore
