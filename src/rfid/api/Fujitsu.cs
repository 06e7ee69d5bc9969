namespace rfid.api
{
    using System;

    /// <summary>
    /// This class wraps the vendor-specific tag commands. Each command has a Wait form that
    /// addresses one tag by ID and blocks, and an Event form that selects tags through an
    /// AccessFilter and returns right after sending. Each nested class holds the parameters for one
    /// command and is attached to the native parameter block unchanged.
    /// </summary>
    public class Fujitsu
    {
        /// <summary>
        /// Change WordLock parameters
        /// </summary>
        public class ChangeWordLockAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ChangeWordLockAccessParams()
            {
                // Defaults target the user memory bank at offset 0. The mask starts with all 8
                // bits set, so every lock bit the mask covers can change. The action starts at 0,
                // so with these defaults every covered bit is set to 0.
                this.m_MemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                this.m_ByteOffset = 0x0;
                this.m_PayloadAction = 0x0;
                // 0xff sets every bit of the byte mask, so nothing is masked out unless the caller
                // narrows it.
                this.m_PayloadMask = 0xff;
                // A zero password is only the starting value. The tag decides whether zero is
                // accepted.
                this.m_BlockGroupPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets MemoryBank
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return (this.m_MemoryBank);
                }

                set
                {
                    this.m_MemoryBank = value;
                }
            }

            /// <summary>
            /// Gets and sets ByteOffset. Specifies the location of the first word-block where its LSB is written.
            /// </summary>
            public ushort ByteOffset
            {
                get
                {
                    return (this.m_ByteOffset);
                }

                set
                {
                    this.m_ByteOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadAction. This bit mask is used to change the lock level of the addressed Word Block.
            /// </summary>
            public byte PayloadAction
            {
                get
                {
                    return (this.m_PayloadAction);
                }

                set
                {
                    this.m_PayloadAction = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadMask. Specifies the bit mask used to enable or disable changes of the Word Block lock state.
            /// </summary>
            public byte PayloadMask
            {
                get
                {
                    return (this.m_PayloadMask);
                }

                set
                {
                    this.m_PayloadMask = value;
                }
            }

            /// <summary>
            /// Gets and sets BlockGroupPassword. Specifies the 32-bit password that controls access to the Block or Area groups.
            /// </summary>
            public uint BlockGroupPassword
            {
                get
                {
                    return (this.m_BlockGroupPassword);
                }

                set
                {
                    this.m_BlockGroupPassword = value;
                }
            }

            // four bytes
            private MEMORY_BANK m_MemoryBank;

            // two bytes
            private ushort m_ByteOffset;

            // one byte
            private byte m_PayloadAction;

            // one byte
            private byte m_PayloadMask;

            // four bytes
            private uint m_BlockGroupPassword;

            /**********************
             * End of structure
             **********************/
        }

        /// <summary>
        /// Change BlockLock parameters
        /// </summary>
        public class ChangeBlockLockAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ChangeBlockLockAccessParams()
            {
                // Block group 0 is the default target. PayloadMask defaults to 0xffff, which
                // enables all 16 bits, and PayloadAction defaults to 0, so the default request
                // writes 0 to every enabled block lock bit.
                this.m_BlockGroupOffset = 0x0;
                // 0xffff enables all 16 mask bits. Clear a bit to leave the matching block group
                // unchanged.
                this.m_PayloadMask = 0xffff;
                this.m_PayloadAction = 0x0;
                this.m_BlockGroupPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets BlockGroupOffset. Specifies the first Block Group to be changed.
            /// </summary>
            public byte BlockGroupOffset
            {
                get
                {
                    return (this.m_BlockGroupOffset);
                }

                set
                {
                    this.m_BlockGroupOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadMask. Specifies the bit mask to enable or disable the corresponding block group access rights.
            /// </summary>
            public ushort PayloadMask
            {
                get
                {
                    return (this.m_PayloadMask);
                }

                set
                {
                    this.m_PayloadMask = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadAction. Specifies the bit mask contains the new state for the corresponding block lock bits.
            /// </summary>
            public ushort PayloadAction
            {
                get
                {
                    return (this.m_PayloadAction);
                }

                set
                {
                    this.m_PayloadAction = value;
                }
            }

            /// <summary>
            /// Gets and sets BlockGroupPassword. Specifies the 32-bit password that controls access to the Block or Area groups.
            /// </summary>
            public uint BlockGroupPassword
            {
                get
                {
                    return (this.m_BlockGroupPassword);
                }

                set
                {
                    this.m_BlockGroupPassword = value;
                }
            }

            // one byte
            private byte m_BlockGroupOffset;

            // two bytes
            private ushort m_PayloadMask;

            // two bytes
            private ushort m_PayloadAction;

            // four bytes
            private uint m_BlockGroupPassword;

            /**********************
             * End of structure
             **********************/
        }

        /// <summary>
        /// Read BlockLock parameters
        /// </summary>
        public class ReadBlockLockAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ReadBlockLockAccessParams()
            {
                // The default is block group 0. Any byte value from 0 to 255 is accepted here
                // without checking.
                this.m_BlockGroupOffset = 0x0;
            }

            /// <summary>
            /// Gets and sets BlockGroupOffset. Specifies the Block Group to be read.
            /// </summary>
            public byte BlockGroupOffset
            {
                get
                {
                    return (this.m_BlockGroupOffset);
                }

                set
                {
                    this.m_BlockGroupOffset = value;
                }
            }

            // one byte
            private byte m_BlockGroupOffset;
        }

        /// <summary>
        /// Burst Write parameters
        /// </summary>
        public class BurstWriteAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public BurstWriteAccessParams()
            {
                // BurstWriteData starts as null and its length as 0, so both must be set before a
                // write. BurstWriteWait rejects a null or empty array, and BurstWriteEvent rejects
                // a null array or a zero length.
                this.m_MemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                this.m_ByteOffset = 0x0;
                // This stays null until the caller supplies data. The Wait and Event methods throw
                // InvalidUsageException while it is null.
                this.m_BurstWriteData = null;
                // This is a separate count from the array's Length and is not derived from it. Set
                // it to match the data, because the two command forms check different ones.
                this.m_BurstWriteDataLength = 0x0;
                this.m_AccessPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets MemoryBank
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return (this.m_MemoryBank);
                }

                set
                {
                    this.m_MemoryBank = value;
                }
            }

            /// <summary>
            /// Gets and sets ByteOffset
            /// </summary>
            public ushort ByteOffset
            {
                get
                {
                    return (this.m_ByteOffset);
                }

                set
                {
                    this.m_ByteOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets BurstWriteData. Data to be written.
            /// </summary>
            public byte[] BurstWriteData
            {
                get
                {
                    return (this.m_BurstWriteData);
                }

                set
                {
                    // The array reference is stored, not copied. Changes made to the array after
                    // it is assigned are what gets sent.
                    this.m_BurstWriteData = value;
                }
            }

            /// <summary>
            /// Gets and sets BurstWriteDataLength
            /// </summary>
            public ushort BurstWriteDataLength
            {
                get
                {
                    return (this.m_BurstWriteDataLength);
                }

                set
                {
                    this.m_BurstWriteDataLength = value;
                }
            }

            /// <summary>
            /// Gets and sets AccessPassword
            /// </summary>
            public uint AccessPassword
            {
                get
                {
                    return (this.m_AccessPassword);
                }

                set
                {
                    this.m_AccessPassword = value;
                }
            }

            // four bytes
            private MEMORY_BANK m_MemoryBank;

            // two bytes
            private ushort m_ByteOffset;

            // byte array
            private byte[] m_BurstWriteData;

            // two bytes
            private ushort m_BurstWriteDataLength;

            // four bytes
            private uint m_AccessPassword;
        }

        /// <summary>
        /// Burst Erase parameters
        /// </summary>
        public class BurstEraseAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public BurstEraseAccessParams()
            {
                // BurstEraseLength defaults to 0. Neither erase method checks it, so a zero length
                // reaches the reader as it is.
                this.m_MemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                this.m_ByteOffset = 0x0;
                this.m_BurstEraseLength = 0x0;
                this.m_AccessPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets MemoryBank
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return (this.m_MemoryBank);
                }

                set
                {
                    this.m_MemoryBank = value;
                }
            }

            /// <summary>
            /// Gets and sets ByteOffset
            /// </summary>
            public ushort ByteOffset
            {
                get
                {
                    return (this.m_ByteOffset);
                }

                set
                {
                    this.m_ByteOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets BurstEraseLength
            /// </summary>
            public ushort BurstEraseLength
            {
                get
                {
                    return (this.m_BurstEraseLength);
                }

                set
                {
                    this.m_BurstEraseLength = value;
                }
            }

            /// <summary>
            /// Gets and sets AccessPassword
            /// </summary>
            public uint AccessPassword
            {
                get
                {
                    return (this.m_AccessPassword);
                }

                set
                {
                    this.m_AccessPassword = value;
                }
            }

            // four bytes
            private MEMORY_BANK m_MemoryBank;

            // two bytes
            private ushort m_ByteOffset;

            // two bytes
            private ushort m_BurstEraseLength;

            // four bytes
            private uint m_AccessPassword;
        }

        /// <summary>
        /// AreaReadLock parameters
        /// </summary>
        public class AreaReadLockAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public AreaReadLockAccessParams()
            {
                // Offset 0, a full mask and a zero action are the starting values. Per the bit
                // notes on PayloadAction, bit 14 must be 1 for the group state to change at all.
                this.m_AreaGroupOffset = 0x0;
                // 0xffff sets all 16 bits, including bit 14, the area group read-lock enable bit
                // described on PayloadMask.
                this.m_PayloadMask = 0xffff;
                this.m_PayloadAction = 0x0;
                this.m_AreaGroupPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets AreaGroupOffset
            /// </summary>
            public byte AreaGroupOffset
            {
                get
                {
                    return (this.m_AreaGroupOffset);
                }

                set
                {
                    this.m_AreaGroupOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadAction
            /// 
            /// 14 - Area group read-lock enable bits
            /// ‘0’ Area group state will not be changed.
            /// ‘1’ Area group state will change to bit 13 state.
            /// 
            /// 13 - Area read-lock state bit
            /// ‘0’ Area group is no longer read-locked.
            /// ‘1’ Area group is read-locked.
            /// </summary>
            public ushort PayloadAction
            {
                // Both bits work together. For example, with bit 14 and bit 13 both set, that is
                // 0x6000, and the area group becomes read-locked. With only bit 14 set, that is
                // 0x4000, and the area group is no longer read-locked.
                get
                {
                    return (this.m_PayloadAction);
                }

                set
                {
                    this.m_PayloadAction = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadMask
            /// 
            /// 14 - Area group read-lock enable bits
            /// ‘0’ Area group read-lock containing the indicated address will not be changed.
            /// ‘1’ Area group read-lock containing the indicated address can be changed.
            /// </summary>
            public ushort PayloadMask
            {
                get
                {
                    return (this.m_PayloadMask);
                }

                set
                {
                    this.m_PayloadMask = value;
                }
            }

            /// <summary>
            /// Gets and sets AreaGroupPassword
            /// </summary>
            public uint AreaGroupPassword
            {
                get
                {
                    return (this.m_AreaGroupPassword);
                }

                set
                {
                    this.m_AreaGroupPassword = value;
                }
            }

            // one byte
            private byte m_AreaGroupOffset;

            // two bytes
            private ushort m_PayloadMask;

            // two bytes
            private ushort m_PayloadAction;

            // four bytes
            private uint m_AreaGroupPassword;
        }

        /// <summary>
        /// AreaWriteLock parameters
        /// </summary>
        public class AreaWriteLockAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public AreaWriteLockAccessParams()
            {
                this.m_AreaGroupOffset = 0x0;
                // 0xffff sets all 16 bits, including bit 14, the area group write-lock enable bit
                // described on PayloadMask.
                this.m_PayloadMask = 0xffff;
                this.m_PayloadAction = 0x0;
                this.m_AreaGroupPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets AreaGroupOffset
            /// </summary>
            public byte AreaGroupOffset
            {
                get
                {
                    return (this.m_AreaGroupOffset);
                }

                set
                {
                    this.m_AreaGroupOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadAction
            /// 
            /// 14 - Area group write-lock enable bits
            /// ‘0’ Area group state will not be changed.
            /// ‘1’ Area group state will change to bit 13 state.
            /// 
            /// 13 - Area group write-lock state bit
            /// ‘0’ Area group is no longer write-locked.
            /// ‘1’ Area group is write-locked.
            /// </summary>
            public ushort PayloadAction
            {
                // Bits 14 and 13 work together. For example, 0x6000 write-locks the area group,
                // and 0x4000 removes the write lock.
                get
                {
                    return (this.m_PayloadAction);
                }

                set
                {
                    this.m_PayloadAction = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadMask
            /// 
            /// 14 - Area group write-lock enable bits
            /// ‘0’ Area group write-lock containing the indicated address will not be changed.
            /// ‘1’ Area group write-lock containing the indicated address can be changed.
            /// </summary>
            public ushort PayloadMask
            {
                get
                {
                    return (this.m_PayloadMask);
                }

                set
                {
                    this.m_PayloadMask = value;
                }
            }

            /// <summary>
            /// Gets and sets AreaGroupPassword
            /// </summary>
            public uint AreaGroupPassword
            {
                get
                {
                    return (this.m_AreaGroupPassword);
                }

                set
                {
                    this.m_AreaGroupPassword = value;
                }
            }

            // one byte
            private byte m_AreaGroupOffset;

            // two bytes
            private ushort m_PayloadMask;

            // two bytes
            private ushort m_PayloadAction;

            // four bytes
            private uint m_AreaGroupPassword;
        }

        /// <summary>
        /// AreaWriteLockWOPassword parameters
        /// </summary>
        public class AreaWriteLockWOPasswordAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public AreaWriteLockWOPasswordAccessParams()
            {
                // This command takes no password and no mask, so only the offset and the action
                // are carried. The action follows the same bit 14 and bit 13 rule as
                // AreaWriteLockAccessParams.
                this.m_AreaGroupOffset = 0x0;
                this.m_PayloadAction = 0x0;
            }

            /// <summary>
            /// Gets and sets AreaGroupOffset
            /// </summary>
            public byte AreaGroupOffset
            {
                get
                {
                    return (this.m_AreaGroupOffset);
                }

                set
                {
                    this.m_AreaGroupOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets PayloadAction
            /// 
            /// 14 - Area group write-lock enable bits
            /// ‘0’ Area group state will not be changed.
            /// ‘1’ Area group state will change to bit 13 state.
            /// 
            /// 13 - Area group write-lock state bit
            /// ‘0’ Area group is no longer write-locked.
            /// ‘1’ Area group is write-locked.
            /// </summary>
            public ushort PayloadAction
            {
                // For example, 0x6000 write-locks the area group and 0x4000 removes the write
                // lock. With bit 14 clear, the group state does not change.
                get
                {
                    return (this.m_PayloadAction);
                }

                set
                {
                    this.m_PayloadAction = value;
                }
            }

            // one byte
            private byte m_AreaGroupOffset;

            // two bytes
            private ushort m_PayloadAction;
        }

        /// <summary>
        /// ChangeBlockOrAreaGroupPassword parameters
        /// </summary>
        public class ChangeBlockOrAreaGroupPasswordAccessParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ChangeBlockOrAreaGroupPasswordAccessParams()
            {
                // Both passwords start at zero. CurrentPassword must match what the tag holds for
                // the selected group, because the tag checks it, not this class.
                this.m_BlockOrAreaGroupOffset = 0x0;
                this.m_CurrentPassword = 0x0;
                this.m_NewPassword = 0x0;
            }

            /// <summary>
            /// Gets and sets BlockOrAreaGroupOffset. Specifies the Block Group or Area Group to be changed.
            /// </summary>
            public byte BlockOrAreaGroupOffset
            {
                get
                {
                    return (this.m_BlockOrAreaGroupOffset);
                }

                set
                {
                    this.m_BlockOrAreaGroupOffset = value;
                }
            }

            /// <summary>
            /// Gets and sets CurrentPassword. Specifies the current password for the Block (or Area) group to perform
            /// GroupPassword changes.
            /// </summary>
            public uint CurrentPassword
            {
                get
                {
                    return (this.m_CurrentPassword);
                }

                set
                {
                    this.m_CurrentPassword = value;
                }
            }

            /// <summary>
            /// Gets and sets NewPassword. Specifies the new password for the Block or Area Group.
            /// </summary>
            public uint NewPassword
            {
                get
                {
                    return (this.m_NewPassword);
                }

                set
                {
                    this.m_NewPassword = value;
                }
            }

            // one byte
            private byte m_BlockOrAreaGroupOffset;

            // four bytes
            private uint m_CurrentPassword;

            // four bytes
            private uint m_NewPassword;
        }

        /**********************
         * Private members
         **********************/

        // IntPtr
        internal IntPtr ReaderHandle;
        /// <summary>
        /// This is the buffer that the Wait forms of ReadBlockLock, BurstWrite and BurstErase hand
        /// to the native call so it can fill the returned TagData. It starts as IntPtr.Zero and is
        /// assigned outside this class.
        /// </summary>
        internal IntPtr DataPointer;
        internal bool IsUTCClockSupported;
        /// <summary>
        /// Every command goes through Api. It is not set by the constructor, so it must be assigned
        /// before any command method is called, otherwise the first call throws a
        /// NullReferenceException.
        /// </summary>
        internal RfidApi4Abstract Api;

        /// <summary>
        ///  Constructor
        /// </summary>
        internal Fujitsu()
        {
            // The constructor leaves the handle empty. An instance made here cannot talk to a
            // reader until the owner sets ReaderHandle.
            this.ReaderHandle = IntPtr.Zero;
            this.DataPointer = IntPtr.Zero;
            // UTC time stamps are off unless the owner enables them. The flag is passed to every native call.
            this.IsUTCClockSupported = false;
        }

        /// <summary>
        /// ChangeWordLockWait is a blocking method for Fujitsu's Change Word Lock method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="changeWordLockAccessParams">changeWordLockAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeWordLockWait(String tagID, ChangeWordLockAccessParams changeWordLockAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeWordLockWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            // An empty string is rejected here because the Event forms pass String.Empty to mean
            // that no single tag is addressed. In the Wait forms an empty ID would lose the target
            // tag.
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeWordLockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // Tag IDs are given as text with two characters per byte, so an odd length cannot
            // describe whole bytes. For example, "3000" is two bytes, while "300" is rejected.
            // This check only counts characters; it does not check that they are hex digits.
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("ChangeWordLockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (changeWordLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeWordLockWait - changeWordLockAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            // A new parameter block is built for each call, so no state carries over between
            // commands. Only the operation code and the matching parameter field are set; the
            // other fields keep their defaults.
            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK;
            // The caller's object is stored as it is, not copied. Changing it from another thread
            // while this call runs changes what gets sent.
            accParam.m_ChangeWordLockParams = changeWordLockAccessParams;

            // The access filter is null because the tag ID alone picks the target. tagDataTmp is
            // still passed by ref, but its result is discarded because this command returns
            // nothing to the caller.
            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            // Any result other than RFID_API_SUCCESS is passed to ResultChecker. The name string
            // identifies the failing call in the report, so it should match the method name if the
            // method is renamed.
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeWordLockWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ChangeWordLockEvent is a non-blocking method for Fujitsu's Change Word Lock method.
        /// It immediately returns after sending a Change Word Lock command to the reader.
        /// 
        /// </summary>
        /// <param name="changeWordLockAccessParams">changeWordLockAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeWordLockEvent(ChangeWordLockAccessParams changeWordLockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // The Event form never returns tag data, so this is a throwaway used only to satisfy
            // the by-ref parameter.
            TagData tagDataTmp = null;

            //parameter check
            if (changeWordLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeWordLockEvent - changeWordLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // This uses the same operation code as ChangeWordLockWait. The only differences
            // between the two forms are the tag ID, the access filter and whether the call blocks.
            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK;
            accParam.m_ChangeWordLockParams = changeWordLockAccessParams;

            // String.Empty in place of a tag ID, together with the caller's accessFilter, selects
            // the tags by filter instead of by ID. A null accessFilter is passed on unchanged,
            // because this method does not check it.
            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeWordLockEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ChangeBlockLockWait is a blocking method for Fujitsu's Change Block Group Lock Status method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="changeBlockLockAccessParams">changeBlockLockAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeBlockLockWait(String tagID, ChangeBlockLockAccessParams changeBlockLockAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (changeBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - changeBlockLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK;
            accParam.m_ChangeBlockLockParams = changeBlockLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeBlockLockWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ChangeBlockLockEvent is a non-blocking method for Fujitsu's ChangeBlockLock method.
        /// It immediately returns after sending a ChangeBlockLock command to the reader.
        /// 
        /// </summary>
        /// <param name="changeBlockLockAccessParams">changeBlockLockAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeBlockLockEvent(ChangeBlockLockAccessParams changeBlockLockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (changeBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockLockEvent - changeBlockLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK;
            accParam.m_ChangeBlockLockParams = changeBlockLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            // Success here means only that the command was handed over. The Event form returns
            // right after sending, so the tag's own result is not known at this point.
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeBlockLockEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ReadBlockLockWait is a blocking method for Fujitsu's Read Block Group Lock Status method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="readBlockLockAccessParams">ReadBlockLockAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        /// <returns>A TagData object</returns>
        public TagData ReadBlockLockWait(String tagID, ReadBlockLockAccessParams readBlockLockAccessParams, AntennaInfo antennaInfo)
        {
            TagData tagData = null;

            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (readBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ReadBlockLockWait - readBlockLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // The object is created only after every parameter check has passed, so a rejected
            // call allocates nothing. It is passed by ref, so the native call may replace it.
            tagData = new TagData();

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK;
            accParam.m_ReadBlockLockParams = readBlockLockAccessParams;

            // Only the read and burst Wait forms pass DataPointer and a freshly made TagData, so
            // the native layer can fill in the reply. Every other call passes IntPtr.Zero because
            // no tag data is returned to the caller.
            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagData,
                this.DataPointer,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                // ThrowFailure is passed the handle, the method name, the result code and the Api
                // so the failure can be reported against this reader and this call. Any code after
                // it runs only if ThrowFailure returns without throwing, and in that case null is
                // what gets returned.
                ResultChecker.ThrowFailure(this.ReaderHandle, "ReadBlockLockWait", ret, true, this.Api);
                tagData = null;
            }
            return (tagData);
        }

        /// <summary>
        /// ReadBlockLockEvent is a non-blocking method for Fujitsu's ReadBlockLock method.
        /// It immediately returns after sending a ReadBlockLock command to the reader.
        /// 
        /// </summary>
        /// <param name="readBlockLockAccessParams">readBlockLockAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ReadBlockLockEvent(ReadBlockLockAccessParams readBlockLockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // The Event form of the read returns no TagData, even though ReadBlockLockWait does.
            // Any reply is delivered outside this method.
            TagData tagDataTmp = null;

            //parameter check
            if (readBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ReadBlockLockEvent - readBlockLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK;
            accParam.m_ReadBlockLockParams = readBlockLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ReadBlockLockEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// BurstWriteWait is a blocking method for Fujitsu's Burst Write method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="burstWriteAccessParams">BurstWriteAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        /// <returns>A TagData object</returns>
        public TagData BurstWriteWait(String tagID, BurstWriteAccessParams burstWriteAccessParams, AntennaInfo antennaInfo)
        {
            TagData tagData = null;

            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (burstWriteAccessParams == null)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            // Both checks below look only at the array. BurstWriteDataLength is not checked here,
            // so a zero length field passes the Wait form even though the Event form would reject
            // it.
            if (burstWriteAccessParams.BurstWriteData == null)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams.BurstWriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (burstWriteAccessParams.BurstWriteData.Length == 0)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams.BurstWriteData", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }

            tagData = new TagData();

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE;
            accParam.m_BurstWriteParams = burstWriteAccessParams;

            // DataPointer and a new TagData are passed so the reply for this tag can be filled in
            // and returned. The Event form passes IntPtr.Zero and discards its TagData.
            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagData,
                this.DataPointer,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                // ThrowFailure is passed the handle, the method name, the result code and the Api.
                // If it returns without throwing, the assignment below makes the caller get null
                // rather than a partly filled TagData.
                ResultChecker.ThrowFailure(this.ReaderHandle, "BurstWriteWait", ret, true, this.Api);
                tagData = null;
            }
            return (tagData);
        }

        /// <summary>
        /// BurstWriteEvent is a non-blocking method for Fujitsu's BurstWrite method.
        /// It immediately returns after sending a burst write command to the reader.
        /// 
        /// </summary>
        /// <param name="burstWriteAccessParams">burstWriteAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void BurstWriteEvent(BurstWriteAccessParams burstWriteAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            //parameter check
            if (burstWriteAccessParams == null)
            {
                throw new InvalidUsageException("BurstWriteEvent - burstWriteAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (burstWriteAccessParams.BurstWriteData == null)
            {
                throw new InvalidUsageException("BurstWriteEvent - burstWriteAccessParams.BurstWriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            // The Event form checks the declared BurstWriteDataLength for zero, while the Wait
            // form checks the array's own Length. Neither form compares the two, so a caller has
            // to keep BurstWriteDataLength consistent with the array.
            if (burstWriteAccessParams.BurstWriteDataLength == 0)
            {
                throw new InvalidUsageException("BurstWriteEvent -  burstWriteAccessParams.BurstWriteDataLength", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE;
            accParam.m_BurstWriteParams = burstWriteAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "BurstWriteEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// BurstEraseWait is a blocking method for Fujitsu's Burst Erase method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="burstEraseAccessParams">burstEraseAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        /// <returns>A TagData object</returns>
        public TagData BurstEraseWait(String tagID, BurstEraseAccessParams burstEraseAccessParams, AntennaInfo antennaInfo)
        {
            TagData tagData = null;

            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (burstEraseAccessParams == null)
            {
                throw new InvalidUsageException("BurstEraseWait - burstEraseAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            tagData = new TagData();

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE;
            accParam.m_BurstEraseParams = burstEraseAccessParams;

            // DataPointer and a new TagData are passed so the reply for this tag can be filled in
            // and returned. The Event form passes IntPtr.Zero and discards its TagData.
            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagData,
                this.DataPointer,
                this.IsUTCClockSupported,
                IntPtr.Zero);
            
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                // ThrowFailure is passed the handle, the method name, the result code and the Api.
                // If it returns without throwing, the assignment below makes the caller get null
                // rather than a partly filled TagData.
                ResultChecker.ThrowFailure(this.ReaderHandle, "BurstEraseWait", ret, true, this.Api);
                tagData = null;
            }
            return (tagData);
        }

        /// <summary>
        /// BurstEraseEvent is a non-blocking method for Fujitsu's BurstErase method.
        /// It immediately returns after sending a burst erase command to the reader.
        /// 
        /// </summary>
        /// <param name="burstEraseAccessParams">burstEraseAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void BurstEraseEvent(BurstEraseAccessParams burstEraseAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (burstEraseAccessParams == null)
            {
                throw new InvalidUsageException("BurstEraseEvent - burstEraseAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE;
            accParam.m_BurstEraseParams = burstEraseAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "BurstEraseEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaReadLockWait is a blocking method for Fujitsu's Area Read Lock method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="areaReadLockAccessParams">areaReadLockAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaReadLockWait(String tagID, AreaReadLockAccessParams areaReadLockAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (areaReadLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaReadLockWait - areaReadLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK;
            accParam.m_AreaReadLockParams = areaReadLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaReadLockWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaReadLockEvent is a non-blocking method for Fujitsu's Area Read Lock method.
        /// It immediately returns after sending an Area Read Lock command to the reader.
        /// 
        /// </summary>
        /// <param name="areaReadLockAccessParams">areaReadLockAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaReadLockEvent(AreaReadLockAccessParams areaReadLockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (areaReadLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaReadLockEvent - areaReadLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK;
            accParam.m_AreaReadLockParams = areaReadLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaReadLockEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaWriteLockWait is a blocking method for Fujitsu's Area WriteLock method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">TagId</param>
        /// <param name="areaWriteLockAccessParams">areaWriteLockAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaWriteLockWait(String tagID, AreaWriteLockAccessParams areaWriteLockAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (areaWriteLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWait - areaWriteLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK;
            accParam.m_AreaWriteLockParams = areaWriteLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaWriteLockWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaWriteLockEvent is a non-blocking method for Fujitsu's AreaWriteLock method.
        /// It immediately returns after sending an Area Write Lock command to the reader.
        /// 
        /// </summary>
        /// <param name="areaWriteLockAccessParams">areaWriteLockAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaWriteLockEvent(AreaWriteLockAccessParams areaWriteLockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (areaWriteLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockEvent - areaWriteLockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK;
            accParam.m_AreaWriteLockParams = areaWriteLockAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaWriteLockEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaWriteLockWOPasswordWait is a blocking method for Fujitsu's Area WriteLock WO Password method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">tagID</param>
        /// <param name="areaWriteLockWOPasswordAccessParams">areaWriteLockWOPasswordAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaWriteLockWOPasswordWait(String tagID, AreaWriteLockWOPasswordAccessParams areaWriteLockWOPasswordAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (areaWriteLockWOPasswordAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - areaWriteLockWOPasswordAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            // This is a separate operation code from AREA_WRITELOCK, and it carries its own
            // parameter class with no password field.
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD;
            accParam.m_AreaWriteLockWOPasswordParams = areaWriteLockWOPasswordAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaWriteLockWOPasswordWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// AreaWriteLockWOPasswordEvent is a non-blocking method for Fujitsu's AreaWriteLockWOPassword method.
        /// It immediately returns after sending an Area Write Lock WO Password command to the reader.
        /// 
        /// </summary>
        /// <param name="areaWriteLockWOPasswordAccessParams">areaWriteLockWOPasswordAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void AreaWriteLockWOPasswordEvent(AreaWriteLockWOPasswordAccessParams areaWriteLockWOPasswordAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (areaWriteLockWOPasswordAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordEvent - areaWriteLockWOPasswordAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD;
            accParam.m_AreaWriteLockWOPasswordParams = areaWriteLockWOPasswordAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "AreaWriteLockWOPasswordEvent", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ChangeBlockOrAreaGroupPasswordWait is a blocking method for Fujitsu's Change Block Group Password method.
        /// It blocks the caller thread until the command completes or until the transmission is
        /// terminated by the timeout. 
        /// 
        /// </summary>
        /// <param name="tagID">tagID</param>
        /// <param name="changeBlockOrAreaGroupPasswordAccessParams">changeBlockOrAreaGroupPasswordAccessParams</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeBlockOrAreaGroupPasswordWait(String tagID, ChangeBlockOrAreaGroupPasswordAccessParams changeBlockOrAreaGroupPasswordAccessParams, AntennaInfo antennaInfo)
        {
            //parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if ((tagID.Length % 2) != 0)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (changeBlockOrAreaGroupPasswordAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - changeBlockOrAreaGroupPasswordAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagDataTmp = null;

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            // A single operation code covers both block groups and area groups. The group is
            // chosen by BlockOrAreaGroupOffset in the parameters.
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD;
            accParam.m_ChangeBlockOrAreaGroupPasswordParams = changeBlockOrAreaGroupPasswordAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                tagID,
                ref accParam,
                null,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeBlockOrAreaGroupPasswordWait", ret, true, this.Api);
            }
        }

        /// <summary>
        /// ChangeBlockOrAreaGroupPasswordEvent is a non-blocking method for Fujitsu's ChangeBlockOrAreaGroupPassword method.
        /// It immediately returns after sending a Change Block OR Area Group Password command to the reader.
        /// 
        /// </summary>
        /// <param name="changeBlockOrAreaGroupPasswordAccessParams">changeBlockOrAreaGroupPasswordAccessParams</param>
        /// <param name="accessFilter">accessFilter</param>
        /// <param name="antennaInfo">antennaInfo</param>
        public void ChangeBlockOrAreaGroupPasswordEvent(ChangeBlockOrAreaGroupPasswordAccessParams changeBlockOrAreaGroupPasswordAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagDataTmp = null;

            //parameter check
            if (changeBlockOrAreaGroupPasswordAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordEvent - ChangeBlockOrAreaGroupPasswordAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accParam = new RfidNativeMethods.AccessOperationParams();
            accParam.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD;
            accParam.m_ChangeBlockOrAreaGroupPasswordParams = changeBlockOrAreaGroupPasswordAccessParams;

            RFIDResults ret = this.Api.C1G2AccessOperation(
                this.ReaderHandle,
                String.Empty,
                ref accParam,
                accessFilter,
                antennaInfo,
                null,
                ref tagDataTmp,
                IntPtr.Zero,
                this.IsUTCClockSupported,
                IntPtr.Zero);

            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.ReaderHandle, "ChangeBlockOrAreaGroupPasswordEvent", ret, true, this.Api);
            }
        }
    }
}
