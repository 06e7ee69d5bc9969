/*
 * Builds reader-side access configuration and pushes each piece through ngeApi as a numbered
 * parameter: access criteria from a tag ID, an access filter or a post filter, a select on the EPC
 * bank, per-antenna inventory operations and a read access step. WriteWait ties these together in
 * order: it validates its input, writes the tag-ID criteria, then an optional password step and
 * the write step, then a select, then an inventory operation and access binding for each antenna,
 * and finally sets a one-attempt stop trigger, starts, and waits for the matching tag. Every
 * criteria writer here uses parameter index 897, so each new criteria replaces the previous one.
 * The helpers that return an index or a mask return the value they computed whether or not the
 * reader accepted the write.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Zebra.NGE.API;
using rfid.api;
using MEMORY_BANK = rfid.api.MEMORY_BANK;
using PostFilter = rfid.api.PostFilter;
using TagData = rfid.api.TagData;

internal partial class ReaderController {
	/// <summary>
	/// Always reports success. An exception thrown by ngeApi.PurgeQueue is not caught here, so it
	/// reaches the caller instead of being mapped to a result code.
	/// </summary>
	public RFIDResults PurgeQueue() {
		ngeApi.PurgeQueue();
		return RFIDResults.RFID_API_SUCCESS;
	}
	/// <summary>
	/// Builds one read access operation and writes it at parameter index 768 plus an offset. The
	/// offset is 1, or 2 when a password step comes first. Returns the mapped reader error if the
	/// write fails, otherwise success.
	/// </summary>
	private RFIDResults ConfigureReadAccess(TagAccess.ReadAccessParams readAccessParams, Boolean usePassword, uint criteriaIndex, ushort stopCount = 1) {
		rfid.api.RFIDResults result = rfid.api.RFIDResults.RFID_API_SUCCESS;
		// The expected sequence count restarts at zero on every call. It then counts the password
		// step, if there is one, and the read step once it has been written.
		ngeApi.ExpectedSeqCount = 0;
		int accessOpOffset = 1;
		if (usePassword) {
			accessOpOffset++;
			ngeApi.ExpectedSeqCount++;
		}
		AccessOperations accessOperation = new AccessOperations();
		accessOperation.Enabled = 1;
		accessOperation.AccessOpType = 1;
		accessOperation.ReadStruct.membank = Convert.ToByte(readAccessParams.MemoryBank);
		// Integer division turns the byte offset into a word pointer, so an odd offset is rounded
		// down; for example ByteOffset 5 gives wordPointer 2.
		accessOperation.ReadStruct.wordPointer = Convert.ToUInt16(readAccessParams.ByteOffset / 2);
		// A ByteCount of 0 means the whole bank by default: reserved 8 bytes, EPC 16, TID 12, user
		// 64. Any other bank keeps 0, which gives a word count of 0 below.
		if (readAccessParams.ByteCount == 0) {
			switch (readAccessParams.MemoryBank) {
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
		// This line runs before the try block. A ByteCount above 511 makes Convert.ToByte throw an
		// OverflowException that reaches the caller rather than becoming PARAM_ERROR.
		accessOperation.ReadStruct.wordCount = Convert.ToByte(readAccessParams.ByteCount / 2);
		accessOperation.ReadStruct.wordCountExpected = Convert.ToByte(readAccessParams.ByteCount / 2);
		accessOperation.AccessCriteriaIdx = Convert.ToByte(criteriaIndex);
		accessOperation.AccessStopCount = stopCount;
		accessOperation.accessStruct.password = readAccessParams.AccessPassword;
		// With no password, paramIndex is 769 and ExpectedSeqCount ends at 1. With a password,
		// paramIndex is 770 and the count ends at 2.
		ushort paramIndex = (ushort)(768 + accessOpOffset);
		try {
			ngeApi.Commands.NGE_setParam(paramIndex, accessOperation);
			// The count grows only after the reader has accepted the parameter, so a failed write
			// leaves it covering the password step alone.
			ngeApi.ExpectedSeqCount++;
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			// Reader failures are mapped to their result code. Any other exception is reported as
			// PARAM_ERROR and logged with its message.
			result = MapConnectionStatus(ex.Result);
			logger.Error("ConfigureReadAccessParams failed: " + result.ToString("f"));
		} catch (Exception ex) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			logger.Error("ConfigureReadAccessParams failed: " + ex.Message);
		}
		return result;
	}
	/// <summary>
	/// Writes an inventory operation into the slot numbered by the antenna ID, using sel 1, session
	/// 0, target 0 and initQ 6. Returns the antenna ID as the operation index even when the reader
	/// rejects the write. Only OperationFailureException is caught here; other exceptions
	/// propagate.
	/// </summary>
	private ushort ConfigureInventoryTargetA(ushort antennaId) {
		ushort operationIndex = 0;
		try {
			operationIndex = antennaId;
			InventoryOperation operation = new InventoryOperation();
			operation.enable = 1;
			operation.protocol = 1;
			operation.configInfo.sel = 1;
			operation.configInfo.session = 0;
			operation.configInfo.target = 0;
			operation.configInfo.initQ = 6;

			ngeApi.Params.InventoryOperation.Set(operationIndex, operation);
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return operationIndex;
		}
		return operationIndex;
	}
	/// <summary>
	/// Writes a caller-built inventory operation into the slot numbered by the antenna ID. It
	/// catches every exception and still returns the antenna ID, so the caller cannot tell whether
	/// the write succeeded.
	/// </summary>
	private ushort SetInventoryOperation(ushort antennaId, InventoryOperation operation) {
		ushort operationIndex = 0;
		try {
			operationIndex = antennaId;
			ngeApi.Params.InventoryOperation.Set(operationIndex, operation);
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return operationIndex;
		} catch (Exception) {
			return operationIndex;
		}
		return operationIndex;
	}
	/// <summary>
	/// Identical to ConfigureInventoryTargetA except that configInfo.target is 2. Callers choose
	/// between the two by which method they call.
	/// </summary>
	private ushort ConfigureInventoryTargetB(ushort antennaId) {
		ushort operationIndex = 0;
		try {
			operationIndex = antennaId;
			InventoryOperation operation = new InventoryOperation();
			operation.enable = 1;
			operation.protocol = 1;
			operation.configInfo.sel = 1;
			operation.configInfo.session = 0;
			operation.configInfo.target = 2;
			operation.configInfo.initQ = 6;


			ngeApi.Params.InventoryOperation.Set(operationIndex, operation);
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return operationIndex;
		}
		return operationIndex;
	}
	/// <summary>
	/// Turns a hex tag ID into an EPC-bank access criteria and writes it at index 897. Always
	/// returns 1, including for a null or empty ID, when nothing is written.
	/// </summary>
	private uint SetTagIdCriteria(string tagId) {
		uint criteriaIndex = 1;
		try {
			if (!string.IsNullOrEmpty(tagId)) {
				byte[] tagBytes = null;
				uint tagLength = 0;
				if (tagId != string.Empty) {
					tagBytes = new byte[tagId.Length / 2];
					// Each group of four hex characters becomes two bytes, high byte first.
					// "A1B2C3D4" gives A1 B2 C3 D4. With 6 characters the array has 3 bytes but
					// only one group is read, so the last byte stays 0. Non-hex text throws a
					// FormatException, which is not caught by this method.
					for (int word = 0; word < tagId.Length / 4; word++) {
						tagBytes[2 * word] = Convert.ToByte(tagId.Substring(word * 4, 2), 16); // MSB at byteOffset   
						tagBytes[(2 * word) + 1] = Convert.ToByte(tagId.Substring((word * 4) + 2, 2), 16); // LSB at byteOffset + 1   
					}
					tagLength = (uint)tagBytes.Length;
				}
				AccessCriteria criteria = new AccessCriteria();
				criteria.Filter1 = new CriteriaFilter();
				criteria.Enabled = Convert.ToByte(1);
				criteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
				// A 12-byte EPC gives a word count of 6. Word pointer 2 is the same start as bit
				// 32 used by the select in ConfigureSelectOperation.
				criteria.Filter1.WordCount = Convert.ToByte(tagLength / 2);
				criteria.Filter1.WordPointer = 2; // Passing filter parameters of EPC memory bank
				criteria.Filter1.Match_NonMatch = 1;
				// The array is filled with 0xFF, but only its first tagLength bytes are read into
				// words. The mask therefore has one all-ones word for each pattern word, so every
				// bit of the pattern takes part in the match.
				byte[] maskBytes = new byte[tagLength + 2];
				for (int index = 0; index < maskBytes.Length; index++) {
					maskBytes[index] = 0xFF;
				}
				List<ushort> maskWords = new List<ushort>();
				for (int index = 0; index < tagLength; index += 2) {
					maskWords.Add(ReadWord(maskBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.Mask = maskWords;
				byte[] patternBytes = new byte[tagLength];
				Buffer.BlockCopy(tagBytes, 0, patternBytes, 0, (int)tagLength);
				List<ushort> patternWords = new List<ushort>();
				for (int index = 0; index < tagLength; index += 2) {
					patternWords.Add(ReadWord(patternBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.BitPattern = patternWords;
				// Filter2 is a zero-length placeholder on bank 0, with one zero word for mask and
				// pattern.
				criteria.Filter2 = new CriteriaFilter();
				criteria.Filter2.Membank = 0;
				criteria.Filter2.Mask = new List<ushort> { 0x00 };
				criteria.Filter2.BitPattern = new List<ushort> { 0x00 };
				criteria.Filter2.WordCount = 0;
				criteria.Filter2.WordPointer = 0;
				criteria.Filter2.Match_NonMatch = 0;
				ushort paramIndex = 897;
				ngeApi.Commands.NGE_setParam(paramIndex, criteria);
			}
		} catch (Zebra.NGE.API.InvalidUsageException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return criteriaIndex;
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return criteriaIndex;
		}
		return criteriaIndex;
	}
	/// <summary>
	/// Writes access criteria at index 897 from an AccessFilter. Returns 1 when a filter is given
	/// and 0 when it is null. In the null case a default criteria is still written. Reader
	/// exceptions of the two caught types are swallowed, and the index is returned anyway.
	/// </summary>
	private uint ConfigureAccessFilter(AccessFilter accessFilter) {
		uint criteriaIndex = 0;
		try {
			AccessCriteria criteria = new AccessCriteria();
			criteria.Enabled = Convert.ToByte(1);
			// A two-byte zero buffer that yields a single zero word. It is used as the mask or
			// pattern whenever the caller supplies none.
			byte[] zeroBytes = new byte[2];
			for (int index = 0; index < zeroBytes.Length; index += 2) {
				zeroBytes[index] = 0x00;
				zeroBytes[index + 1] = 0x00;
			}
			if (accessFilter != null) {
				criteriaIndex = 1;
				if (accessFilter.TagPatternA != null) {
					criteria.Filter1 = new CriteriaFilter();
					criteria.Filter1.Membank = Convert.ToByte(accessFilter.TagPatternA.MemoryBank);
					// For a pattern of two or more bytes, the word pointer comes from BitOffset
					// converted from bits to words; BitOffset 32 gives 32/8/2 = 2. A shorter or
					// missing pattern falls back to one word at pointer 2, and BitOffset is
					// ignored.
					if (accessFilter.TagPatternA.TagPattern != null && accessFilter.TagPatternA.TagPattern.Length > 1) {
						criteria.Filter1.WordCount = Convert.ToByte(accessFilter.TagPatternA.TagPattern.Length / 2);
						criteria.Filter1.WordPointer = (ushort)(accessFilter.TagPatternA.BitOffset / 8 / 2);
					} else {
						criteria.Filter1.WordCount = 1;
						criteria.Filter1.WordPointer = 2;
					}
					// Filter1 is marked as a match for A, NONE and A_AND_NOTB, and as a non-match
					// for every other match pattern.
					if (accessFilter.MatchPattern == rfid.api.MATCH_PATTERN.A || accessFilter.MatchPattern == rfid.api.MATCH_PATTERN.NONE || accessFilter.MatchPattern == rfid.api.MATCH_PATTERN.A_AND_NOTB) {
						criteria.Filter1.Match_NonMatch = 1;
					} else {
						criteria.Filter1.Match_NonMatch = 0;
					}
					List<ushort> maskWords = new List<ushort>();
					List<ushort> patternWords = new List<ushort>();
					// Each pair of mask bytes becomes one word through ReadWord, which is given
					// the host byte order. A missing or empty mask becomes a single zero word.
					if (accessFilter.TagPatternA.TagMask != null && accessFilter.TagPatternA.TagMask.Length != 0) {
						for (int index = 0; index < accessFilter.TagPatternA.TagMask.Length; index += 2) {
							maskWords.Add(ReadWord(accessFilter.TagPatternA.TagMask, index, System.BitConverter.IsLittleEndian));
						}
					} else {
						for (int index = 0; index < zeroBytes.Length; index += 2) {
							maskWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
						}
					}
					criteria.Filter1.Mask = maskWords;
					if (accessFilter.TagPatternA.TagPattern != null && accessFilter.TagPatternA.TagPattern.Length != 0) {
						for (int index = 0; index < accessFilter.TagPatternA.TagPattern.Length; index += 2) {
							patternWords.Add(ReadWord(accessFilter.TagPatternA.TagPattern, index, System.BitConverter.IsLittleEndian));
						}
					} else {
						for (int index = 0; index < zeroBytes.Length; index += 2) {
							patternWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
						}
					}
					criteria.Filter1.BitPattern = patternWords;
				}
				// If TagPatternB is null, Filter2 is never assigned here and keeps whatever the
				// AccessCriteria constructor gave it.
				if (accessFilter.TagPatternB != null) {
					// When only A should match, Filter2 is replaced by a zero-width placeholder on
					// the reserved bank, even though pattern B was supplied.
					if (accessFilter.MatchPattern != rfid.api.MATCH_PATTERN.A) {
						criteria.Filter2 = new CriteriaFilter();
						criteria.Filter2.Membank = Convert.ToByte(accessFilter.TagPatternB.MemoryBank);
						if (accessFilter.TagPatternB.TagPattern != null && accessFilter.TagPatternB.TagPattern.Length != 0) {
							criteria.Filter2.WordCount = Convert.ToByte(accessFilter.TagPatternB.TagPattern.Length / 2);
						} else {
							criteria.Filter2.WordCount = 1;
						}
						// Unlike Filter1, Filter2 always takes its word pointer from BitOffset,
						// whatever the pattern length.
						criteria.Filter2.WordPointer = (ushort)(accessFilter.TagPatternB.BitOffset / 8 / 2);
						// Filter2 is marked as a match only for NONE and NOTA_AND_B.
						if (accessFilter.MatchPattern == rfid.api.MATCH_PATTERN.NONE || accessFilter.MatchPattern == rfid.api.MATCH_PATTERN.NOTA_AND_B) {
							criteria.Filter2.Match_NonMatch = 1;
						} else {
							criteria.Filter2.Match_NonMatch = 0;
						}
						List<ushort> maskWords = new List<ushort>();
						List<ushort> patternWords = new List<ushort>();
						if (accessFilter.TagPatternB.TagMask != null && accessFilter.TagPatternB.TagMask.Length != 0) {
							for (int index = 0; index < accessFilter.TagPatternB.TagMask.Length; index += 2) {
								maskWords.Add(ReadWord(accessFilter.TagPatternB.TagMask, index, System.BitConverter.IsLittleEndian));
							}
						} else {
							for (int index = 0; index < zeroBytes.Length; index += 2) {
								maskWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
							}
						}
						criteria.Filter2.Mask = maskWords;
						if (accessFilter.TagPatternB.TagPattern != null && accessFilter.TagPatternB.TagPattern.Length != 0) {
							for (int index = 0; index < accessFilter.TagPatternB.TagPattern.Length; index += 2) {
								patternWords.Add(ReadWord(accessFilter.TagPatternB.TagPattern, index, System.BitConverter.IsLittleEndian));
							}
						} else {
							for (int index = 0; index < zeroBytes.Length; index += 2) {
								patternWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
							}
						}
						criteria.Filter2.BitPattern = patternWords;
					} else {
						criteria.Filter2 = new CriteriaFilter();
						criteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
						criteria.Filter2.Mask = new List<ushort> { 0x00 };
						criteria.Filter2.BitPattern = new List<ushort> { 0x00 };
						criteria.Filter2.WordCount = 0;
						criteria.Filter2.WordPointer = 0;
						criteria.Filter2.Match_NonMatch = 0;
					}
				}
				ushort paramIndex = 897;
				ngeApi.Commands.NGE_setParam(paramIndex, criteria);
			} else {
				// Passing filter parameters of EPC memory bank
				criteria.Filter1 = new CriteriaFilter();
				criteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
				criteria.Filter1.WordCount = 1;
				criteria.Filter1.WordPointer = 0;
				criteria.Filter1.Match_NonMatch = 1;
				byte[] maskBytes = new byte[2];
				for (int index = 0; index < maskBytes.Length; index += 2) {
					maskBytes[index] = 0x00;
					maskBytes[index + 1] = 0x00;
				}
				List<ushort> maskWords = new List<ushort>();
				for (int index = 0; index < maskBytes.Length; index += 2) {
					maskWords.Add(ReadWord(maskBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.Mask = maskWords;
				byte[] patternBytes = new byte[2];
				for (int index = 0; index < patternBytes.Length; index += 2) {
					patternBytes[index] = 0x00;
					patternBytes[index + 1] = 0x00;
				}
				List<ushort> patternWords = new List<ushort>();
				for (int index = 0; index < patternBytes.Length; index += 2) {
					patternWords.Add(ReadWord(patternBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.BitPattern = patternWords;
				criteria.Filter2 = new CriteriaFilter();
				criteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
				criteria.Filter2.Mask = new List<ushort> { 0x00 };
				criteria.Filter2.BitPattern = new List<ushort> { 0x00 };
				criteria.Filter2.WordCount = 0;
				criteria.Filter2.WordPointer = 0;
				criteria.Filter2.Match_NonMatch = 0;
				ushort paramIndex = 897;
				ngeApi.Commands.NGE_setParam(paramIndex, criteria);
			}
		} catch (Zebra.NGE.API.InvalidUsageException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return criteriaIndex;
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return criteriaIndex;
		}
		return criteriaIndex;
	}
	/// <summary>
	/// Applies a PostFilter in two parts: tag-pattern criteria at index 897 plus an EPC read step,
	/// and an RSSI report filter stored in globalData. Returns a 64-bit access-operation mask. It
	/// is nonzero only when at least one tag pattern was given and the criteria write succeeded.
	/// </summary>
	private ulong ConfigurePostFilter(PostFilter postFilter) {
		uint criteriaIndex = 0;
		ulong accessOperationMask = 0;
		try {
			AccessCriteria criteria = new AccessCriteria();
			criteria.Enabled = Convert.ToByte(1);
			byte[] zeroBytes = new byte[2];
			for (int index = 0; index < zeroBytes.Length; index += 2) {
				zeroBytes[index] = 0x00;
				zeroBytes[index + 1] = 0x00;
			}
			if (postFilter != null) {
				criteriaIndex = 1;
				if (postFilter.TagPatternA != null) {
					criteriaIndex = 1;
					criteria.Filter1 = new CriteriaFilter();
					// Filter1 uses the same rules as in ConfigureAccessFilter, except that any
					// non-empty pattern sets the word count and the word pointer always comes from
					// BitOffset.
					criteria.Filter1.Membank = Convert.ToByte(postFilter.TagPatternA.MemoryBank);
					if (postFilter.TagPatternA.TagPattern != null && postFilter.TagPatternA.TagPattern.Length != 0) {
						criteria.Filter1.WordCount = Convert.ToByte(postFilter.TagPatternA.TagPattern.Length / 2);
					} else {
						criteria.Filter1.WordCount = 1;
					}
					criteria.Filter1.WordPointer = (ushort)(postFilter.TagPatternA.BitOffset / 8 / 2);
					if (postFilter.MatchPattern == rfid.api.MATCH_PATTERN.A || postFilter.MatchPattern == rfid.api.MATCH_PATTERN.NONE || postFilter.MatchPattern == rfid.api.MATCH_PATTERN.A_AND_NOTB) {
						criteria.Filter1.Match_NonMatch = 1;
					} else {
						criteria.Filter1.Match_NonMatch = 0;
					}
					List<ushort> maskWords = new List<ushort>();
					List<ushort> patternWords = new List<ushort>();
					if (postFilter.TagPatternA.TagMask != null && postFilter.TagPatternA.TagMask.Length != 0) {
						for (int index = 0; index < postFilter.TagPatternA.TagMask.Length; index += 2) {
							maskWords.Add(ReadWord(postFilter.TagPatternA.TagMask, index, System.BitConverter.IsLittleEndian));
						}
					} else {
						for (int index = 0; index < zeroBytes.Length; index += 2) {
							maskWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
						}
					}
					criteria.Filter1.Mask = maskWords;
					if (postFilter.TagPatternA.TagPattern != null && postFilter.TagPatternA.TagPattern.Length != 0) {
						for (int index = 0; index < postFilter.TagPatternA.TagPattern.Length; index += 2) {
							patternWords.Add(ReadWord(postFilter.TagPatternA.TagPattern, index, System.BitConverter.IsLittleEndian));
						}
					} else {
						for (int index = 0; index < zeroBytes.Length; index += 2) {
							patternWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
						}
					}
					criteria.Filter1.BitPattern = patternWords;
				}
				if (postFilter.TagPatternB != null) {
					criteriaIndex = 1;
					criteria.Filter2 = new CriteriaFilter();
					// When the match pattern is A, Filter2 is still created, but its fields are
					// left as the CriteriaFilter constructor sets them. No placeholder values are
					// filled in.
					if (postFilter.MatchPattern != rfid.api.MATCH_PATTERN.A) {
						criteria.Filter2.Membank = Convert.ToByte(postFilter.TagPatternB.MemoryBank);
						if (postFilter.TagPatternB.TagPattern != null && postFilter.TagPatternB.TagPattern.Length != 0) {
							criteria.Filter2.WordCount = Convert.ToByte(postFilter.TagPatternB.TagPattern.Length / 2);
						} else {
							criteria.Filter2.WordCount = 1;
						}
						criteria.Filter2.WordPointer = (ushort)(postFilter.TagPatternB.BitOffset / 8 / 2);
						if (postFilter.MatchPattern == rfid.api.MATCH_PATTERN.NONE || postFilter.MatchPattern == rfid.api.MATCH_PATTERN.NOTA_AND_B) {
							criteria.Filter2.Match_NonMatch = 1;
						} else {
							criteria.Filter2.Match_NonMatch = 0;
						}
						List<ushort> maskWords = new List<ushort>();
						List<ushort> patternWords = new List<ushort>();
						if (postFilter.TagPatternB.TagMask != null && postFilter.TagPatternB.TagMask.Length != 0) {
							for (int index = 0; index < postFilter.TagPatternB.TagMask.Length; index += 2) {
								maskWords.Add(ReadWord(postFilter.TagPatternB.TagMask, index, System.BitConverter.IsLittleEndian));
							}
						} else {
							for (int index = 0; index < zeroBytes.Length; index += 2) {
								maskWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
							}
						}
						criteria.Filter2.Mask = maskWords;
						if (postFilter.TagPatternB.TagPattern != null && postFilter.TagPatternB.TagPattern.Length != 0) {
							for (int index = 0; index < postFilter.TagPatternB.TagPattern.Length; index += 2) {
								patternWords.Add(ReadWord(postFilter.TagPatternB.TagPattern, index, System.BitConverter.IsLittleEndian));
							}
						} else {
							for (int index = 0; index < zeroBytes.Length; index += 2) {
								patternWords.Add(ReadWord(zeroBytes, index, System.BitConverter.IsLittleEndian));
							}
						}
						criteria.Filter2.BitPattern = patternWords;
					}
				}
				ushort paramIndex = 897;
				// A post filter that has only an RSSI range writes no criteria and leaves the mask
				// at 0.
				if (postFilter.TagPatternA != null || postFilter.TagPatternB != null) {
					ngeApi.Commands.NGE_setParam(paramIndex, criteria);
					// The read step reads ByteOffset 2 and ByteCount 2, which is one word at word
					// pointer 1 of the EPC bank. It uses stop count 0 and no password, so it lands
					// at parameter index 769.
					TagAccess.ReadAccessParams readAccessParams = new TagAccess.ReadAccessParams();
					readAccessParams.AccessPassword = 0;
					readAccessParams.ByteOffset = 2;
					readAccessParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
					readAccessParams.ByteCount = 2;
					BitArray accessBits = new BitArray(64);
					ConfigureReadAccess(readAccessParams, false, criteriaIndex, 0);
					accessBits[0] = true;
					// The mask is built from a 64-bit array with only bit 0 set, which refers to
					// the single read step just configured.
					accessOperationMask = BitArrayToUInt64(accessBits);
				}
				if (postFilter.UseRSSIRangeFilter && postFilter.RssiRangeFilter != null) {
					// The flag is set whenever an RSSI range was supplied, even if neither limit
					// ends up tightening the filter.
					isRssiFilterApplied = true;
					globalData.RssiReportFilter = new ReportFilterRssi();
					int lowerLimit = -128;
					int upperLimit = 127;
					bool enableFilter = false;
					// OUTSIDE_RANGE matches neither branch below, so for that range type the
					// filter stays disabled.
					if (postFilter.RssiRangeFilter.MatchRange == rfid.api.MATCH_RANGE.OUTSIDE_RANGE) {
						enableFilter = false;
					}
					// The limits start at the full signed-byte range, -128 to 127. A limit is
					// taken only if it narrows that range, and enabling the filter depends on at
					// least one limit moving. NONE applies both limits.
					if (postFilter.RssiRangeFilter.MatchRange == rfid.api.MATCH_RANGE.GREATER_THAN_LOWER_LIMIT || postFilter.RssiRangeFilter.MatchRange == rfid.api.MATCH_RANGE.NONE) {
						if (lowerLimit < postFilter.RssiRangeFilter.PeakRSSILowerLimit) {
							lowerLimit = postFilter.RssiRangeFilter.PeakRSSILowerLimit;
							enableFilter = true;
						}
					}
					if (postFilter.RssiRangeFilter.MatchRange == rfid.api.MATCH_RANGE.LOWER_THAN_UPPER_LIMIT || postFilter.RssiRangeFilter.MatchRange == rfid.api.MATCH_RANGE.NONE) {
						if (upperLimit > postFilter.RssiRangeFilter.PeakRSSIUpperLimit) {
							upperLimit = postFilter.RssiRangeFilter.PeakRSSIUpperLimit;
							enableFilter = true;
						}
					}
					if (enableFilter == true) {
						globalData.RssiReportFilter.Enable = 1;
						// Limits are stored as two's-complement bytes. Example: NONE with lower
						// -70 and upper -40 gives RSSI_thresholdA 216 and RSSI_thresholdB 186.
						globalData.RssiReportFilter.RSSI_thresholdA = Convert.ToByte(upperLimit & 0xFF);
						globalData.RssiReportFilter.RSSI_thresholdB = Convert.ToByte(lowerLimit & 0xFF);
					} else {
						globalData.RssiReportFilter.Enable = 0;
						// When disabled, the thresholds are set to the full range: 127 and 128,
						// which is the byte form of -128.
						globalData.RssiReportFilter.RSSI_thresholdA = 127;
						globalData.RssiReportFilter.RSSI_thresholdB = Convert.ToByte(128);
					}
				} else {
					// A post filter without an RSSI range clears both the flag and the stored
					// report filter.
					isRssiFilterApplied = false;
					globalData.RssiReportFilter = null;
				}
			} else {
				// Passing filter parameters of EPC memory bank
				criteria.Filter1 = new CriteriaFilter();
				criteria.Filter1.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_EPC);
				criteria.Filter1.WordCount = 1;
				criteria.Filter1.WordPointer = 0;
				criteria.Filter1.Match_NonMatch = 1;
				byte[] maskBytes = new byte[2];
				for (int index = 0; index < maskBytes.Length; index += 2) {
					maskBytes[index] = 0x00;
					maskBytes[index + 1] = 0x00;
				}
				List<ushort> maskWords = new List<ushort>();
				for (int index = 0; index < maskBytes.Length; index += 2) {
					maskWords.Add(ReadWord(maskBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.Mask = maskWords;
				byte[] patternBytes = new byte[2];
				for (int index = 0; index < patternBytes.Length; index += 2) {
					patternBytes[index] = 0x00;
					patternBytes[index + 1] = 0x00;
				}
				List<ushort> patternWords = new List<ushort>();
				for (int index = 0; index < patternBytes.Length; index += 2) {
					patternWords.Add(ReadWord(patternBytes, index, System.BitConverter.IsLittleEndian));
				}
				criteria.Filter1.BitPattern = patternWords;
				criteria.Filter2 = new CriteriaFilter();
				criteria.Filter2.Membank = Convert.ToByte(MEMORY_BANK.MEMORY_BANK_RESERVED);
				criteria.Filter2.Mask = new List<ushort> { 0x00 };
				criteria.Filter2.BitPattern = new List<ushort> { 0x00 };
				criteria.Filter2.WordCount = 0;
				criteria.Filter2.WordPointer = 0;
				criteria.Filter2.Match_NonMatch = 0;
				ushort paramIndex = 897;
				ngeApi.Commands.NGE_setParam(paramIndex, criteria);
			}
		} catch (Zebra.NGE.API.InvalidUsageException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return accessOperationMask;
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			RFIDResults status = MapConnectionStatus(ex.Result);
			return accessOperationMask;
		}
		return accessOperationMask;
	}
	/// <summary>
	/// Builds a select on the EPC bank that matches the given hex tag ID and writes it at index
	/// 257. Returns a select mask with bit 0 set for a non-empty ID and 0 otherwise. The mask is
	/// the same whether or not the write succeeds.
	/// </summary>
	private uint ConfigureSelectOperation(string tagId) {
		uint selectIndex = 0;
		if (!string.IsNullOrEmpty(tagId)) {
			byte[] tagBytes = null;
			uint tagLength = 0;
			if (tagId != string.Empty) {
				tagBytes = new byte[tagId.Length / 2];
				for (int word = 0; word < tagId.Length / 4; word++) {
					// The hex parsing is the same as in SetTagIdCriteria: four characters give two
					// bytes, high byte first, and non-hex text throws a FormatException from this
					// method.
					tagBytes[2 * word] = Convert.ToByte(tagId.Substring(word * 4, 2), 16); //MSB at byteOffset
					tagBytes[(2 * word) + 1] = Convert.ToByte(tagId.Substring((word * 4) + 2, 2), 16); //LSB at byteOffset + 1
				}
				tagLength = (uint)tagBytes.Length;
			}
			SelectOPs selectOperation = new SelectOPs();
			selectOperation.Enable = 1;
			selectOperation.Target = 0;
			selectOperation.Action = 0;
			selectOperation.Membank = Convert.ToByte((int)MEMORY_BANK.MEMORY_BANK_EPC);
			// The pointer and length are in bits. Bit 32 is EPC word 2, and a 12-byte tag ID gives
			// a length of 96. An ID of 32 bytes or more makes Convert.ToByte overflow before the
			// try block, so the exception reaches the caller.
			selectOperation.Pointer = 32;
			selectOperation.Length = Convert.ToByte(tagLength * 8);
			selectOperation.Mask = ((IEnumerable<byte>)tagBytes).ToList();
			BitArray selectBits = new BitArray(32);
			selectBits[0] = true;
			selectIndex = BitArrayToUInt32(selectBits);
			ushort paramIndex = 257;
			try {
				ngeApi.Commands.NGE_setParam(paramIndex, selectOperation);
			} catch (Zebra.NGE.API.InvalidUsageException ex) {
				RFIDResults status = MapConnectionStatus(ex.Result);
				return selectIndex;
			} catch (Zebra.NGE.API.OperationFailureException ex) {
				RFIDResults status = MapConnectionStatus(ex.Result);
				return selectIndex;
			}
		}
		return selectIndex;
	}
	/// <summary>
	/// Writes to the one tag whose EPC equals tagID and waits for the outcome. Argument errors are
	/// thrown as InvalidUsageException before any reader call. An inventory already in progress
	/// returns RFID_INVENTORY_IN_PROGRESS. Reader results are returned as codes, and on success the
	/// tag is copied into tagData.
	/// </summary>
	public RFIDResults WriteWait(string tagID, TagAccess.WriteAccessParams writeAccessParams, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData) {
		rfid.api.RFIDResults result = rfid.api.RFIDResults.RFID_API_SUCCESS;
		// checking params
		if (ngeApi.IsInventoryOperation) {
			logger.Error("Faild to start Access Operation. Inventory is in progress.");
			return rfid.api.RFIDResults.RFID_INVENTORY_IN_PROGRESS;
		}
		// The checks reject a null, empty or odd-length tag ID, null write parameters, null
		// WriteData, and a zero WriteDataLength. These throws sit outside the try block, so they
		// reach the caller.
		if (null == (Object)tagID) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			throw new rfid.api.InvalidUsageException("WriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
		}
		if (tagID.Length == 0) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			throw new rfid.api.InvalidUsageException("WriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
		}
		if ((tagID.Length % 2) != 0) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			throw new rfid.api.InvalidUsageException("WriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
		}
		if (null == (Object)writeAccessParams) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
		}
		if (writeAccessParams.WriteData == null) {
			throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
		}
		if (writeAccessParams.WriteDataLength == 0) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			throw new rfid.api.InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
		}
		try {
			// The write parameters are stored in globalData.accessOperationParams, where other
			// parts of the class can read them.
			globalData.accessOperationParams.m_WriteAccessParams = new rfid.api.TagAccess.WriteAccessParams();
			globalData.accessOperationParams.m_WriteAccessParams = writeAccessParams;
			Boolean usePassword = false;
			uint criteriaIndex = 1;
			uint selectIndex = 1;
			ushort operationIndex = 1;
			int accessCount = 0;
			BitArray accessBits = new BitArray(64);
			criteriaIndex = SetTagIdCriteria(tagID);
			// A nonzero password adds a password step ahead of the write. It takes bit 0 of the
			// access mask, which moves the write step to bit 1. Without a password, the write step
			// is bit 0.
			if (writeAccessParams.AccessPassword != 0) {
				result = ConfigureAccessPasswordParams(writeAccessParams.AccessPassword, 1);
				if (result != RFIDResults.RFID_API_SUCCESS) {
					logger.Error("WriteWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"));
					return result;
				}
				accessBits[accessCount] = true;
				accessCount++;
				usePassword = true;
			}
			result = ConfigureWriteAccessParams(writeAccessParams, usePassword, criteriaIndex, 1);
			if (result != RFIDResults.RFID_API_SUCCESS) {
				logger.Error("ReadWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"));
				return result;
			}
			accessBits[accessCount] = true;
			accessCount++;
			// The select is configured after the access steps, and its mask is then passed to
			// every antenna below.
			selectIndex = ConfigureSelectOperation(tagID);
			// Each antenna, taken from the list given or from 1 up to NumAntennaSupported, gets a
			// target-A inventory operation in its own slot. It is then bound to the select and
			// access masks.
			if (antennaInfo != null) {
				foreach (ushort antenna in antennaInfo.AntennaID) {
					operationIndex = ConfigureInventoryTargetA(antenna);
					SetAccessAntennaOlio(antenna, operationIndex, selectIndex, BitArrayToUInt64(accessBits));
				}
			} else {
				for (ushort antenna = 1; antenna <= globalData.Capabilities.NumAntennaSupported; ++antenna) {
					operationIndex = ConfigureInventoryTargetA(antenna);
					SetAccessAntennaOlio(antenna, operationIndex, selectIndex, BitArrayToUInt64(accessBits));
				}
			}
			ConfigureTagPackets();
			// A new TriggerInfo replaces the argument, so every call uses one inventory attempt
			// with a 500 timeout.
			triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
			triggerInfo.StopTrigger.NumAttempts.N = 1; // RW supports only 1 inventory rounds. 
			triggerInfo.StopTrigger.NumAttempts.Timeout = 500;
			if (triggerInfo != null && triggerInfo.StopTrigger != null) {
				SetStopCondition(triggerInfo.StopTrigger);
			}
			// The access type and memory bank are marked on ngeApi before the start trigger. If
			// starting fails, IsAccessOperation is cleared again.
			ngeApi.IsAccessOperation = true;
			ngeApi.AccessOperationType = 11;
			ngeApi.SelectedMemoryBankAccessOperation = (int)writeAccessParams.MemoryBank;
			result = SetStartTrigger(triggerInfo);
			if (result != RFIDResults.RFID_API_SUCCESS) {
				ngeApi.IsAccessOperation = false;
			} else {
				TagData tag = null;
				result = WaitForTag(tagID, ref tag);
				// A wait that succeeds still counts as a failure unless the tag's ID matches and
				// its opStatus is 0. Otherwise the tag's opStatus is mapped through
				// MapAccessStatus.
				if (result == RFIDResults.RFID_API_SUCCESS) {
					if (tag != null && tagID == tag.TagID && tag.opStatus == 0) {
						tagData = tag;
						tagData.tagId = tag.TagID;
						tagData.antennaId = tag.AntennaID;
						tagData.crc = tag.CRC;
						tagData.channelIndex = tag.ChannelIndex;
						tagData.memoryBank = tag.MemoryBank;
						tagData.opCode = tag.OpCode;
						tagData.memoryBankData = tag.MemoryBankData;
					} else {
						result = MapAccessStatus(tag.opStatus);
					}
				}
			}
		} catch (Zebra.NGE.API.OperationFailureException ex) {
			// Reader failures are mapped to their connection result. Any other exception,
			// including the parsing errors raised by the helpers, is returned as PARAM_ERROR.
			result = MapConnectionStatus(ex.Result);
			logger.Error("Faild to start Write Wait. " + ex.Result.ToString());
		} catch (Exception ex) {
			result = rfid.api.RFIDResults.RFID_API_PARAM_ERROR;
			logger.Error("Faild to start Write Wait. " + ex.Message);
		}
		return result;
	}
}
