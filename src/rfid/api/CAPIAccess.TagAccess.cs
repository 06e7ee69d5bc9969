/*
 * Turns managed tag-access requests into the native reader API's structures, calls the matching
 * native function and then frees every unmanaged buffer it or its helpers set up.
 * C1G2AccessOperation converts the access filter, trigger and antenna settings through helper
 * methods and packs the hex tag ID into bytes. It then either dispatches one operation by its
 * operation code or runs the stored access sequence, and for the operations that fill lpTagData it
 * copies the result into the managed tag data. C1G2SpecificFieldWriteAccessOperation is a narrower
 * path that writes the tag ID, kill password or access password. Every unmanaged pointer is
 * created before the native call and freed only after it returns, because the native side reads
 * through them during the call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace rfid.api
{
  internal partial class CAPIAccess
  {

    #region C# / C++ - .NET API Conversion Methods

    /// <summary>
    /// Method to convert all the Tag Access Operation request from Managed to unmanged code
    /// </summary>
    /// <param name="readerHandle">Reader handle</param>
    /// <param name="tagID">Tag ID</param>
    /// <param name="accessOperationParams">Access Operation Params</param>	
    /// <param name="accessFilter">Access Filter</param>	
    /// <param name="antennaInfo">Antenna Settings</param>	
    /// <param name="triggerInfo">Access Trigger</param>	
    /// <param name="tagData">Tag Data</param>	
    /// <param name="rsvd">reserved</param>	
    /// <returns>Success / Failure status</returns>	
    static internal RFIDResults C1G2AccessOperation([In] IntPtr readerHandle, string tagID, ref AccessOperationParams accessOperationParams,
                                AccessFilter accessFilter,
                                AntennaInfo antennaInfo,
                                [In]
                                TriggerInfo triggerInfo,
                                ref TagData tagData,
                                [In, Out] IntPtr lpTagData,
                                [In] bool isUTCClockSupported,
                                [In] IntPtr rsvd)
    {
      // The status starts as success and is overwritten by whichever native call runs; it is what
      // the method returns after the cleanup.
      RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
      IntPtr accessFilterPtr = IntPtr.Zero;
      IntPtr antennaInfoPtr = IntPtr.Zero;
      IntPtr pTagID = IntPtr.Zero;
      IntPtr triggerInfoPtr = IntPtr.Zero;
      // These structures are handed to the conversion helpers and read again during cleanup, where
      // the pointer fields they hold are freed.
      ACCESS_FILTER unManagedAccessFilter = new ACCESS_FILTER();
      ANTENNA_INFO unManagedAntennaInfo = new ANTENNA_INFO();
      TRIGGER_INFO unManagedTriggerInfo = new TRIGGER_INFO();
      // Pattern A and pattern B are passed separately from the filter structure, and the cleanup
      // frees their pattern and mask buffers through these two locals.
      TAG_PATTERN patternA = new TAG_PATTERN();
      TAG_PATTERN patternB = new TAG_PATTERN();

      //API changed having tag pattern as a separate parameter
      ConvertAccessFilterToPtr(accessFilter, ref accessFilterPtr, 
          ref unManagedAccessFilter, ref patternA, ref patternB);

      // The trigger is converted on every path, but triggerInfoPtr is only passed to the native
      // side when an access sequence is performed.
      ConvertTriggerInfoToUnmanagedType(triggerInfo, 
          unManagedTriggerInfo, ref triggerInfoPtr);

      // antennaInfoPtr is passed to every native call below, including the one that takes neither
      // the tag ID nor the filter.
      ConvertAntennaInfoToUnmanagedType(antennaInfo, unManagedAntennaInfo, 
          ref antennaInfoPtr);

      // With an empty tag ID these stay null and zero, so pTagID stays IntPtr.Zero and the native
      // calls get a zero length.
      Byte[] TagIDByte = null;
      uint nTagIDLength = 0;
      // The tag ID is a hex string, and the loop below consumes four hex characters per pass to
      // produce two bytes.
      if (tagID != string.Empty)
      {
        TagIDByte = new Byte[tagID.Length / 2];
        // Example: "E2801160" has length 8, giving a 4-byte array and 2 passes. Pass 0 parses "E2"
        // and "80" into bytes 0 and 1, and pass 1 parses "11" and "60" into bytes 2 and 3.
        // Convert.ToByte with base 16 throws FormatException on a non-hex pair.
        for (int i = 0; i < (tagID.Length / 4); i++)
        {
          TagIDByte[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
          TagIDByte[2 * i + 1] = Convert.ToByte(tagID.Substring((i * 4) + 2, 2), 16);
        }
        // The packed ID is copied to unmanaged memory so that the native calls can read it. It is
        // freed at the end only when tagID is not empty, which matches this allocation.
        pTagID = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)) * TagIDByte.Length);
        Marshal.Copy(TagIDByte, 0, pTagID, TagIDByte.Length);
        nTagIDLength = (uint)TagIDByte.Length;
      }

      // A single operation is dispatched by its code. Otherwise the else branch runs the access
      // sequence, and in that case the tag ID and accessOperationParams are not passed to the
      // native side.
      if (false == accessOperationParams.isPerformingAccessSequence)
      {
        switch (accessOperationParams.m_AccessOperationCode)
        {
          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
            {
              BLOCK_ERASE_ACCESS_PARAMS blockEraseParams = new BLOCK_ERASE_ACCESS_PARAMS();

              // Byte count and offset are narrowed to UInt16 because the native structure holds
              // 16-bit fields.
              blockEraseParams.memoryBank = accessOperationParams.m_BlockEraseAccessParams.MemoryBank;
              blockEraseParams.length = (UInt16)accessOperationParams.m_BlockEraseAccessParams.ByteCount;
              blockEraseParams.offset = (UInt16)accessOperationParams.m_BlockEraseAccessParams.ByteOffset;
              blockEraseParams.accessPassword = accessOperationParams.m_BlockEraseAccessParams.AccessPassword;

              rfidStatus = RFID_BlockErase(readerHandle, pTagID, nTagIDLength,
                  ref blockEraseParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          // Plain write and block write share one parameter structure. Only the native function
          // chosen below differs.
          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
            {
              WRITE_ACCESS_PARAMS writeParams = new WRITE_ACCESS_PARAMS();

              writeParams.memoryBank = accessOperationParams.m_WriteAccessParams.MemoryBank;
              writeParams.length = (UInt16)accessOperationParams.m_WriteAccessParams.WriteDataLength;
              writeParams.offset = (UInt16)accessOperationParams.m_WriteAccessParams.ByteOffset;
              writeParams.accessPassword = accessOperationParams.m_WriteAccessParams.AccessPassword;

              // Exactly length bytes are taken from WriteData. Buffer.BlockCopy throws
              // ArgumentException if the source array is shorter than WriteDataLength.
              Byte[] WriteData = new Byte[writeParams.length];
              Buffer.BlockCopy(accessOperationParams.m_WriteAccessParams.WriteData, 0,
                  WriteData, 0, (int)writeParams.length);

              // The unmanaged buffer must exist before the call, because the native structure
              // carries only a pointer to the data and not the bytes themselves.
              writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte))
                  * (int)accessOperationParams.m_WriteAccessParams.WriteDataLength);
              Marshal.Copy(WriteData, 0, writeParams.pWriteData,
                  (int)writeParams.length);
              // The operation code is tested again here because both case labels enter the same
              // block.
              if (accessOperationParams.m_AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE)
              {
                rfidStatus = RFID_BlockWrite(readerHandle, pTagID, nTagIDLength,
                    ref writeParams,
                    accessFilterPtr, antennaInfoPtr, rsvd);
              }
              else
              {
                rfidStatus = RFID_Write(readerHandle, pTagID, nTagIDLength,
                    ref writeParams,
                    accessFilterPtr, antennaInfoPtr, rsvd);
              }
              // The write buffer is freed right after the native call, since it is not needed once
              // the call returns.
              Marshal.FreeHGlobal(writeParams.pWriteData);

            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
            {
              KILL_ACCESS_PARAMS killParams = new KILL_ACCESS_PARAMS();
              // Only the kill password is carried, and the field name kilPassword is used as the
              // native structure declares it.
              killParams.kilPassword = accessOperationParams.m_KillAccessParams.KillPassword;

              rfidStatus = RFID_Kill(readerHandle, pTagID, nTagIDLength,
                  ref killParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
            {
              LOCK_ACCESS_PARAMS lockParams = new LOCK_ACCESS_PARAMS();

              lockParams.accessPassword = accessOperationParams.m_LockAccessParams.AccessPassword;
              // The native lock structure holds five privilege entries, so LockPrivilege must have
              // at least five elements or the loop throws IndexOutOfRangeException.
              lockParams.privilege = new LOCK_PRIVILEGE[5];
              for (int i = 0; i < 5; ++i)
              {
                lockParams.privilege[i] = accessOperationParams.m_LockAccessParams.LockPrivilege[i];
              }

              rfidStatus = RFID_Lock(readerHandle, pTagID, nTagIDLength,
                  ref lockParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
            {
              READ_ACCESS_PARAMS readParams = new READ_ACCESS_PARAMS();

              // If no read parameters were supplied, readParams keeps its default zero fields and
              // is still sent to the native read.
              if (null != accessOperationParams.m_ReadAccessParams)
              {
                readParams.memoryBank = accessOperationParams.m_ReadAccessParams.MemoryBank;
                readParams.length = (UInt16)accessOperationParams.m_ReadAccessParams.ByteCount;
                readParams.offset = (UInt16)accessOperationParams.m_ReadAccessParams.ByteOffset;
                readParams.accessPassword = accessOperationParams.m_ReadAccessParams.AccessPassword;
              }
              // Read passes lpTagData, the caller-supplied unmanaged buffer that the native side
              // fills with the tag data it reads.
              rfidStatus = RFID_Read(readerHandle, pTagID, nTagIDLength,
                  ref readParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);

              // The buffer is converted back to managed tag data only when a specific tag ID was
              // given and the call succeeded. Other outcomes leave tagData as the caller passed
              // it.
              if (string.Empty != tagID && RFIDResults.RFID_API_SUCCESS == rfidStatus)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
            {
              RECOMMISSION_ACCESS_PARAMS recommissionParams = new RECOMMISSION_ACCESS_PARAMS();
              // With null recommission parameters the kill password and opcode stay zero.
              if (null != accessOperationParams.m_RecommisionAccessParams)
              {
                recommissionParams.killPassword = accessOperationParams.m_RecommisionAccessParams.KillPassword;
                recommissionParams.opCode = accessOperationParams.m_RecommisionAccessParams.OpCode;
              }
              rfidStatus = RFID_Recommission(readerHandle, pTagID, nTagIDLength,
                  ref recommissionParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
            {
              // pMask stays IntPtr.Zero unless a non-zero mask length is supplied.
              BLOCK_PERMALOCK_ACCESS_PARAMS blockPermalockParams = new BLOCK_PERMALOCK_ACCESS_PARAMS();
              if (null != accessOperationParams.m_BlockPermalockAccessParams)
              {
                blockPermalockParams.accessPassword = accessOperationParams.m_BlockPermalockAccessParams.AccessPassword;
                blockPermalockParams.byteCount = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.ByteCount;
                blockPermalockParams.maskLength = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.MaskLength;
                blockPermalockParams.memoryBank = accessOperationParams.m_BlockPermalockAccessParams.MemoryBank;
                blockPermalockParams.byteOffset = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.ByteOffset;
                // ReadLock is converted to the single byte that the native structure holds.
                blockPermalockParams.readLock = Convert.ToByte(accessOperationParams.m_BlockPermalockAccessParams.ReadLock);
                // The mask buffer is allocated only for a non-zero maskLength. For example, a
                // maskLength of 4 copies 4 bytes of Mask into a 4-byte unmanaged block.
                if (0 != blockPermalockParams.maskLength)
                {
                  Byte[] Mask = new Byte[blockPermalockParams.maskLength];
                  Buffer.BlockCopy(accessOperationParams.m_BlockPermalockAccessParams.Mask, 0,
                      Mask, 0, (int)blockPermalockParams.maskLength);

                  blockPermalockParams.pMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte))
                      * (int)accessOperationParams.m_BlockPermalockAccessParams.MaskLength);
                  Marshal.Copy(Mask, 0, blockPermalockParams.pMask,
                      (int)blockPermalockParams.maskLength);
                }
              }

              rfidStatus = RFID_BlockPermalock(readerHandle, pTagID, nTagIDLength,
                  ref blockPermalockParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);
              // When no mask was allocated, pMask is IntPtr.Zero, and Marshal.FreeHGlobal does
              // nothing for IntPtr.Zero, so this unconditional free is correct on both paths.
              Marshal.FreeHGlobal(blockPermalockParams.pMask);

              // Block permalock also returns data through lpTagData, so it is converted under the
              // same condition as a read.
              if (string.Empty != tagID && RFIDResults.RFID_API_SUCCESS == rfidStatus)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
            {
              NXP_SET_EAS_PARAMS setEASParams = new NXP_SET_EAS_PARAMS();
              if (null != accessOperationParams.m_SetEASParams)
              {
                setEASParams.accessPassword = accessOperationParams.m_SetEASParams.AccessPassword;
                // The EAS flag is narrowed to the byte the native structure expects.
                setEASParams.EASState = Convert.ToByte(accessOperationParams.m_SetEASParams.SetEAS);
              }

              rfidStatus = RFID_NXPSetEAS(readerHandle, pTagID, nTagIDLength,
                  ref setEASParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
            {
              NXP_READ_PROTECT_PARAMS readProtectParams = new NXP_READ_PROTECT_PARAMS();
              if (null != accessOperationParams.m_ReadProtectParams)
              {
                readProtectParams.accessPassword = accessOperationParams.m_ReadProtectParams.AccessPassword;
              }
              rfidStatus = RFID_NXPReadProtect(readerHandle, pTagID, nTagIDLength,
                  ref readProtectParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
            {
              NXP_RESET_READ_PROTECT_PARAMS resetReadProtectParams = new NXP_RESET_READ_PROTECT_PARAMS();
              // Without parameters, the access password stays zero.
              if (null != accessOperationParams.m_ResetReadProtectParams)
              {
                resetReadProtectParams.accessPassword = accessOperationParams.m_ResetReadProtectParams.AccessPassword;
              }
              // This native call takes neither the tag ID nor the access filter. It gets only the
              // reader handle, the parameters and the antenna settings.
              rfidStatus = RFID_NXPResetReadProtect(readerHandle,
                  ref resetReadProtectParams,
                  antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
            {
              NXP_CHANGE_CONFIG_PARAMS changeConfigWordParams = new NXP_CHANGE_CONFIG_PARAMS();
              // Unlike the NXP cases above, this case reads m_NXPChangeConfigParams without a null
              // check, so a null member throws NullReferenceException.
              changeConfigWordParams.accessPassword = accessOperationParams.m_NXPChangeConfigParams.AccessPassword;
              changeConfigWordParams.ChangeConfigWord = accessOperationParams.m_NXPChangeConfigParams.NXPChangeConfigWord;

              rfidStatus = RFID_NXPChangeConfig(readerHandle, pTagID, nTagIDLength,
                  ref changeConfigWordParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);

              // Change-config returns the resulting data through lpTagData, so it is converted on
              // success when a tag ID was given.
              if (string.Empty != tagID && RFIDResults.RFID_API_SUCCESS == rfidStatus)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
            {
              FUJITSU_CHANGE_WORDLOCK_PARAMS changeWordLockParams = new FUJITSU_CHANGE_WORDLOCK_PARAMS();
              // The Fujitsu cases copy their fields as they are, without the UInt16 narrowing used
              // by the write and erase cases.
              changeWordLockParams.memoryBankName = accessOperationParams.m_ChangeWordLockParams.MemoryBank;
              changeWordLockParams.payloadAction = accessOperationParams.m_ChangeWordLockParams.PayloadAction;
              changeWordLockParams.payloadMask = accessOperationParams.m_ChangeWordLockParams.PayloadMask;
              changeWordLockParams.blockGroupPassword = accessOperationParams.m_ChangeWordLockParams.BlockGroupPassword;
              changeWordLockParams.byteOffset = accessOperationParams.m_ChangeWordLockParams.ByteOffset;

              rfidStatus = RFID_FujitsuChangeWordLock(readerHandle, pTagID, nTagIDLength,
                  ref changeWordLockParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
            {
              FUJITSU_CHANGE_BLOCKLOCK_PARAMS changeBlockLockParams = new FUJITSU_CHANGE_BLOCKLOCK_PARAMS();
              changeBlockLockParams.blockGroupOffset = accessOperationParams.m_ChangeBlockLockParams.BlockGroupOffset;
              changeBlockLockParams.blockGroupPassword = accessOperationParams.m_ChangeBlockLockParams.BlockGroupPassword;
              changeBlockLockParams.payloadAction = accessOperationParams.m_ChangeBlockLockParams.PayloadAction;
              changeBlockLockParams.payloadMask = accessOperationParams.m_ChangeBlockLockParams.PayloadMask;

              rfidStatus = RFID_FujitsuChangeBlockLock(readerHandle, pTagID, nTagIDLength,
                  ref changeBlockLockParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
            {
              FUJITSU_READ_BLOCKLOCK_PARAMS readBlockLockParams = new FUJITSU_READ_BLOCKLOCK_PARAMS();
              readBlockLockParams.blockGroupOffset = accessOperationParams.m_ReadBlockLockParams.BlockGroupOffset;

              rfidStatus = RFID_FujitsuReadBlockLock(readerHandle, pTagID, nTagIDLength,
                  ref readBlockLockParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);

              // Read-blocklock results come back through lpTagData and are converted only on
              // success with a non-empty tag ID.
              if (tagID != string.Empty && RFIDResults.RFID_API_SUCCESS == rfidStatus)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
            {
              FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS changeBlockOrAreaGroupPasswordParams = new FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS();
              changeBlockOrAreaGroupPasswordParams.blockOrAreaGroupOffset = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
              changeBlockOrAreaGroupPasswordParams.currentPassword = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
              changeBlockOrAreaGroupPasswordParams.newPassword = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.NewPassword;

              rfidStatus = RFID_FujitsuChangeBlockOrAreaGroupPassword(readerHandle, pTagID, nTagIDLength,
                  ref changeBlockOrAreaGroupPasswordParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
            {
              FUJITSU_BURST_WRITE_PARAMS burstWriteParams = new FUJITSU_BURST_WRITE_PARAMS();
              burstWriteParams.accessPassword = accessOperationParams.m_BurstWriteParams.AccessPassword;
              burstWriteParams.burstWriteDataLength = accessOperationParams.m_BurstWriteParams.BurstWriteDataLength;
              burstWriteParams.byteOffset = accessOperationParams.m_BurstWriteParams.ByteOffset;
              burstWriteParams.memoryBank = accessOperationParams.m_BurstWriteParams.MemoryBank;

              // The buffer is sized by burstWriteDataLength, and the bytes are copied straight
              // from BurstWriteData with no intermediate array. The source must hold at least that
              // many bytes, or Marshal.Copy throws.
              burstWriteParams.pBurstWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte))
                  * burstWriteParams.burstWriteDataLength);
              Marshal.Copy(accessOperationParams.m_BurstWriteParams.BurstWriteData, 0,
                  burstWriteParams.pBurstWriteData, (int)burstWriteParams.burstWriteDataLength);
              rfidStatus = RFID_FujitsuBurstWrite(readerHandle, pTagID, nTagIDLength,
                  ref burstWriteParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);
              // The burst data is freed after the call and before the result conversion, which
              // reads only lpTagData.
              Marshal.FreeHGlobal(burstWriteParams.pBurstWriteData);

              if (tagID != string.Empty && RFIDResults.RFID_API_SUCCESS == rfidStatus)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
            {
              FUJITSU_BURSTERASE_PARAMS burstEraseParams = new FUJITSU_BURSTERASE_PARAMS();
              burstEraseParams.accessPassword = accessOperationParams.m_BurstEraseParams.AccessPassword;
              burstEraseParams.burstEraseLength = accessOperationParams.m_BurstEraseParams.BurstEraseLength;
              burstEraseParams.byteOffset = accessOperationParams.m_BurstEraseParams.ByteOffset;
              burstEraseParams.memoryBank = accessOperationParams.m_BurstEraseParams.MemoryBank;
              // Burst erase carries no data buffer, only the offset, length, bank and password,
              // but it still returns results through lpTagData.
              rfidStatus = RFID_FujitsuBurstErase(readerHandle, pTagID, nTagIDLength,
                  ref burstEraseParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);

              if (RFIDResults.RFID_API_SUCCESS == rfidStatus && tagID != string.Empty)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
            {
              FUJITSU_AREA_READLOCK_PARAMS areaReadLockParams = new FUJITSU_AREA_READLOCK_PARAMS();
              areaReadLockParams.areaGroupOffset = accessOperationParams.m_AreaReadLockParams.AreaGroupOffset;
              areaReadLockParams.areaGroupPassword = accessOperationParams.m_AreaReadLockParams.AreaGroupPassword;
              areaReadLockParams.payloadAction = accessOperationParams.m_AreaReadLockParams.PayloadAction;
              areaReadLockParams.payloadMask = accessOperationParams.m_AreaReadLockParams.PayloadMask;

              rfidStatus = RFID_FujitsuAreaReadLock(readerHandle, pTagID, nTagIDLength,
                  ref areaReadLockParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
            {
              FUJITSU_AREA_WRITELOCK_PARAMS areaWriteLockParams = new FUJITSU_AREA_WRITELOCK_PARAMS();
              areaWriteLockParams.areaGroupOffset = accessOperationParams.m_AreaWriteLockParams.AreaGroupOffset;
              areaWriteLockParams.areaGroupPassword = accessOperationParams.m_AreaWriteLockParams.AreaGroupPassword;
              areaWriteLockParams.payloadAction = accessOperationParams.m_AreaWriteLockParams.PayloadAction;
              areaWriteLockParams.payloadMask = accessOperationParams.m_AreaWriteLockParams.PayloadMask;

              rfidStatus = RFID_FujitsuAreaWriteLock(readerHandle, pTagID, nTagIDLength,
                  ref areaWriteLockParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
            {
              FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS areaWriteLockWOPasswordParams = new FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS();
              areaWriteLockWOPasswordParams.areaGroupOffset = accessOperationParams.m_AreaWriteLockWOPasswordParams.AreaGroupOffset;
              areaWriteLockWOPasswordParams.payloadAction = accessOperationParams.m_AreaWriteLockWOPasswordParams.PayloadAction;

              rfidStatus = RFID_FujitsuAreaWriteLockWOPassword(readerHandle, pTagID, nTagIDLength,
                  ref areaWriteLockWOPasswordParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
            {
              IMPINJ_QT_READ_PARAMS qtReadParams = new IMPINJ_QT_READ_PARAMS();
              qtReadParams.accessPassword = accessOperationParams.m_ImpinjQTReadParams.AccessPassword;

              rfidStatus = RFID_ImpinjQTRead(
                  readerHandle, pTagID, nTagIDLength,
                  ref qtReadParams,
                  accessFilterPtr, antennaInfoPtr, lpTagData, rsvd);

              // QT read results land in lpTagData and are copied back under the usual success and
              // non-empty tag ID condition.
              if (RFIDResults.RFID_API_SUCCESS == rfidStatus && tagID != string.Empty)
              {
                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
              }
            }
            break;

          case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
            {
              IMPINJ_QT_WRITE_PARAMS qtWriteParams = new IMPINJ_QT_WRITE_PARAMS();
              qtWriteParams.accessPassword = accessOperationParams.m_ImpinjQTWriteParams.m_nAccessPassword;
              // QTPersist is narrowed to a byte, and the control data is written into the nested
              // qtData structure.
              qtWriteParams.qtPersist = Convert.ToByte(accessOperationParams.m_ImpinjQTWriteParams.QTPersist);
              qtWriteParams.qtData.qtControlData = accessOperationParams.m_ImpinjQTWriteParams.m_QTControlData;

              rfidStatus = RFID_ImpinjQTWrite(
                  readerHandle, pTagID, nTagIDLength,
                  ref qtWriteParams,
                  accessFilterPtr, antennaInfoPtr, rsvd);
            }
            break;

          // An operation code that has no case here returns a parameter error immediately, before
          // the cleanup section below runs.
          default:
            return RFIDResults.RFID_API_PARAM_ERROR;
        }
      }
      else
      {
        // The sequence run uses only the filter, antenna and trigger pointers. Its operations must
        // already have been registered on the reader by other code.
        rfidStatus = RFID_PerformAccessSequence(readerHandle, accessFilterPtr,
            antennaInfoPtr, triggerInfoPtr, rsvd);
      }

      // Cleanup frees the unmanaged buffers that the conversion helpers attached to the filter
      // structures. The conditions mirror when those buffers exist, so they must stay in step with
      // ConvertAccessFilterToPtr.
      if (accessFilter != null)
      {
        // Pattern B's buffers are freed only when the match pattern uses more than pattern A.
        if (accessFilter.MatchPattern != MATCH_PATTERN.A)
        {
          // A pattern buffer is freed only when it has a non-zero bit count and non-null data,
          // which matches the cases in which one was created.
          if (accessFilter.TagPatternB.TagPatternBitCount != 0
          && accessFilter.TagPatternB.TagPattern != null)
          {
            Marshal.FreeHGlobal(patternB.pTagPattern);
          }

          if (accessFilter.TagPatternB.TagMaskBitCount != 0
           && accessFilter.TagPatternB.TagMask != null)
          {
            Marshal.FreeHGlobal(patternB.pTagMask);
          }

          // The pattern B structure pointer is freed after its inner buffers, because those inner
          // pointers were read from patternB and not through this block.
          Marshal.FreeHGlobal(unManagedAccessFilter.lpTagPatternB);
        }

        // Pattern A is freed whenever a filter was given, using the same bit-count and null tests
        // that are applied to pattern B.
        if (accessFilter.TagPatternA.TagPatternBitCount != 0
            && accessFilter.TagPatternA.TagPattern != null)
        {
          Marshal.FreeHGlobal(patternA.pTagPattern);
        }

        if (accessFilter.TagPatternA.TagMaskBitCount != 0
              && accessFilter.TagPatternA.TagMask != null)
        {
          Marshal.FreeHGlobal(patternA.pTagMask);
        }

        // The pattern A structure is freed before the filter block itself, and both are freed
        // whenever accessFilter is not null.
        Marshal.FreeHGlobal(unManagedAccessFilter.lpTagPatternA);
        Marshal.FreeHGlobal(accessFilterPtr);
      }

      // The antenna list and the antenna structure pointer are freed only when antenna settings
      // were supplied, since a null antennaInfo leaves antennaInfoPtr at IntPtr.Zero.
      if (antennaInfo != null)
      {
        Marshal.FreeHGlobal(unManagedAntennaInfo.pAntennaList);
        Marshal.FreeHGlobal(antennaInfoPtr);
      }

      if (triggerInfo != null)
      {
        // The tag event report block is freed only when tag event reporting is enabled, since that
        // flag decides whether the block is present.
        if (triggerInfo.EnableTagEventReport)
        {
          Marshal.FreeHGlobal(unManagedTriggerInfo.lpTagEventReportInfo);
        }
        // The periodic start time pointer inside the start trigger is freed, and then the trigger
        // structure pointer itself.
        Marshal.FreeHGlobal(unManagedTriggerInfo.startTrigger.value.periodic.startTime);
        Marshal.FreeHGlobal(triggerInfoPtr);
      }

      // This uses the same empty-string test that guarded the allocation, so pTagID is freed only
      // if it was allocated.
      if (tagID != string.Empty)
      {
        Marshal.FreeHGlobal(pTagID);
      }

      // Native failures are returned as the native call reported them, and cleanup runs first on
      // every path except the unknown-code case.
      return rfidStatus;
    }

    /// <summary>
    /// Method to convert Access Operation specific Field Write Request from Managed to unmanged code
    /// </summary>
    /// <param name="readerHandle">reader handle</param>
    /// <param name="tagID">Tag ID</param>
    /// <param name="writeSpecificFieldAccessOperationParams">Write Specific Field Access Operation Params</param>
    /// <param name="writeFieldCode">Write Field Code</param>
    /// <param name="antennaInfo">Antenna Settings</param>
    /// <param name="rsvd">reserved</param>
    /// <returns>Success / Failure status</returns>
    internal static RFIDResults C1G2SpecificFieldWriteAccessOperation([In] IntPtr readerHandle, string tagID, ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams, WRITE_FIELD_CODE writeFieldCode,
    AntennaInfo antennaInfo,
    [In] IntPtr rsvd)
    {
      // Writes one well-known field of the tag. It uses the same tag ID packing and antenna
      // conversion as C1G2AccessOperation but no access filter or trigger.
      RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
      IntPtr antennaInfoPtr = IntPtr.Zero;
      IntPtr pTagID = IntPtr.Zero;
      ANTENNA_INFO unManagedAntennaInfo = new ANTENNA_INFO();

      // When antennaInfo is null, antennaInfoPtr keeps IntPtr.Zero and the antenna cleanup below
      // is skipped.
      ConvertAntennaInfoToUnmanagedType(antennaInfo, unManagedAntennaInfo, ref antennaInfoPtr);

      Byte[] TagIDByte = null;
      uint nTagIDLength = 0;
      // Four hex characters become two bytes per pass. For example, "30001234" yields the bytes
      // 0x30, 0x00, 0x12 and 0x34 with a length of 4.
      if (tagID != string.Empty)
      {
        TagIDByte = new Byte[tagID.Length / 2];
        for (int i = 0; i < (tagID.Length / 4); i++)
        {
          TagIDByte[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
          TagIDByte[2 * i + 1] = Convert.ToByte(tagID.Substring((i * 4) + 2, 2), 16);
        }

        pTagID = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)) * TagIDByte.Length);
        Marshal.Copy(TagIDByte, 0, pTagID, TagIDByte.Length);
        nTagIDLength = (uint)TagIDByte.Length;
      }

      WRITE_SPECIFIC_FIELD_ACCESS_PARAMS writeSpecificFieldParams =
          new WRITE_SPECIFIC_FIELD_ACCESS_PARAMS();
      // The length is narrowed to UInt16. The data copy, the allocation and Marshal.Copy below all
      // use this narrowed value.
      writeSpecificFieldParams.length = (UInt16)writeSpecificFieldAccessOperationParams.WriteDataLength;
      writeSpecificFieldParams.accessPassword = writeSpecificFieldAccessOperationParams.AccessPassword;

      // The first length bytes of WriteData are copied into a fresh array. A shorter source array
      // makes Buffer.BlockCopy throw.
      Byte[] writeData = new Byte[writeSpecificFieldParams.length];
      Buffer.BlockCopy(writeSpecificFieldAccessOperationParams.WriteData, 0,
     writeData, 0, (int)writeSpecificFieldParams.length);

      // The write data is allocated and copied before the switch, so that all three field writes
      // share one unmanaged buffer.
      writeSpecificFieldParams.pWriteData =
          Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte))
          * writeSpecificFieldParams.length);

      Marshal.Copy(writeData, 0, writeSpecificFieldParams.pWriteData,
          (int)writeSpecificFieldParams.length);

      // The field code picks the native function. The three calls take identical arguments and
      // differ only in which field is written.
      switch (writeFieldCode)
      {
        case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
          {
            rfidStatus = RFID_WriteTagID(readerHandle, pTagID, nTagIDLength,
                ref writeSpecificFieldParams, antennaInfoPtr, rsvd);
          }
          break;
        case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
          {
            rfidStatus = RFID_WriteKillPassword(readerHandle, pTagID, nTagIDLength,
                ref writeSpecificFieldParams, antennaInfoPtr, rsvd);
          }
          break;
        case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
          {
            rfidStatus = RFID_WriteAccessPassword(readerHandle, pTagID, nTagIDLength,
                ref writeSpecificFieldParams, antennaInfoPtr, rsvd);
          }
          break;

        // Any other field code returns a parameter error straight away, before the frees below.
        default:
          return RFIDResults.RFID_API_PARAM_ERROR;
      }

      // The shared write buffer is freed once the chosen native call has returned.
      Marshal.FreeHGlobal(writeSpecificFieldParams.pWriteData);

      // The antenna buffers are freed only when settings were given, matching the conversion at
      // the start of the method.
      if (antennaInfo != null)
      {
        Marshal.FreeHGlobal(unManagedAntennaInfo.pAntennaList);
        Marshal.FreeHGlobal(antennaInfoPtr);
      }

      // The packed tag ID was allocated only for a non-empty tagID, so it is freed under the same
      // condition.
      if (tagID != string.Empty)
      {
        Marshal.FreeHGlobal(pTagID);
      }

      // The native status is returned unchanged to the caller.
      return rfidStatus;
    }

    #endregion

  }
}
