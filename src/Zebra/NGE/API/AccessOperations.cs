/*
 * Holds one entry of the access table as plain public fields: a header with the enable flag,
 * operation type, criteria index and stop count, then one body object for each operation kind.
 * Every body is created together with the entry, so none of them is ever null. A caller fills only
 * the body that matches AccessOpType, and the other bodies keep their zero defaults. The nested
 * classes have no logic of their own; each one only groups the values of a single operation.
 * List-valued bodies start empty, and the fixed arrays start zeroed at their full length.
 */
using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One entry of the tag access operation table, at BIN_PARAM_ACCESS_PARAM_MIN + index.
	/// AccessOpType (READ_OP, WRITE_OP … in Parameters) picks which of the operation bodies below
	/// goes on the wire; AccessCriteriaIdx names the criteria entry a tag must pass and
	/// AccessStopCount how often the operation runs.
	/// </summary>
	public class AccessOperations
    {
        public Byte Enabled;
        public Byte AccessOpType;
        public Byte AccessCriteriaIdx;
        /// <summary>
        /// A 16-bit count, so it ranges from 0 to 65535.
        /// </summary>
        public UInt16 AccessStopCount;

        public ReadOp ReadStruct = new ReadOp();
        public WriteOp writeStruct = new WriteOp();
        public KillOp killStruct = new KillOp();
        public LockOp lockStruct = new LockOp();
        public PasswordOp accessStruct = new PasswordOp();
        public AccessOpBlockWrite blockWriteStruct = new AccessOpBlockWrite();
        /// <summary>
        /// Uses the same shape as the block write (bank, word pointer, count, word list) instead of
        /// a type of its own.
        /// </summary>
        public AccessOpBlockWrite multiWordWriteStruct = new AccessOpBlockWrite();
        public BlockEraseOp blockEraseStruct = new BlockEraseOp();
        public BlockPermaLockOp blockPermaLockStruct = new BlockPermaLockOp();
        public AuthenticateOp authenticateStruct = new AuthenticateOp();
        public ReadBufferOp readBufferStruct = new ReadBufferOp();
        public UntraceableOp untraceableStruct = new UntraceableOp();
        public Crypto10Op crypto10Struct = new Crypto10Op();
        public NXPChangeConfigOp NXPChangeConfigStruct = new NXPChangeConfigOp();
        /// <summary>
        /// Shares PasswordOp with accessStruct, so this operation carries only a 32-bit password.
        /// </summary>
        public PasswordOp NXPResetReadProtectStruct = new PasswordOp();
        public NXPChangeEASOp NXPChangeEASStruct = new NXPChangeEASOp();
        public ImpinjQTOp ImpinjQTStruct = new ImpinjQTOp();
        public FujitsuChgWordLockOp FujitsuChgWordLockStruct = new FujitsuChgWordLockOp();
        public FujitsuChgBlockLockOp FujitsuChgBlockLockStruct = new FujitsuChgBlockLockOp();
        public FujitsuBlockGroupOp FujitsuReadBlockLockStruct = new FujitsuBlockGroupOp();
        public FujitsuChgBlockGrpPwdOp FujitsuChgBlockGrpPwdStruct = new FujitsuChgBlockGrpPwdOp();
        public FujitsuBurstWriteOp FujitsuBurstWriteStruct = new FujitsuBurstWriteOp();
        public FujitsuBurstEraseOp FujitsuBurstEraseStruct = new FujitsuBurstEraseOp();

        public class ReadOp
        {
            public Byte membank;
            public UInt16 wordPointer;
            public Byte wordCount;
            public Byte wordCountExpected;
        }

        public class WriteOp
        {
            public Byte membank;
            public UInt16 wordPointer;
            public UInt16 data;
        }

        public class KillOp
        {
            public UInt32 password;
            public Byte recom;
        }

        public class LockOp
        {
            public UInt32 maskAction;
        }

        public class PasswordOp
        {
            public UInt32 password;
        }

        public class BlockEraseOp
        {
            public Byte membank;
            public UInt16 wordPointer;
            public Byte wordCount;
        }

        public class BlockPermaLockOp
        {
            public Byte readLock;
            public Byte membank;
            public UInt16 blockPointer;
            public Byte blockRange;
            /// <summary>
            /// Starts empty. Nothing in this class ties its length to blockRange, so the caller
            /// must fill it to match.
            /// </summary>
            public List<UInt16> mask = new List<UInt16>();
        }

        /// <summary>
        /// message holds the challenge in 32-bit words, length is its size in bits.
        /// </summary>
        public class AuthenticateOp
        {
            public Byte senResp;
            public Byte incRespLen;
            public UInt16 respLength;
            public Byte CSI;
            public UInt16 length;
            /// <summary>
            /// The array is created at its full maximum length whatever length says. For example, a
            /// length of 64 bits uses only message[0] and message[1], and the remaining words stay
            /// zero.
            /// </summary>
            public UInt32[] message = new UInt32[Parameters.MAX_N_WORD32_AUTHENTICATE];
        }

        public class ReadBufferOp
        {
            public UInt16 wordPtr;
            public UInt16 bitCount;
        }

        public class UntraceableOp
        {
            public Byte UserFlag;
            public Byte EPC;
            public Byte TID;
            public Byte user;
            public Byte range;
        }

        public class Crypto10Op
        {
            public Byte keyID;
            /// <summary>
            /// Always exactly three 32-bit words, which is 96 bits of challenge.
            /// </summary>
            public UInt32[] iChallenge = new UInt32[3];
            public Byte customData;
            public Byte profile;
            public UInt16 offset;
            public Byte blockCount;
            public Byte protMode;
        }

        public class NXPChangeConfigOp
        {
            public UInt16 configBits;
        }

        public class NXPChangeEASOp
        {
            public Byte setReset;
        }

        public class ImpinjQTOp
        {
            public Byte readWrite;
            public Byte persistence;
            public UInt16 qtControl;
        }

        public class FujitsuChgWordLockOp
        {
            public Byte membank;
            public UInt16 wordPtr;
            public Byte payload;
            public UInt32 password;
        }

        public class FujitsuChgBlockLockOp
        {
            public Byte blkGrpPtr;
            public UInt32 payload;
            public UInt32 password;
        }

        public class FujitsuBlockGroupOp
        {
            public Byte blkGrpPtr;
        }

        public class FujitsuChgBlockGrpPwdOp
        {
            public Byte blkGrpPtr;
            public UInt32 data;
            public UInt32 password;
        }

        public class FujitsuBurstWriteOp
        {
            public Byte membank;
            public UInt16 wordPtr;
            public Byte wordCount;
            /// <summary>
            /// As in AccessOpBlockWrite, the list starts empty, and this class does not keep
            /// wordCount in step with data.Count.
            /// </summary>
            public List<UInt16> data = new List<UInt16>();
        }

        public class FujitsuBurstEraseOp
        {
            public Byte membank;
            public UInt16 wordPtr;
            public Byte wordCount;
        }
    }
}
