/*
 * Wraps the reader library's native tag-access, field-write and connection calls, copying managed
 * parameter objects into unmanaged memory, calling the native function and releasing that memory
 * afterwards. ExecuteAccess marshals the access filter, trigger and antenna data through helper
 * methods and converts the hex tag ID to bytes. It then either dispatches a single operation
 * chosen by its operation code or runs the reader's stored access sequence. For operations that
 * return tag data, it fills the managed TagData from the native buffer only when a tag ID was
 * given and the call succeeded. WriteSpecificField reuses the same tag-ID and antenna steps for
 * three write targets, and Connect builds a connection-info block, with an optional
 * secure-settings block, for RFID_Connect.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;
using rfid.api;

internal partial class RfidNativeMethods
{
	/// <summary>
	/// Returns the native result code of whichever call it makes. tagDataPtr is a buffer the caller
	/// provides; the read-type native calls write into it, and FillTagData then converts it into
	/// tagData. The unmanaged blocks built here are released after the switch, so the order is:
	/// marshal everything, make one native call, then free.
	/// </summary>
	internal static RFIDResults ExecuteAccess([In] IntPtr readerHandle, string tagId, ref AccessOperationParams accessParams, AccessFilter accessFilter, AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, ref TagData tagData, [Out] [In] IntPtr tagDataPtr, [In] bool isUtcClockSupported, [In] IntPtr reserved)
	{
		// Starts as success; every branch that reaches a native call overwrites it with that
		// call's result.
		RFIDResults result = RFIDResults.RFID_API_SUCCESS;
		IntPtr lpAccessFilter = IntPtr.Zero;
		IntPtr lpAntennaInfo = IntPtr.Zero;
		IntPtr pTagId = IntPtr.Zero;
		IntPtr lpTriggerInfo = IntPtr.Zero;
		// These structs are locals of this method, not of the marshalling helpers, because the
		// release code at the end reads the inner pointers stored in them, such as
		// tagPatternAStruct.pTagPattern.
		AccessFilterNative accessFilterStruct = default(AccessFilterNative);
		AntennaList antennaInfoStruct = default(AntennaList);
		TriggerInfoNative triggerInfoStruct = default(TriggerInfoNative);
		TagPatternNative tagPatternAStruct = default(TagPatternNative);
		TagPatternNative tagPatternBStruct = default(TagPatternNative);
		// All three marshalling helpers run before the tag ID is converted and before any native
		// call, so their pointers are ready for whichever path is taken below.
		RfidNativeMethods.MarshalAccessFilter(accessFilter, ref lpAccessFilter, ref accessFilterStruct, ref tagPatternAStruct, ref tagPatternBStruct);
		RfidNativeMethods.MarshalTriggerInfo(triggerInfo, ref triggerInfoStruct, ref lpTriggerInfo);
		RfidNativeMethods.MarshalAntennaInfo(antennaInfo, ref antennaInfoStruct, ref lpAntennaInfo);
		byte[] tagIdBytes = null;
		uint tagIdLength = 0U;
		// An empty tagId means "any tag". pTagId stays zero, tagIdLength stays 0, and nothing is
		// freed for it at the end.
		if (tagId != string.Empty)
		{
			// The hex tag ID is packed into bytes, four hex characters (one 16-bit word) per loop
			// step. For example, "3000ABCD" gives 30 00 AB CD, and tagIdLength becomes 4. The value
			// passed as tagIdLength is this byte count, not a tag count.
			tagIdBytes = new byte[tagId.Length / 2];
			for (int tagIndex = 0; tagIndex < tagId.Length / 4; tagIndex++)
			{
				// Convert.ToByte with base 16 throws FormatException on a pair that is not hex,
				// for example "3G".
				tagIdBytes[2 * tagIndex] = Convert.ToByte(tagId.Substring(tagIndex * 4, 2), 16);
				tagIdBytes[2 * tagIndex + 1] = Convert.ToByte(tagId.Substring(tagIndex * 4 + 2, 2), 16);
			}
			// Marshal.SizeOf(typeof(byte)) is 1, so the block is exactly tagIdBytes.Length bytes.
			pTagId = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * tagIdBytes.Length);
			Marshal.Copy(tagIdBytes, 0, pTagId, tagIdBytes.Length);
			tagIdLength = (uint)tagIdBytes.Length;
		}
		// When an access sequence is being performed, the switch is skipped and only the filter,
		// antenna and trigger pointers are passed. The tag ID and the per-operation parameters are
		// not used on that path, and that path is the only one that uses the trigger info.
		if (!accessParams.isPerformingAccessSequence)
		{
			// Each case copies fields from its managed parameter object into a native struct on
			// the stack and passes that struct by ref.
			switch (accessParams.m_AccessOperationCode)
			{
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
			{
				BlockEraseAccess blockEraseParams = default(BlockEraseAccess);
				blockEraseParams.memoryBank = accessParams.m_BlockEraseAccessParams.MemoryBank;
				// ByteCount and ByteOffset are cast to ushort; in the default unchecked context a
				// value above 65535 wraps, e.g. 65536 becomes 0.
				blockEraseParams.length = (ushort)accessParams.m_BlockEraseAccessParams.ByteCount;
				blockEraseParams.offset = (ushort)accessParams.m_BlockEraseAccessParams.ByteOffset;
				blockEraseParams.accessPassword = accessParams.m_BlockEraseAccessParams.AccessPassword;
				result = RfidNativeMethods.RFID_BlockErase(readerHandle, pTagId, tagIdLength, ref blockEraseParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			// Plain write and block write build the same WriteAccess struct and differ only in
			// which native function receives it.
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
			{
				WriteAccess writeParams = default(WriteAccess);
				writeParams.memoryBank = accessParams.m_WriteAccessParams.MemoryBank;
				writeParams.length = (ushort)accessParams.m_WriteAccessParams.WriteDataLength;
				writeParams.offset = (ushort)accessParams.m_WriteAccessParams.ByteOffset;
				writeParams.accessPassword = accessParams.m_WriteAccessParams.AccessPassword;
				// Exactly WriteDataLength bytes are copied. Buffer.BlockCopy throws
				// ArgumentException if WriteData is shorter than that, and ArgumentNullException
				// if it is null.
				byte[] writeData = new byte[writeParams.length];
				Buffer.BlockCopy(accessParams.m_WriteAccessParams.WriteData, 0, writeData, 0, (int)writeParams.length);
				// The unmanaged copy of the write data is owned by this case and freed right after
				// whichever native write call returns, in both branches.
				writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessParams.m_WriteAccessParams.WriteDataLength);
				Marshal.Copy(writeData, 0, writeParams.pWriteData, (int)writeParams.length);
				// The block-write branch frees and breaks on its own, so the RFID_Write call below
				// runs only for ACCESS_OPERATION_WRITE.
				if (accessParams.m_AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE)
				{
					result = RfidNativeMethods.RFID_BlockWrite(readerHandle, pTagId, tagIdLength, ref writeParams, lpAccessFilter, lpAntennaInfo, reserved);
					Marshal.FreeHGlobal(writeParams.pWriteData);
					break;
				}
				result = RfidNativeMethods.RFID_Write(readerHandle, pTagId, tagIdLength, ref writeParams, lpAccessFilter, lpAntennaInfo, reserved);
				Marshal.FreeHGlobal(writeParams.pWriteData);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
			{
				KillAccess killParams = default(KillAccess);
				// The native field is named kilPassword and is filled from KillPassword.
				killParams.kilPassword = accessParams.m_KillAccessParams.KillPassword;
				result = RfidNativeMethods.RFID_Kill(readerHandle, pTagId, tagIdLength, ref killParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
			{
				LockAccess lockParams = default(LockAccess);
				lockParams.accessPassword = accessParams.m_LockAccessParams.AccessPassword;
				// Exactly five privilege entries are copied. LockPrivilege must have at least five
				// elements, or the indexing throws IndexOutOfRangeException.
				lockParams.privilege = new LOCK_PRIVILEGE[5];
				for (int j = 0; j < 5; j++)
				{
					lockParams.privilege[j] = accessParams.m_LockAccessParams.LockPrivilege[j];
				}
				result = RfidNativeMethods.RFID_Lock(readerHandle, pTagId, tagIdLength, ref lockParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
			{
				ReadAccess readParams = default(ReadAccess);
				// If the read parameters are null, the default struct, with all fields zero, is
				// still sent to the native read.
				if (accessParams.m_ReadAccessParams != null)
				{
					readParams.memoryBank = accessParams.m_ReadAccessParams.MemoryBank;
					readParams.length = (ushort)accessParams.m_ReadAccessParams.ByteCount;
					readParams.offset = (ushort)accessParams.m_ReadAccessParams.ByteOffset;
					readParams.accessPassword = accessParams.m_ReadAccessParams.AccessPassword;
				}
				result = RfidNativeMethods.RFID_Read(readerHandle, pTagId, tagIdLength, ref readParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				// Tag data is copied back only when a specific tag ID was given and the read
				// succeeded. With an empty tagId, tagData is left untouched by this method even on
				// success.
				if (string.Empty != tagId && result == RFIDResults.RFID_API_SUCCESS)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
			{
				RecommissionOperation recommissionParams = default(RecommissionOperation);
				// Null recommission parameters leave the kill password and op code at zero, and
				// the native call is still made.
				if (accessParams.m_RecommisionAccessParams != null)
				{
					recommissionParams.killPassword = accessParams.m_RecommisionAccessParams.KillPassword;
					recommissionParams.opCode = accessParams.m_RecommisionAccessParams.OpCode;
				}
				result = RfidNativeMethods.RFID_Recommission(readerHandle, pTagId, tagIdLength, ref recommissionParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
			{
				BlockPermalockAccess blockPermalockParams = default(BlockPermalockAccess);
				if (accessParams.m_BlockPermalockAccessParams != null)
				{
					blockPermalockParams.accessPassword = accessParams.m_BlockPermalockAccessParams.AccessPassword;
					blockPermalockParams.byteCount = (ushort)accessParams.m_BlockPermalockAccessParams.ByteCount;
					blockPermalockParams.maskLength = (ushort)accessParams.m_BlockPermalockAccessParams.MaskLength;
					blockPermalockParams.memoryBank = accessParams.m_BlockPermalockAccessParams.MemoryBank;
					blockPermalockParams.byteOffset = (ushort)accessParams.m_BlockPermalockAccessParams.ByteOffset;
					blockPermalockParams.readLock = Convert.ToByte(accessParams.m_BlockPermalockAccessParams.ReadLock);
					// The mask block is allocated only for a nonzero mask length; otherwise pMask
					// stays zero from the default struct.
					if (blockPermalockParams.maskLength != 0)
					{
						// MaskLength bytes are copied from Mask, so Mask must hold at least that
						// many bytes or Buffer.BlockCopy throws.
						byte[] mask = new byte[blockPermalockParams.maskLength];
						Buffer.BlockCopy(accessParams.m_BlockPermalockAccessParams.Mask, 0, mask, 0, (int)blockPermalockParams.maskLength);
						blockPermalockParams.pMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessParams.m_BlockPermalockAccessParams.MaskLength);
						Marshal.Copy(mask, 0, blockPermalockParams.pMask, (int)blockPermalockParams.maskLength);
					}
				}
				result = RfidNativeMethods.RFID_BlockPermalock(readerHandle, pTagId, tagIdLength, ref blockPermalockParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				// Marshal.FreeHGlobal does nothing for IntPtr.Zero, so this unconditional free is
				// harmless when no mask was allocated or the parameters were null.
				Marshal.FreeHGlobal(blockPermalockParams.pMask);
				if (string.Empty != tagId && result == RFIDResults.RFID_API_SUCCESS)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
			{
				EasStateAccess setEASParams = default(EasStateAccess);
				if (accessParams.m_SetEASParams != null)
				{
					setEASParams.accessPassword = accessParams.m_SetEASParams.AccessPassword;
					// Convert.ToByte narrows the value to the single byte the native struct holds;
					// a bool becomes 1 for true and 0 for false.
					setEASParams.EASState = Convert.ToByte(accessParams.m_SetEASParams.SetEAS);
				}
				result = RfidNativeMethods.RFID_NXPSetEAS(readerHandle, pTagId, tagIdLength, ref setEASParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
			{
				NxpReadProtectAccess readProtectParams = default(NxpReadProtectAccess);
				if (accessParams.m_ReadProtectParams != null)
				{
					readProtectParams.accessPassword = accessParams.m_ReadProtectParams.AccessPassword;
				}
				result = RfidNativeMethods.RFID_NXPReadProtect(readerHandle, pTagId, tagIdLength, ref readProtectParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
			{
				NxpResetReadProtectAccess resetReadProtectParams = default(NxpResetReadProtectAccess);
				if (accessParams.m_ResetReadProtectParams != null)
				{
					resetReadProtectParams.accessPassword = accessParams.m_ResetReadProtectParams.AccessPassword;
				}
				// This native call takes neither a tag ID nor an access filter, only the antenna
				// list.
				result = RfidNativeMethods.RFID_NXPResetReadProtect(readerHandle, ref resetReadProtectParams, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
			{
				ChangeConfigAccess changeConfigWordParams = default(ChangeConfigAccess);
				// Unlike the read, recommission, permalock and EAS cases, this case and the
				// Fujitsu and Impinj cases below read their parameter object without a null test.
				// A null object throws NullReferenceException before the native call.
				changeConfigWordParams.accessPassword = accessParams.m_NXPChangeConfigParams.AccessPassword;
				changeConfigWordParams.ChangeConfigWord = accessParams.m_NXPChangeConfigParams.NXPChangeConfigWord;
				// This call writes its result into tagDataPtr, which is copied into tagData under
				// the same tag-ID and success test as the read.
				result = RfidNativeMethods.RFID_NXPChangeConfig(readerHandle, pTagId, tagIdLength, ref changeConfigWordParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				if (string.Empty != tagId && result == RFIDResults.RFID_API_SUCCESS)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
			{
				FujitsuChangeWordLockAccess changeWordLockParams = default(FujitsuChangeWordLockAccess);
				changeWordLockParams.memoryBankName = accessParams.m_ChangeWordLockParams.MemoryBank;
				changeWordLockParams.payloadAction = accessParams.m_ChangeWordLockParams.PayloadAction;
				changeWordLockParams.payloadMask = accessParams.m_ChangeWordLockParams.PayloadMask;
				changeWordLockParams.blockGroupPassword = accessParams.m_ChangeWordLockParams.BlockGroupPassword;
				changeWordLockParams.byteOffset = accessParams.m_ChangeWordLockParams.ByteOffset;
				result = RfidNativeMethods.RFID_FujitsuChangeWordLock(readerHandle, pTagId, tagIdLength, ref changeWordLockParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
			{
				FujitsuChangeBlockLockAccess changeBlockLockParams = default(FujitsuChangeBlockLockAccess);
				changeBlockLockParams.blockGroupOffset = accessParams.m_ChangeBlockLockParams.BlockGroupOffset;
				changeBlockLockParams.blockGroupPassword = accessParams.m_ChangeBlockLockParams.BlockGroupPassword;
				changeBlockLockParams.payloadAction = accessParams.m_ChangeBlockLockParams.PayloadAction;
				changeBlockLockParams.payloadMask = accessParams.m_ChangeBlockLockParams.PayloadMask;
				result = RfidNativeMethods.RFID_FujitsuChangeBlockLock(readerHandle, pTagId, tagIdLength, ref changeBlockLockParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
			{
				FujitsuReadBlockLockAccess readBlockLockParams = default(FujitsuReadBlockLockAccess);
				readBlockLockParams.blockGroupOffset = accessParams.m_ReadBlockLockParams.BlockGroupOffset;
				result = RfidNativeMethods.RFID_FujitsuReadBlockLock(readerHandle, pTagId, tagIdLength, ref readBlockLockParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				if (tagId != string.Empty && result == RFIDResults.RFID_API_SUCCESS)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
			{
				ChangePasswordAccess changeBlockOrAreaGroupPasswordParams = default(ChangePasswordAccess);
				changeBlockOrAreaGroupPasswordParams.blockOrAreaGroupOffset = accessParams.m_ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
				changeBlockOrAreaGroupPasswordParams.currentPassword = accessParams.m_ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
				changeBlockOrAreaGroupPasswordParams.newPassword = accessParams.m_ChangeBlockOrAreaGroupPasswordParams.NewPassword;
				result = RfidNativeMethods.RFID_FujitsuChangeBlockOrAreaGroupPassword(readerHandle, pTagId, tagIdLength, ref changeBlockOrAreaGroupPasswordParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
			{
				BurstWriteAccess burstWriteParams = default(BurstWriteAccess);
				burstWriteParams.accessPassword = accessParams.m_BurstWriteParams.AccessPassword;
				burstWriteParams.burstWriteDataLength = accessParams.m_BurstWriteParams.BurstWriteDataLength;
				burstWriteParams.byteOffset = accessParams.m_BurstWriteParams.ByteOffset;
				burstWriteParams.memoryBank = accessParams.m_BurstWriteParams.MemoryBank;
				// The burst data is copied from BurstWriteData for burstWriteDataLength bytes.
				// Marshal.Copy throws if the array is shorter than that length.
				burstWriteParams.pBurstWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)burstWriteParams.burstWriteDataLength);
				Marshal.Copy(accessParams.m_BurstWriteParams.BurstWriteData, 0, burstWriteParams.pBurstWriteData, (int)burstWriteParams.burstWriteDataLength);
				result = RfidNativeMethods.RFID_FujitsuBurstWrite(readerHandle, pTagId, tagIdLength, ref burstWriteParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				// The data block is freed before FillTagData runs; FillTagData reads only
				// tagDataPtr, not the write data.
				Marshal.FreeHGlobal(burstWriteParams.pBurstWriteData);
				if (tagId != string.Empty && result == RFIDResults.RFID_API_SUCCESS)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
			{
				BurstEraseAccess burstEraseParams = default(BurstEraseAccess);
				burstEraseParams.accessPassword = accessParams.m_BurstEraseParams.AccessPassword;
				burstEraseParams.burstEraseLength = accessParams.m_BurstEraseParams.BurstEraseLength;
				burstEraseParams.byteOffset = accessParams.m_BurstEraseParams.ByteOffset;
				burstEraseParams.memoryBank = accessParams.m_BurstEraseParams.MemoryBank;
				result = RfidNativeMethods.RFID_FujitsuBurstErase(readerHandle, pTagId, tagIdLength, ref burstEraseParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				// This is the same test as in the other cases, written in the other order: success
				// and a non-empty tag ID.
				if (result == RFIDResults.RFID_API_SUCCESS && tagId != string.Empty)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
			{
				FujitsuAreaReadLockAccess areaReadLockParams = default(FujitsuAreaReadLockAccess);
				areaReadLockParams.areaGroupOffset = accessParams.m_AreaReadLockParams.AreaGroupOffset;
				areaReadLockParams.areaGroupPassword = accessParams.m_AreaReadLockParams.AreaGroupPassword;
				areaReadLockParams.payloadAction = accessParams.m_AreaReadLockParams.PayloadAction;
				areaReadLockParams.payloadMask = accessParams.m_AreaReadLockParams.PayloadMask;
				result = RfidNativeMethods.RFID_FujitsuAreaReadLock(readerHandle, pTagId, tagIdLength, ref areaReadLockParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
			{
				FujitsuAreaWriteLockAccess areaWriteLockParams = default(FujitsuAreaWriteLockAccess);
				areaWriteLockParams.areaGroupOffset = accessParams.m_AreaWriteLockParams.AreaGroupOffset;
				areaWriteLockParams.areaGroupPassword = accessParams.m_AreaWriteLockParams.AreaGroupPassword;
				areaWriteLockParams.payloadAction = accessParams.m_AreaWriteLockParams.PayloadAction;
				areaWriteLockParams.payloadMask = accessParams.m_AreaWriteLockParams.PayloadMask;
				result = RfidNativeMethods.RFID_FujitsuAreaWriteLock(readerHandle, pTagId, tagIdLength, ref areaWriteLockParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
			{
				// This variant carries no area group password, only the offset and payload action.
				FujitsuAreaWriteLockWoPasswordAccess areaWriteLockWOPasswordParams = default(FujitsuAreaWriteLockWoPasswordAccess);
				areaWriteLockWOPasswordParams.areaGroupOffset = accessParams.m_AreaWriteLockWOPasswordParams.AreaGroupOffset;
				areaWriteLockWOPasswordParams.payloadAction = accessParams.m_AreaWriteLockWOPasswordParams.PayloadAction;
				result = RfidNativeMethods.RFID_FujitsuAreaWriteLockWOPassword(readerHandle, pTagId, tagIdLength, ref areaWriteLockWOPasswordParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
			{
				QtReadAccess qtReadParams = default(QtReadAccess);
				// The native access password field is taken from the AccessPassword property.
				qtReadParams.accessPassword = accessParams.m_ImpinjQTReadParams.AccessPassword;
				result = RfidNativeMethods.RFID_ImpinjQTRead(readerHandle, pTagId, tagIdLength, ref qtReadParams, lpAccessFilter, lpAntennaInfo, tagDataPtr, reserved);
				if (result == RFIDResults.RFID_API_SUCCESS && tagId != string.Empty)
				{
					RfidNativeMethods.FillTagData(tagDataPtr, tagData, isUtcClockSupported);
				}
				break;
			}
			case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
			{
				QtWriteAccess qtWriteParams = default(QtWriteAccess);
				qtWriteParams.accessPassword = accessParams.m_ImpinjQTWriteParams.AccessPassword;
				qtWriteParams.qtPersist = Convert.ToByte(accessParams.m_ImpinjQTWriteParams.QTPersist);
				// Only qtControlData is set inside the nested qtData struct; its other fields stay
				// at their default values.
				qtWriteParams.qtData.qtControlData = accessParams.m_ImpinjQTWriteParams.QTControlData;
				result = RfidNativeMethods.RFID_ImpinjQTWrite(readerHandle, pTagId, tagIdLength, ref qtWriteParams, lpAccessFilter, lpAntennaInfo, reserved);
				break;
			}
			default:
				// An unrecognised operation code returns a parameter error without calling any
				// native function.
				return RFIDResults.RFID_API_PARAM_ERROR;
			}
		}
		else
		{
			// The trigger pointer is passed only here, for the stored access sequence.
			result = RfidNativeMethods.RFID_PerformAccessSequence(readerHandle, lpAccessFilter, lpAntennaInfo, lpTriggerInfo, reserved);
		}
		// The release steps repeat the allocation tests in MarshalAccessFilter. Pattern and mask
		// blocks are freed only under the same bit-count and non-null tests, while the A pattern
		// struct and the filter block are freed whenever a filter was given, because
		// MarshalAccessFilter allocates them for every non-null filter.
		if (accessFilter != null)
		{
			// The B pattern blocks exist only when MatchPattern is not A, so they are released
			// only under that test.
			if (accessFilter.MatchPattern != MATCH_PATTERN.A)
			{
				if (accessFilter.TagPatternB.TagPatternBitCount != 0U && accessFilter.TagPatternB.TagPattern != null)
				{
					Marshal.FreeHGlobal(tagPatternBStruct.pTagPattern);
				}
				if (accessFilter.TagPatternB.TagMaskBitCount != 0U && accessFilter.TagPatternB.TagMask != null)
				{
					Marshal.FreeHGlobal(tagPatternBStruct.pTagMask);
				}
				Marshal.FreeHGlobal(accessFilterStruct.lpTagPatternB);
			}
			if (accessFilter.TagPatternA.TagPatternBitCount != 0U && accessFilter.TagPatternA.TagPattern != null)
			{
				Marshal.FreeHGlobal(tagPatternAStruct.pTagPattern);
			}
			if (accessFilter.TagPatternA.TagMaskBitCount != 0U && accessFilter.TagPatternA.TagMask != null)
			{
				Marshal.FreeHGlobal(tagPatternAStruct.pTagMask);
			}
			Marshal.FreeHGlobal(accessFilterStruct.lpTagPatternA);
			Marshal.FreeHGlobal(lpAccessFilter);
		}
		if (antennaInfo != null)
		{
			// FreeAntennaInfo receives both the struct filled by MarshalAntennaInfo and the outer
			// pointer.
			FreeAntennaInfo(antennaInfoStruct, lpAntennaInfo);
		}
		if (triggerInfo != null)
		{
			FreeTriggerInfo(triggerInfoStruct, lpTriggerInfo);
		}
		// pTagId is allocated only for a non-empty tagId, so the same test guards the free.
		if (tagId != string.Empty)
		{
			Marshal.FreeHGlobal(pTagId);
		}
		return result;
	}

	/// <summary>
	/// Converts the tag ID and marshals the antenna list in the same way as ExecuteAccess, but
	/// takes no access filter or trigger. It builds one WriteDataAccess struct and sends it to one
	/// of three native field-write functions chosen by fieldCode.
	/// </summary>
	internal static RFIDResults WriteSpecificField([In] IntPtr readerHandle, string tagId, ref TagAccess.WriteSpecificFieldAccessParams writeParams, WRITE_FIELD_CODE fieldCode, AntennaInfo antennaInfo, [In] IntPtr reserved)
	{
		RFIDResults result = RFIDResults.RFID_API_SUCCESS;
		IntPtr lpAntennaInfo = IntPtr.Zero;
		IntPtr pTagId = IntPtr.Zero;
		AntennaList antennaInfoStruct = default(AntennaList);
		RfidNativeMethods.MarshalAntennaInfo(antennaInfo, ref antennaInfoStruct, ref lpAntennaInfo);
		byte[] tagIdBytes = null;
		uint tagIdLength = 0U;
		if (tagId != string.Empty)
		{
			tagIdBytes = new byte[tagId.Length / 2];
			for (int tagIndex = 0; tagIndex < tagId.Length / 4; tagIndex++)
			{
				tagIdBytes[2 * tagIndex] = Convert.ToByte(tagId.Substring(tagIndex * 4, 2), 16);
				tagIdBytes[2 * tagIndex + 1] = Convert.ToByte(tagId.Substring(tagIndex * 4 + 2, 2), 16);
			}
			pTagId = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * tagIdBytes.Length);
			Marshal.Copy(tagIdBytes, 0, pTagId, tagIdBytes.Length);
			tagIdLength = (uint)tagIdBytes.Length;
		}
		// Only the length and the access password are set; the other fields of WriteDataAccess
		// keep their default values, and the target field is chosen by fieldCode.
		WriteDataAccess writeFieldParams = new WriteDataAccess
		{
			length = (ushort)writeParams.WriteDataLength,
			accessPassword = writeParams.AccessPassword
		};
		byte[] writeData = new byte[writeFieldParams.length];
		// WriteData must hold at least WriteDataLength bytes, or Buffer.BlockCopy throws
		// ArgumentException.
		Buffer.BlockCopy(writeParams.WriteData, 0, writeData, 0, (int)writeFieldParams.length);
		writeFieldParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * writeFieldParams.length);
		Marshal.Copy(writeData, 0, writeFieldParams.pWriteData, (int)writeFieldParams.length);
		switch (fieldCode)
		{
		case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
			result = RfidNativeMethods.RFID_WriteTagID(readerHandle, pTagId, tagIdLength, ref writeFieldParams, lpAntennaInfo, reserved);
			break;
		case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
			result = RfidNativeMethods.RFID_WriteKillPassword(readerHandle, pTagId, tagIdLength, ref writeFieldParams, lpAntennaInfo, reserved);
			break;
		case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
			result = RfidNativeMethods.RFID_WriteAccessPassword(readerHandle, pTagId, tagIdLength, ref writeFieldParams, lpAntennaInfo, reserved);
			break;
		default:
			return RFIDResults.RFID_API_PARAM_ERROR;
		}
		// The write-data block is freed after the native call returns, whichever of the three
		// functions was called.
		Marshal.FreeHGlobal(writeFieldParams.pWriteData);
		if (antennaInfo != null)
		{
			FreeAntennaInfo(antennaInfoStruct, lpAntennaInfo);
		}
		if (tagId != string.Empty)
		{
			Marshal.FreeHGlobal(pTagId);
		}
		return result;
	}

	/// <summary>
	/// Builds the unmanaged AccessFilterNative for an access filter. On a null filter it returns with
	/// lpAccessFilter still zero, and the native calls receive zero for "no filter". Every pointer
	/// written into the ref structs is later freed by ExecuteAccess, so the allocation conditions
	/// here and the free conditions there must stay in step.
	/// </summary>
	private static void MarshalAccessFilter(AccessFilter accessFilter, ref IntPtr lpAccessFilter, ref AccessFilterNative filterStruct, ref TagPatternNative tagPatternA, ref TagPatternNative tagPatternB)
	{
		if (accessFilter == null)
		{
			return;
		}
		tagPatternA.memoryBank = accessFilter.TagPatternA.MemoryBank;
		tagPatternA.bitOffset = (ushort)accessFilter.TagPatternA.BitOffset;
		tagPatternA.tagPatternBitCount = (ushort)accessFilter.TagPatternA.TagPatternBitCount;
		tagPatternA.tagMaskBitCount = (ushort)accessFilter.TagPatternA.TagMaskBitCount;
		// Pattern bytes are sent only when the bit count is nonzero and the array is present. The
		// mask is tested only inside this branch, so a mask is never sent for pattern A without a
		// pattern.
		if (accessFilter.TagPatternA.TagPatternBitCount != 0U && accessFilter.TagPatternA.TagPattern != null)
		{
			byte[] lpTagPatternA = new byte[accessFilter.TagPatternA.TagPattern.Length];
			accessFilter.TagPatternA.TagPattern.CopyTo(lpTagPatternA, 0);
			// The block is sized by the bit count, one byte per bit, so a 96-bit pattern gets a
			// 96-byte block. The copy below writes only (96 + 7) / 8 = 12 bytes into it.
			tagPatternA.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagPatternBitCount);
			// (bits + 7) / 8 rounds up to whole bytes: 12 bits gives 19 / 8 = 2 bytes, 16 bits
			// gives 2, and 17 bits gives 3. TagPattern must hold at least that many bytes.
			Marshal.Copy(lpTagPatternA, 0, tagPatternA.pTagPattern, (int)(tagPatternA.tagPatternBitCount + 7) / 8);
			if (accessFilter.TagPatternA.TagMaskBitCount != 0U && accessFilter.TagPatternA.TagMask != null)
			{
				byte[] lpTagMaskA = new byte[accessFilter.TagPatternA.TagMask.Length];
				accessFilter.TagPatternA.TagMask.CopyTo(lpTagMaskA, 0);
				tagPatternA.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagMaskBitCount);
				Marshal.Copy(lpTagMaskA, 0, tagPatternA.pTagMask, (int)(tagPatternA.tagMaskBitCount + 7) / 8);
			}
		}
		else
		{
			// This zero is replaced below, because the A pattern struct is marshalled for every
			// non-null filter.
			filterStruct.lpTagPatternA = IntPtr.Zero;
		}
		if (accessFilter.MatchPattern != MATCH_PATTERN.A)
		{
			// The cast keeps the numeric value, so each managed MATCH_PATTERN maps to the
			// FILTER_MATCH_PATTERN with the same number.
			filterStruct.matchPattern = (FILTER_MATCH_PATTERN)accessFilter.MatchPattern;
			tagPatternB.memoryBank = accessFilter.TagPatternB.MemoryBank;
			tagPatternB.bitOffset = (ushort)accessFilter.TagPatternB.BitOffset;
			tagPatternB.tagPatternBitCount = (ushort)accessFilter.TagPatternB.TagPatternBitCount;
			if (accessFilter.TagPatternB.TagPatternBitCount != 0U && accessFilter.TagPatternB.TagPattern != null)
			{
				byte[] lpTagPatternB = new byte[accessFilter.TagPatternB.TagPattern.Length];
				accessFilter.TagPatternB.TagPattern.CopyTo(lpTagPatternB, 0);
				tagPatternB.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternB.TagPatternBitCount);
				Marshal.Copy(lpTagPatternB, 0, tagPatternB.pTagPattern, (int)(tagPatternB.tagPatternBitCount + 7) / 8);
				// The B mask bit count is set only when a B pattern is present; otherwise it stays
				// zero in the struct.
				tagPatternB.tagMaskBitCount = (ushort)accessFilter.TagPatternB.TagMaskBitCount;
				if (accessFilter.TagPatternB.TagMaskBitCount != 0U && accessFilter.TagPatternB.TagMask != null)
				{
					byte[] lpTagMaskB = new byte[accessFilter.TagPatternB.TagMask.Length];
					accessFilter.TagPatternB.TagMask.CopyTo(lpTagMaskB, 0);
					// Unlike pattern A, the B mask block is sized in bytes rounded up, e.g. 12
					// bits gives a 2-byte block.
					tagPatternB.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(accessFilter.TagPatternB.TagMaskBitCount + 7U) / 8);
					Marshal.Copy(lpTagMaskB, 0, tagPatternB.pTagMask, (int)(tagPatternB.tagMaskBitCount + 7) / 8);
				}
			}
			else
			{
				filterStruct.lpTagPatternB = IntPtr.Zero;
			}
		}
		else
		{
			// A filter on pattern A alone is sent as A_AND_NOTB with no B pattern block, so
			// lpTagPatternB stays zero.
			filterStruct.matchPattern = FILTER_MATCH_PATTERN.A_AND_NOTB;
		}
		// The A pattern struct is copied into its own block only now, after pTagPattern and
		// pTagMask hold their final values, because StructureToPtr copies the values as they are
		// at the time of the call.
		filterStruct.lpTagPatternA = Marshal.AllocHGlobal(Marshal.SizeOf<TagPatternNative>(tagPatternA));
		Marshal.StructureToPtr<TagPatternNative>(tagPatternA, filterStruct.lpTagPatternA, false);
		if (accessFilter.MatchPattern != MATCH_PATTERN.A)
		{
			// The B block is created under the same MatchPattern test that guards its release in
			// ExecuteAccess.
			filterStruct.lpTagPatternB = Marshal.AllocHGlobal(Marshal.SizeOf<TagPatternNative>(tagPatternB));
			Marshal.StructureToPtr<TagPatternNative>(tagPatternB, filterStruct.lpTagPatternB, false);
		}
		// The RSSI range block is allocated only when UseRSSIRangeFilter is set. Otherwise the
		// pointer stays zero from default(AccessFilterNative).
		if (accessFilter.UseRSSIRangeFilter)
		{
			PeakRssiRange rssiRange = default(PeakRssiRange);
			rssiRange.matchRange = accessFilter.RssiRangeFilter.MatchRange;
			rssiRange.peakRSSILowerLimit = accessFilter.RssiRangeFilter.PeakRSSILowerLimit;
			rssiRange.peakRSSIUpperLimit = accessFilter.RssiRangeFilter.PeakRSSIUpperLimit;
			filterStruct.lpRSSIRangeFilter = Marshal.AllocHGlobal(Marshal.SizeOf<PeakRssiRange>(rssiRange));
			Marshal.StructureToPtr<PeakRssiRange>(rssiRange, filterStruct.lpRSSIRangeFilter, false);
		}
		// The outer filter block is written last, after the A, B and RSSI pointers are stored in
		// filterStruct. A pointer assigned after this copy would not reach the native block.
		lpAccessFilter = Marshal.AllocHGlobal(Marshal.SizeOf<AccessFilterNative>(filterStruct));
		Marshal.StructureToPtr<AccessFilterNative>(filterStruct, lpAccessFilter, false);
	}

	internal static RFIDResults ClearReaderStats([In] IntPtr readerHandle)
	{
		// Passes the handle straight to the native call without any marshalling.
		return RfidNativeMethods.RFID_ClearReaderStats(readerHandle);
	}

	/// <summary>
	/// Copies all bytes of the UTF-16 character array, two per character. For example, "AB"
	/// yields 41 00 42 00.
	/// </summary>
	internal static byte[] StringToBytes(string value)
	{
		// A null value throws NullReferenceException. The byte order is the in-memory char layout,
		// which puts the low byte first on little-endian machines.
		byte[] temp = new byte[value.Length * sizeof(char)];
		Buffer.BlockCopy(value.ToCharArray(), 0, temp, 0, temp.Length);
		return temp;
	}

	/// <summary>
	/// On success RFID_Connect writes the new handle into readerHandle. The secure-settings block
	/// is built only for a non-null secure object with SecureMode set; otherwise
	/// connInfoStruct.secureConnectionInfo stays zero.
	/// </summary>
	internal static RFIDResults Connect([In] ref IntPtr readerHandle, [In] string hostName, [In] uint port, [In] uint timeout, [In] IntPtr reserved, [In] ref SecureConnectionInfo secureConnectionInfo)
	{
		IntPtr lpConnInfo = IntPtr.Zero;
		ConnectionInfoNative connInfoStruct = default(ConnectionInfoNative);
		SecureConnectionSettings secureConnectionInfoStruct = default(SecureConnectionSettings);
		// The version field is set to RFID_API3_5_5 on every connect, secure or not.
		connInfoStruct.version = RFID_VERSION.RFID_API3_5_5;
		if (secureConnectionInfo != null && secureConnectionInfo.SecureMode)
		{
			// Inside this branch SecureMode is true, so secureMode is always 1 here.
			secureConnectionInfoStruct.secureMode = (secureConnectionInfo.SecureMode ? (byte)1 : (byte)0);
			secureConnectionInfoStruct.validatePeerCert = ((byte)(secureConnectionInfo.ValidatePeerCert ? 1 : 0));
			secureConnectionInfoStruct.sizeCertBuff = (uint)secureConnectionInfo.ClientCertBuff.Length;
			// Each block is sized by the string's character count. Encoding.ASCII yields one byte
			// per character, turning non-ASCII characters into '?', so the byte count matches. No
			// terminating zero is added; the size field carries the length.
			secureConnectionInfoStruct.clientCertBuff = Marshal.AllocHGlobal(secureConnectionInfo.ClientCertBuff.Length);
			Marshal.Copy(Encoding.ASCII.GetBytes(secureConnectionInfo.ClientCertBuff), 0, secureConnectionInfoStruct.clientCertBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.ClientCertBuff.Length);
			secureConnectionInfoStruct.sizeKeyBuff = (uint)secureConnectionInfo.ClientKeyBuff.Length;
			secureConnectionInfoStruct.clientKeyBuff = Marshal.AllocHGlobal(secureConnectionInfo.ClientKeyBuff.Length);
			Marshal.Copy(Encoding.ASCII.GetBytes(secureConnectionInfo.ClientKeyBuff), 0, secureConnectionInfoStruct.clientKeyBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.ClientKeyBuff.Length);
			secureConnectionInfoStruct.sizePhraseBuff = (uint)secureConnectionInfo.PhraseBuff.Length;
			secureConnectionInfoStruct.phraseBuff = Marshal.AllocHGlobal(secureConnectionInfo.PhraseBuff.Length);
			Marshal.Copy(Encoding.ASCII.GetBytes(secureConnectionInfo.PhraseBuff), 0, secureConnectionInfoStruct.phraseBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.PhraseBuff.Length);
			secureConnectionInfoStruct.sizeRootCertBuff = (uint)secureConnectionInfo.RootCertBuff.Length;
			secureConnectionInfoStruct.rootCertBuff = Marshal.AllocHGlobal(secureConnectionInfo.RootCertBuff.Length);
			Marshal.Copy(Encoding.ASCII.GetBytes(secureConnectionInfo.RootCertBuff), 0, secureConnectionInfoStruct.rootCertBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.RootCertBuff.Length);
			secureConnectionInfoStruct.connStatus = secureConnectionInfo.ConnStatus;
			// The secure struct is marshalled after all four buffer pointers are set, because
			// StructureToPtr copies the values as they are at the time of the call.
			connInfoStruct.secureConnectionInfo = Marshal.AllocHGlobal(Marshal.SizeOf<SecureConnectionSettings>(secureConnectionInfoStruct));
			Marshal.StructureToPtr<SecureConnectionSettings>(secureConnectionInfoStruct, connInfoStruct.secureConnectionInfo, false);
		}
		// The connection-info block is written only after secureConnectionInfo has its final
		// value, for the same reason.
		lpConnInfo = Marshal.AllocHGlobal(Marshal.SizeOf<ConnectionInfoNative>(connInfoStruct));
		Marshal.StructureToPtr<ConnectionInfoNative>(connInfoStruct, lpConnInfo, false);
		RFIDResults result = RfidNativeMethods.RFID_Connect(ref readerHandle, hostName, port, timeout, lpConnInfo);
		// The same test as the allocation guards the frees, so the buffers are released only when
		// they were created.
		if (secureConnectionInfo != null && secureConnectionInfo.SecureMode)
		{
			Marshal.FreeHGlobal(secureConnectionInfoStruct.clientCertBuff);
			Marshal.FreeHGlobal(secureConnectionInfoStruct.clientKeyBuff);
			Marshal.FreeHGlobal(secureConnectionInfoStruct.phraseBuff);
			Marshal.FreeHGlobal(secureConnectionInfoStruct.rootCertBuff);
			Marshal.FreeHGlobal(connInfoStruct.secureConnectionInfo);
		}
		// lpConnInfo is allocated on every call, so it is freed unconditionally after RFID_Connect
		// returns.
		Marshal.FreeHGlobal(lpConnInfo);
		return result;
	}

	internal static RFIDResults Reconnect([In] IntPtr readerHandle)
	{
		// Passes the existing handle to the native reconnect call unchanged.
		return RfidNativeMethods.RFID_Reconnect(readerHandle);
	}
}
