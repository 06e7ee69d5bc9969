/*
 * Runs access operations on RFID tags through a reader and reports failures as exceptions. Each
 * public method checks its arguments, packs them with an operation code into an
 * AccessOperationParams record, and passes that to the api object against readerHandle; any result
 * other than RFID_API_SUCCESS goes to ResultChecker.ThrowFailure. Wait methods address one tag by
 * its ID text, while Event methods pass an empty ID with an AccessFilter. SetTagHandle installs a
 * native tag buffer that ReadWait and BlockPermalockWait fill and that the NXP, Fujitsu and Impinj
 * helpers share. The nested Sequence class keeps a list of Operation objects in step with a native
 * access sequence, and the nested parameter classes carry each operation's settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace rfid.api
{
    /// <summary>
    /// Holds the reader handle, the api object and the tag buffer shared by every access method;
    /// readerHandle, api and isUTCClockSupported are internal fields with no assignment in this
    /// class, so they hold whatever the rest of the assembly stored before a public method runs.
    /// </summary>
    public class TagAccess
    {
        #region constructors
        /// <summary>
        /// The internal constructor means only code inside the assembly can create an instance. It
        /// starts with no tag buffer, then builds the sequence object and the three vendor helpers.
        /// Each helper gets the value isUTCClockSupported has at this moment; the flag is a bool,
        /// so a later change to the field is not carried over to them unless it is assigned again.
        /// </summary>
        internal TagAccess()
        {
            // tagHandle ends up IntPtr.Zero after these two lines, which is the "no buffer" value
            // that ReleaseTag tests.
            tagHandle = new IntPtr();
            tagHandle = IntPtr.Zero;

            // Passing this gives the Sequence a back reference, stored in its owner field.
            OperationSequence = new Sequence(this);
            OperationSequence.isUTCClockSupported = isUTCClockSupported;
            // NXP is the only helper built with both this object and the api reference; the other
            // two get only the flag here and the tag pointer later through SetTagHandle.
            NXP = new NXP(this, api);
            NXP.IsUTCClockSupported = isUTCClockSupported;
            Fujitsu = new Fujitsu();
            Fujitsu.IsUTCClockSupported = isUTCClockSupported;
            Impinj = new Impinj();
            Impinj.IsUTCClockSupported = isUTCClockSupported;
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object, so the native tag buffer is handed
        /// back even if no caller released it. Because ReleaseTag clears the handle, an earlier
        /// explicit release makes this call a no-op.
        /// </summary>
        ~TagAccess()
        {
            ReleaseTag();
        }
        #endregion constructors
        #region ReleaseTag
        /// <summary>
        /// Hands the native tag buffer back through api.DeallocateTag and clears the handle.
        /// Deallocation happens only while the handle is non-zero, so calling this twice in a row,
        /// for example explicitly and then from the finalizer, frees the buffer once.
        /// </summary>
        internal void ReleaseTag()
        {
            if (tagHandle != IntPtr.Zero)
            {
                api.DeallocateTag(readerHandle, tagHandle);
                // Clearing the handle right after deallocation keeps a later call from passing a
                // freed pointer to DeallocateTag a second time.
                tagHandle = IntPtr.Zero;
            }
        }
        #endregion ReleaseTag
        #region func member Reset
        internal void Reset()
        {
               
        }
        #endregion func member Reset
        #region func member SetTagHandle
        /// <summary>
        /// Installs the native buffer that ReadWait and BlockPermalockWait pass to the access call,
        /// and gives the same pointer to the NXP and Impinj result pointers and to the Fujitsu data
        /// pointer, so all four read and write one native buffer. The argument is taken by ref but
        /// only read. From here on ReleaseTag frees this pointer, so the caller hands
        /// responsibility for it to this object.
        /// </summary>
        internal void SetTagHandle(ref IntPtr t)
        {
            tagHandle = t;
                
            NXP.ResultPointer = t;
            Fujitsu.DataPointer = t;
            Impinj.ResultPointer = t;
        }
        #endregion func member SetTagHandle

        #region publicmethods
        #region func member ReadWait
        /// <summary>
        /// Reads data from one tag and returns it as a TagData. The checks run in order: null ID,
        /// empty ID, odd-length ID, null params. Each one throws InvalidUsageException, with the
        /// message text taken from ResourceStrings. For example, an ID of 24 characters passes the
        /// length check and one of 23 throws before anything reaches the reader.
        /// </summary>
        public TagData ReadWait(string tagID, ReadAccessParams readAccessParams, AntennaInfo antennaInfo)
        {
            TagData myTagData = null;

            if(tagID == null)
                throw new InvalidUsageException("ReadWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("ReadWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            // The ID text must have an even number of characters; the same rule appears in every
            // method here that takes a tagID.
            if(tagID.Length%2 != 0)
                throw new InvalidUsageException("ReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if(readAccessParams == null)
                throw new InvalidUsageException("ReadWait - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            // The TagData object is created before the call because it is passed by ref for the
            // native side to fill; the write, kill, lock and erase methods leave theirs null
            // instead.
            myTagData = new TagData();
           
            // AccessOperationParams carries one params slot per kind of operation; only
            // m_ReadAccessParams is filled here, and the operation code tells the native side
            // which slot to use.
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
            myAccessOperationParams.m_ReadAccessParams = readAccessParams;

            // No access filter or trigger is passed, so the tag is selected by tagID alone;
            // tagHandle is passed so the data lands in the buffer set by SetTagHandle, and the
            // final argument is IntPtr.Zero as in every call in this file.
            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                                null, antennaInfo, null, ref myTagData, tagHandle, isUTCClockSupported, IntPtr.Zero);
            
            // The true argument is passed to ThrowFailure on every failure path in this file; if
            // ThrowFailure returns instead of throwing, the next line makes the method return null
            // rather than a partly filled TagData.
            if (RetCode != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "ReadWait", RetCode, true, api);
                myTagData = null;
            }
            return myTagData;
        }
        #endregion func member ReadWait
        #region func member ReadEvent
        /// <summary>
        /// Starts a read whose targets are chosen by accessFilter instead of an ID: the tag ID goes
        /// in as String.Empty and the tag buffer as IntPtr.Zero, and nothing is returned. Only
        /// readAccessParams is null-checked; accessFilter and antennaInfo are passed on as given.
        /// </summary>
        public void ReadEvent(ReadAccessParams readAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // Stays null; it exists only because the native call takes a TagData by ref.
            TagData myTagData = null;

            if(readAccessParams == null)
                throw new InvalidUsageException("ReadEvent - readAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
            myAccessOperationParams.m_ReadAccessParams = readAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams, 
                                                 accessFilter, antennaInfo, null, ref myTagData, IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "ReadEvent", RetCode, true, api);

        }
        #endregion func member ReadEvent
        #region func member WriteWait
        /// <summary>
        /// Writes to one tag. It runs the same ID checks as ReadWait, then requires the params
        /// object, its WriteData array and a nonzero WriteDataLength. WriteDataLength is passed on
        /// as the caller set it and is not compared with the array's size here.
        /// </summary>
        public void WriteWait(string tagID, WriteAccessParams writeAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("WriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("WriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("WriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (writeAccessParams == null)
                throw new InvalidUsageException("WriteWait - writeAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            // A freshly built WriteAccessParams has null WriteData and zero length, so it fails
            // one of these two checks until the caller sets both.
            if (writeAccessParams.WriteData == null)
                throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeAccessParams.WriteDataLength == 0)
                throw new InvalidUsageException("WriteWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));

            // No data comes back from a write, so the result object stays null and no tag buffer
            // is passed.
            TagData myTagData = null;


            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
            myAccessOperationParams.m_WriteAccessParams = writeAccessParams;

            // Same call shape as ReadWait except for the write operation code and IntPtr.Zero in
            // place of tagHandle.
            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams, 
                                                null, antennaInfo, null, ref myTagData,
                                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);
            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "WriteWait", RetCode, true, api);
            
        }
        #endregion func member WriteWait
        #region func member WriteTagIDWait
        /// <summary>
        /// Writes the tag ID field through the specific-field call instead of the general access
        /// call, so no memory bank or offset is involved; the field comes from
        /// WRITE_FIELD_CODE.WRITE_FIELD_TAGID. The checks match WriteWait.
        /// </summary>
        public void WriteTagIDWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("WriteTagIDWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("WriteTagIDWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("WriteTagIDWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (writeSpecificFieldAccessParams == null)
                throw new InvalidUsageException("WriteTagIDWait - writeSpecificFieldAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteData == null)
                throw new InvalidUsageException("WriteTagIDWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteDataLength == 0)
                throw new InvalidUsageException("WriteTagIDWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));

            // The params reference is passed by ref from this method's own parameter, so if the
            // api call swapped the reference, only the local variable would change, never the
            // caller's. No isUTCClockSupported flag or tag buffer takes part in this call.
            RFIDResults RetCode = api.C1G2SpecificFieldWriteAccessOperation(readerHandle, tagID, ref writeSpecificFieldAccessParams, WRITE_FIELD_CODE.WRITE_FIELD_TAGID,
                                         antennaInfo, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "WriteTagIDWait", RetCode, true, api);
            
        }
        #endregion func member WriteTagIDWait
        #region func member WriteKillPasswordWait
        /// <summary>
        /// Same as WriteTagIDWait in every check and call, except that the field code is
        /// WRITE_FIELD_KILLPASSWORD; the data to write comes from WriteData and WriteDataLength.
        /// </summary>
        public void WriteKillPasswordWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("WriteKillPasswordWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("WriteKillPasswordWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("WriteKillPasswordWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (writeSpecificFieldAccessParams == null)
                throw new InvalidUsageException("WriteKillPasswordWait - writeSpecificFieldAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteData == null)
                throw new InvalidUsageException("WriteKillPasswordWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteDataLength == 0)
                throw new InvalidUsageException("WriteKillPasswordWait - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));

             // Only the WRITE_FIELD_CODE argument tells this call apart from the tag ID and access
             // password writes.
             RFIDResults RetCode = api.C1G2SpecificFieldWriteAccessOperation(readerHandle, tagID, ref writeSpecificFieldAccessParams, WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD,
                                         antennaInfo, IntPtr.Zero);

             if (RetCode != RFIDResults.RFID_API_SUCCESS)
                 ResultChecker.ThrowFailure(readerHandle, "WriteKillPasswordWait", RetCode, true, api);
           
        }
        #endregion func member WriteKillPasswordWait
        #region func member WriteAccessPasswordWait
        /// <summary>
        /// Same as WriteTagIDWait in every check and call, except that the field code is
        /// WRITE_FIELD_ACCESSPASSWORD.
        /// </summary>
        public void WriteAccessPasswordWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("WriteAccessPasswordWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("WriteAccessPasswordWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("WriteAccessPasswordWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (writeSpecificFieldAccessParams == null)
                throw new InvalidUsageException("WriteAccessPasswordWait - writeSpecificFieldAccessParams is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteData == null)
                throw new InvalidUsageException("WriteAccessPasswordWait - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeSpecificFieldAccessParams.WriteDataLength == 0)
                throw new InvalidUsageException("WriteAccessPassword - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));

            
           RFIDResults RetCode = api.C1G2SpecificFieldWriteAccessOperation(readerHandle, tagID, ref writeSpecificFieldAccessParams, WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD,
                                         antennaInfo, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "WriteAccessPasswordWait", RetCode, true, api);
            
        }
        #endregion func member WriteAccessPasswordWait


        #region func member WriteEvent
        /// <summary>
        /// Filter-based version of WriteWait: it applies the same three params checks but takes no
        /// ID, passing String.Empty and the caller's accessFilter instead.
        /// </summary>
        public void WriteEvent(WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (writeAccessParams == null)
                throw new InvalidUsageException("WriteEvent - writeAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeAccessParams.WriteData == null)
                throw new InvalidUsageException("WriteEvent - writeAccessParams.WriteData", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (writeAccessParams.WriteDataLength == 0)
                throw new InvalidUsageException("WriteEvent - writeAccessParams.Length", ResourceStrings.GetString("ERROR_PARAM_ZERO_LENGTH"));


            TagData myTagData = null;

            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
            myAccessOperationParams.m_WriteAccessParams = writeAccessParams;

            // Unlike WriteWait, the filter argument is the caller's accessFilter, which is not
            // null-checked here.
            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams,
                                                accessFilter, antennaInfo, null, ref myTagData,
                                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);
            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "WriteEvent", RetCode, true, api);
        }
        #endregion func member WriteEvent
        #region func member KillWait
        /// <summary>
        /// Sends a kill to one tag. The ID is checked the same way as in ReadWait, and
        /// KillAccessParams supplies the kill password, which defaults to 0.
        /// </summary>
        public void KillWait(string tagID, KillAccessParams killAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("KillWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("KillWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("KillWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (killAccessParams == null)
                throw new InvalidUsageException("KillWait - killAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

           
            TagData myTagData = null;
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            // The kill settings go in the m_KillAccessParams slot; the other slots of the record
            // are left at their defaults.
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
            myAccessOperationParams.m_KillAccessParams = killAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                null, antennaInfo, null, ref myTagData,
                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

             if (RetCode != RFIDResults.RFID_API_SUCCESS)
                 ResultChecker.ThrowFailure(readerHandle, "KillWait", RetCode, true, api);
        }
        #endregion func member KillWait
        #region func member KillEvent
        /// <summary>
        /// Filter-based kill: only killAccessParams is checked, and the targets come from
        /// accessFilter with an empty ID.
        /// </summary>
        public void KillEvent(KillAccessParams killAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (killAccessParams == null)
                throw new InvalidUsageException("KillEvent - killAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 

            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
            myAccessOperationParams.m_KillAccessParams = killAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams,
                                                accessFilter, antennaInfo, null, ref myTagData,
                                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "KillEvent", RetCode, true, api);
        }
        #endregion func member KillEvent
        #region func member LockWait
        /// <summary>
        /// Locks memory areas on one tag. LockAccessParams carries an access password and a
        /// LOCK_PRIVILEGE array indexed by the LOCK_DATA_FIELD positions its properties expose. The
        /// array's contents and length are passed on without a check here.
        /// </summary>
        public void LockWait(string tagID, LockAccessParams lockAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("LockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("LockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("LockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (lockAccessParams == null)
                throw new InvalidUsageException("LockWait - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null;
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
            myAccessOperationParams.m_LockAccessParams = lockAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                null, antennaInfo, null, ref myTagData,
                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "LockWait", RetCode, true, api);
        }
        #endregion func member LockWait
        #region func member LockEvent
        /// <summary>
        /// Filter-based lock; the same record as LockWait goes to the native side, with
        /// String.Empty as the ID and the caller's filter.
        /// </summary>
        public void LockEvent(LockAccessParams lockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (lockAccessParams == null)
                throw new InvalidUsageException("LockEvent - lockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
            myAccessOperationParams.m_LockAccessParams = lockAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams,
                                                 accessFilter, antennaInfo, null, ref myTagData,
                                                 IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "LockEvent", RetCode, true, api);
        }
        #endregion func member LockEvent
        #region func member BlockWriteWait
        /// <summary>
        /// Block write to one tag, using the same WriteAccessParams type as WriteWait. Only the ID
        /// and a non-null params object are checked; WriteData and WriteDataLength reach the native
        /// call unchecked, unlike in WriteWait.
        /// </summary>
        public void BlockWriteWait(string tagID, WriteAccessParams writeAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("BlockWriteWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("BlockWriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("BlockWriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));


            if (writeAccessParams == null)
                throw new InvalidUsageException("BlockWriteWait - writeAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            // BLOCK_WRITE reuses the m_WriteAccessParams slot; the operation code alone separates
            // it from a plain write.
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
            myAccessOperationParams.m_WriteAccessParams = writeAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                null, antennaInfo, null, ref myTagData,
                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "BlockWriteWait", RetCode, true, api);
        }
        #endregion func member BlockWriteWait
        #region func member BlockWriteEvent
        /// <summary>
        /// Filter-based block write; as in BlockWriteWait, only the params reference is
        /// null-checked before the call.
        /// </summary>
        public void BlockWriteEvent(WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (writeAccessParams == null)
                throw new InvalidUsageException("BlockWriteEvent - writeAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
            myAccessOperationParams.m_WriteAccessParams = writeAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams, 
                                       accessFilter, antennaInfo, null, ref myTagData, IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "BlockWriteEvent", RetCode, true, api);
        }
        #endregion func member BlockWriteEvent
        #region func member BlockEraseWait
        /// <summary>
        /// Erases a block range on one tag. BlockEraseAccessParams defaults to the user memory
        /// bank, while the read, write and permalock params default to the EPC bank, so a caller
        /// who sets only offset and count erases user memory.
        /// </summary>
        public void BlockEraseWait(string tagID, BlockEraseAccessParams blockEraseAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("BlockEraseWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("BlockEraseWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("BlockEraseWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (blockEraseAccessParams == null)
                throw new InvalidUsageException("BlockEraseWait - blockEraseAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
            myAccessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                null, antennaInfo, null, ref myTagData,
                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "BlockEraseWait", RetCode, true, api);
        }
        #endregion func member BlockEraseWait
        #region func member BlockEraseEvent
        /// <summary>
        /// Filter-based block erase, checking only the params reference.
        /// </summary>
        public void BlockEraseEvent(BlockEraseAccessParams blockEraseAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (blockEraseAccessParams == null)
                throw new InvalidUsageException("BlockEraseEvent - blockEraseAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
            myAccessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams,
                                                accessFilter, antennaInfo, null, ref myTagData,
                                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "BlockEraseEvent", RetCode, true, api);
        }
        #endregion func member BlockEraseEvent
        #region func BlockPermalockWait
        /// <summary>
        /// Permalocks blocks on one tag and returns the resulting TagData. Along with ReadWait, it
        /// is one of only two methods in this class that pass tagHandle and return data; the result
        /// lands in the buffer set by SetTagHandle and in the returned object.
        /// </summary>
        public TagData BlockPermalockWait(string tagID, BlockPermalockAccessParams blockPermalockAccessParams, AntennaInfo antennaInfo)
        {

            TagData myTagData = null;            

            if (tagID == null)
                throw new InvalidUsageException("BlockPermalockWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("BlockPermalockWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("BlockPermalockWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

            if (blockPermalockAccessParams == null)
                throw new InvalidUsageException("BlockPermalockWait - blockPermalockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            // Created before the call for the same reason as in ReadWait: it is filled by ref.
            myTagData = new TagData();

            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
            myAccessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                null, antennaInfo, null, ref myTagData,
                tagHandle, isUTCClockSupported, IntPtr.Zero);

            // As in ReadWait, a failure that ThrowFailure does not turn into an exception yields
            // null rather than a partly filled result.
            if (RetCode != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "BlockPermalockWait", RetCode, true, api);
                myTagData = null;
            }

            return myTagData;
        }
        #endregion func BlockPermalockWait
        #region func member BlockPermalockEvent
        /// <summary>
        /// Filter-based permalock; the result object stays null and IntPtr.Zero is passed as the
        /// buffer, so no data comes back from this call.
        /// </summary>
        public void BlockPermalockEvent(BlockPermalockAccessParams blockPermalockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData myTagData = null;

	        if(blockPermalockAccessParams == null)
		        throw new InvalidUsageException("BlockPermalockEvent - blockPermalockAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
            myAccessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, String.Empty, ref myAccessOperationParams,
                                                 accessFilter, antennaInfo, null, ref myTagData,
                                                 IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "BlockPermalockEvent", RetCode, true, api);
        }
        #endregion func member BlockPermalockEvent
        #region func member RecommisionWait
        /// <summary>
        /// Recommissions one tag; RecommisionAccessParams supplies the kill password and the
        /// recommission operation code, which defaults to RECOMMISSION_DISABLE_PASSWORD.
        /// </summary>
        public void RecommisionWait(string tagID, RecommisionAccessParams recommisionAccessParams, AntennaInfo antennaInfo)
        {
            if (tagID == null)
                throw new InvalidUsageException("RecommisionWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            if (tagID.Length == 0)
                throw new InvalidUsageException("RecommisionWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));

            if (tagID.Length % 2 != 0)
                throw new InvalidUsageException("RecommisionWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));


           if (recommisionAccessParams == null)
                throw new InvalidUsageException("RecommisionWait - recommisionAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));


            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION;
            myAccessOperationParams.m_RecommisionAccessParams = recommisionAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, tagID, ref myAccessOperationParams,
                                null, antennaInfo, null, ref myTagData,
                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "RecommisionWait", RetCode, true, api);
        }
        #endregion func member RecommisionWait
        #region func member RecommisionEvent
        /// <summary>
        /// Filter-based recommission with an empty ID; only the params reference is checked.
        /// </summary>
        public void RecommisionEvent(RecommisionAccessParams recommisionAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            if (recommisionAccessParams == null)
		        throw new InvalidUsageException("RecommisionEvent - recommisionAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));

            TagData myTagData = null; 
            RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
            myAccessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION;
            myAccessOperationParams.m_RecommisionAccessParams = recommisionAccessParams;

            RFIDResults RetCode = api.C1G2AccessOperation(readerHandle, string.Empty, ref myAccessOperationParams,
                                                accessFilter, antennaInfo, null, ref myTagData,
                                                IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "RecommisionEvent", RetCode, true, api);
        }
        #endregion func member RecommisionEvent
        #region func member GetLastAccessResult
        /// <summary>
        /// Fills successCount and failureCount through their ref arguments from
        /// api.GetLastAccessResult for this reader. A failed call goes to ThrowFailure, and the two
        /// variables then hold whatever the api call left in them.
        /// </summary>
        public void GetLastAccessResult(ref uint successCount, ref uint failureCount)
        {
            RFIDResults RetCode = api.GetLastAccessResult(readerHandle, ref successCount, ref failureCount);
            
            if (RetCode != RFIDResults.RFID_API_SUCCESS)
                ResultChecker.ThrowFailure(readerHandle, "GetLastAccessResult", RetCode, true, api);
        }
        #endregion func member GetLastAccessResult
        #endregion publicmethods
        #region fieldmembers
        /// <summary>
        /// Native reader handle. It is the first argument of every access call outside Sequence and
        /// is also passed to ThrowFailure.
        /// </summary>
        internal IntPtr readerHandle;
        /// <summary>
        /// Native tag buffer, or IntPtr.Zero when none. SetTagHandle sets it, ReleaseTag frees and
        /// clears it, and it is passed only by ReadWait and BlockPermalockWait.
        /// </summary>
        internal IntPtr tagHandle;
        /// <summary>
        /// Passed to every general access call and copied by value into the sequence and vendor
        /// helpers when the constructor runs.
        /// </summary>
        internal bool isUTCClockSupported;
        /// <summary>
        /// Public field created once in the constructor; replacing it from outside drops the link
        /// to the sequence built there.
        /// </summary>
        public Sequence OperationSequence;
        /// <summary>
        /// Vendor helper sharing tagHandle as its ResultPointer after SetTagHandle.
        /// </summary>
        public NXP NXP;
        /// <summary>
        /// Vendor helper sharing tagHandle as its DataPointer after SetTagHandle.
        /// </summary>
        public Fujitsu Fujitsu;
        /// <summary>
        /// Vendor helper sharing tagHandle as its ResultPointer after SetTagHandle.
        /// </summary>
        public Impinj Impinj;
        /// <summary>
        /// Every native call and every error conversion goes through this object; it is passed to
        /// ThrowFailure with each failure code.
        /// </summary>
        internal RfidApi4Abstract api;
        #endregion fieldmembers
        #region nested class Sequence
        /// <summary>
        /// Mirrors a native access sequence named by sequenceHandle. Add and Delete change the
        /// native sequence first and then the managed list, so Length and the indexer follow the
        /// operations sent to the native side. Start initialises the sequence, PerformSequence runs
        /// it, and StopSequence halts it.
        /// </summary>
        public class Sequence
        {
            #region constructor OperationSequence
            /// <summary>
            /// Sets up only the empty list and the back reference; sequenceHandle, api and
            /// isUTCClockSupported stay at their default values until code elsewhere in the
            /// assembly assigns them.
            /// </summary>
            internal Sequence(TagAccess tagAccess)
            {
                m_alOperationSequence = new ArrayList();
                owner = tagAccess;
            }
            #endregion constructor OperationSequence
            #region func member Start
            /// <summary>
            /// Internal entry point that prepares the native sequence through
            /// InitializeAccessSequence.
            /// </summary>
            internal void Start()
            {
                InitializeAccessSequence();
	        }
            #endregion func member Start

            #region private func member InitializeAccessSequence
            /// <summary>
            /// Accepts RFID_ACCESS_SEQUENCE_IN_USE as well as success, so a second Start on a
            /// sequence that is already initialised goes on without an exception.
            /// </summary>
            private void InitializeAccessSequence()
            {
                // Every call in this class uses sequenceHandle rather than the owner's
                // readerHandle, and failures report sequenceHandle to ThrowFailure as well.
                RFIDResults RetCode = api.InitializeAccessSequence(sequenceHandle);

                if (RetCode != RFIDResults.RFID_API_SUCCESS && RFIDResults.RFID_ACCESS_SEQUENCE_IN_USE != RetCode)
                    ResultChecker.ThrowFailure(sequenceHandle, "InitSequence", RetCode, true, api);
	        }
            #endregion private func member InitializeAccessSequence
            #region public methods
            #region func member PerformSequence
            /// <summary>
            /// Runs the queued operations through the same C1G2AccessOperation entry point as
            /// single operations. No operation code, ID, filter, antenna or trigger is supplied,
            /// since the operations themselves come from the native sequence.
            /// </summary>
            public void PerformSequence()
            {
                TagData myTagData = null; 
                RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
                // This flag tells the access call to run the sequence instead of reading an
                // operation code from the record.
                myAccessOperationParams.isPerformingAccessSequence = true;
                
                RFIDResults RetCode = api.C1G2AccessOperation(sequenceHandle, String.Empty, ref myAccessOperationParams,
                                                null, null, null, ref myTagData, IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "PerformSequence", RetCode, true, api);
            }
            #endregion func member PerformSequence
            #region func member PerformSequence
            /// <summary>
            /// Same as the parameterless overload but passes the caller's filter, antenna and
            /// trigger info. Neither overload checks these arguments, and TagAccess's single-tag
            /// methods never pass a trigger, so this is the only path here that takes one.
            /// </summary>
            public void PerformSequence(AccessFilter accessFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo)
            {
                TagData myTagData = null; 
                RfidNativeMethods.AccessOperationParams myAccessOperationParams = new RfidNativeMethods.AccessOperationParams();
                myAccessOperationParams.isPerformingAccessSequence = true;
                
                RFIDResults RetCode = api.C1G2AccessOperation(sequenceHandle, String.Empty, ref myAccessOperationParams, 
                                                accessFilterInfo, antennaInfo, triggerInfo, ref myTagData, IntPtr.Zero, isUTCClockSupported, IntPtr.Zero);

                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "PerformSequence", RetCode, true, api);
            }
            #endregion func member PerformSequence
            #region func StopSequence
            /// <summary>
            /// Halts the native sequence; any non-success result goes to ThrowFailure with the
            /// sequence handle.
            /// </summary>
            public void StopSequence()
            {
                 RFIDResults RetCode = api.StopAccessSequence(sequenceHandle);

                 if (RetCode != RFIDResults.RFID_API_SUCCESS)
                     ResultChecker.ThrowFailure(sequenceHandle, "StopSequence", RetCode, true, api);
            }
            #endregion func member StopSequence
            #endregion public methods
            #region private methods
            #region func member DeinitializeAccessSequence
            /// <summary>
            /// Tears down the native sequence. Unlike InitializeAccessSequence, it has no exception
            /// for the in-use code: every non-success result goes to ThrowFailure.
            /// </summary>
            private void DeinitializeAccessSequence()
            {
                RFIDResults RetCode = api.DeinitializeAccessSequence(sequenceHandle);

                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "DeInitSequence", RetCode, true, api);
	        }
            #endregion func member DeinitializeAccessSequence
            #endregion private methods
            #region properties
            #region property Length
            /// <summary>
            /// Counts the managed list only; it asks nothing of the native side.
            /// </summary>
            public int Length
            {
                get
                {
                    return m_alOperationSequence.Count;
                }
            }
            #endregion property Length
            #region indexer
            /// <summary>
            /// Accepts indices from 0 to Count - 1. For example, with three operations an index of
            /// 3 or -1 throws InvalidUsageException rather than the ArgumentOutOfRangeException
            /// that ArrayList itself would raise.
            /// </summary>
            public Operation this[int index]
            {
                get
                {
                    if (0 <= index && index < m_alOperationSequence.Count)
                    {
                        // The list is a non-generic ArrayList, so each entry is cast back to
                        // Operation.
                        return (Operation)m_alOperationSequence[index];
                    }
                    else
                        throw new InvalidUsageException("OperationSequence[] : ", ResourceStrings.GetString("ERROR_INDEXOUTOFRANGE"));
                }
            }
            #endregion indexer
            #endregion properties

            #region func member Add
            /// <summary>
            /// Adds the operation to the native sequence and then to the managed list. Because
            /// operation is passed by ref to the api call, the reference stored in the list is
            /// whatever that variable holds after the call, and the caller's own reference is not
            /// replaced.
            /// </summary>
            public void Add(Operation operation)
            {
                RFIDResults RetCode = api.AddOperationToAccessSequence(sequenceHandle, ref operation);
                
                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "Add", RetCode, true, api);
                
                m_alOperationSequence.Add(operation);
            }
            #endregion func member Add

            #region func member Delete
            /// <summary>
            /// Names the operation to the native side by its sequenceIndex, then removes it from
            /// the list with ArrayList.Remove. That removal matches by Equals, which Operation does
            /// not override, so it matches by reference, and an object not in the list is ignored
            /// without error.
            /// </summary>
            public void Delete(Operation operation)
            {
                RFIDResults RetCode = api.DeleteOperationFromAccessSequence(sequenceHandle, operation.sequenceIndex);
                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "Delete", RetCode, true, api);
                
                // Removing shifts later entries down one place in the list, so indexer positions
                // change while each Operation keeps its own sequenceIndex.
                m_alOperationSequence.Remove(operation);
            }
            #endregion func member Delete
            #region func member DeleteAll
            /// <summary>
            /// Sends the native delete with index 0 and then empties the whole managed list;
            /// nothing is checked before the call, so an empty sequence still reaches the native
            /// side.
            /// </summary>
            public void DeleteAll()
            {
                RFIDResults RetCode = api.DeleteOperationFromAccessSequence(sequenceHandle, 0);
                
                if (RetCode != RFIDResults.RFID_API_SUCCESS)
                    ResultChecker.ThrowFailure(sequenceHandle, "DeleteAll", RetCode, true, api);

                m_alOperationSequence.Clear();
            }
            #endregion func member DeleteAll
            #region public class Operation
            /// <summary>
            /// One step in a sequence: AccessOperationCode picks the operation, and the matching
            /// params field supplies its arguments. Every params field is created in the
            /// constructor, so callers can set values on the one they need without a null check.
            /// </summary>
            public class Operation
            {
                #region public properties
                /// <summary>
                /// Plain getter and setter; the value is not checked against the params fields, so
                /// a code whose params were left at defaults runs with those defaults.
                /// </summary>
                public ACCESS_OPERATION_CODE AccessOperationCode
                {
                    get
                    {
                        return hm_AccessOperationCode;
                    }
                    set
                    {
                         hm_AccessOperationCode = value;
                    }
                }
                /// <summary>
                /// Read-only view of sequenceIndex, which Delete uses to name this operation to the
                /// native side; it reads 0 until something in the assembly sets the internal field.
                /// </summary>
                public UInt32 OperationIndex
                {
                   get
                    {
                        return sequenceIndex;
                    }
                }
             	#endregion public properties

            
                #region public constructors
                /// <summary>
                /// Creates a default instance of every params type, including the NXP, Fujitsu and
                /// Impinj ones, so every field is non-null whichever code is chosen.
                /// BlockWriteAccessParams is a separate WriteAccessParams object from
                /// WriteAccessParams, so plain writes and block writes keep their own data.
                /// </summary>
                public Operation()
                {
                     this.ReadAccessParams = new ReadAccessParams();
                     this.WriteAccessParams = new WriteAccessParams();
                     BlockWriteAccessParams = new WriteAccessParams();
                     this.LockAccessParams = new LockAccessParams();
                     this.KillAccessParams = new KillAccessParams();
                     this.BlockEraseAccessParams = new BlockEraseAccessParams();
                     SetEASParams = new NXP.SetEASParams();
                     ReadProtectParams = new NXP.ReadProtectParams();
                     ResetReadProtectParams = new NXP.ResetReadProtectParams();
                     BlockPermaLockAccessParams = new BlockPermalockAccessParams();
                     ChangeConfigParams = new NXP.ChangeConfigParams();
                     ChangeWordLockParams = new Fujitsu.ChangeWordLockAccessParams();
                     ChangeBlockLockParams = new Fujitsu.ChangeBlockLockAccessParams();
                     ReadBlockLockParams = new Fujitsu.ReadBlockLockAccessParams();
                     BurstWriteParams = new Fujitsu.BurstWriteAccessParams();
                     BurstEraseParams = new Fujitsu.BurstEraseAccessParams();
                     ChangeBlockOrAreaGroupPasswordParams = new Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams();
                     AreaReadLockParams = new Fujitsu.AreaReadLockAccessParams();
                     AreaWriteLockParams = new Fujitsu.AreaWriteLockAccessParams();
                     AreaWriteLockWOPasswordParams = new Fujitsu.AreaWriteLockWOPasswordAccessParams();
                     QTWriteParams = new Impinj.QTWriteAccessParams();
                     QTReadParams = new Impinj.QTReadAccessParams();
                     RecommisionAccessParams = new TagAccess.RecommisionAccessParams();
                }
                #endregion public constructors
                #region public fieldmembers
                /// <summary>
                /// Left at the enum's zero value until AccessOperationCode is set.
                /// </summary>
                ACCESS_OPERATION_CODE hm_AccessOperationCode;
                public ReadAccessParams ReadAccessParams;
                public WriteAccessParams WriteAccessParams;
                public LockAccessParams LockAccessParams;
                public KillAccessParams KillAccessParams;
                public BlockEraseAccessParams BlockEraseAccessParams;
                /// <summary>
                /// Separate from WriteAccessParams above, even though both have the same type.
                /// </summary>
                public WriteAccessParams BlockWriteAccessParams;
                public BlockPermalockAccessParams BlockPermaLockAccessParams;
                public NXP.SetEASParams SetEASParams;
                public NXP.ReadProtectParams ReadProtectParams;
                public NXP.ResetReadProtectParams ResetReadProtectParams;
                public NXP.ChangeConfigParams ChangeConfigParams;
                public Fujitsu.ChangeWordLockAccessParams ChangeWordLockParams;
                public Fujitsu.ChangeBlockLockAccessParams ChangeBlockLockParams;
                public Fujitsu.ReadBlockLockAccessParams ReadBlockLockParams;
                public Fujitsu.BurstWriteAccessParams BurstWriteParams;
                public Fujitsu.BurstEraseAccessParams BurstEraseParams;
                public Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams ChangeBlockOrAreaGroupPasswordParams;
                public Fujitsu.AreaReadLockAccessParams AreaReadLockParams;
                public Fujitsu.AreaWriteLockAccessParams AreaWriteLockParams;
                public Fujitsu.AreaWriteLockWOPasswordAccessParams AreaWriteLockWOPasswordParams;
                public Impinj.QTWriteAccessParams QTWriteParams;
                public Impinj.QTReadAccessParams QTReadParams;
                public RecommisionAccessParams RecommisionAccessParams;
                /// <summary>
                /// Internal position used by Delete and exposed through OperationIndex.
                /// </summary>
                internal uint sequenceIndex;
                #endregion public fieldmembers
            }
            #endregion public class Operation

            #region private fieldmembers
            /// <summary>
            /// Operation objects in the order Add stored them; Length and the indexer read only
            /// this list.
            /// </summary>
            System.Collections.ArrayList m_alOperationSequence;  
            /// <summary>
            /// Native handle of the sequence, used by every call in this class in place of a reader
            /// handle.
            /// </summary>
            internal IntPtr sequenceHandle;
            /// <summary>
            /// Back reference to the TagAccess that created this sequence, set in the constructor.
            /// </summary>
            internal TagAccess owner;
            /// <summary>
            /// Copy of the owner's flag, passed to both PerformSequence overloads.
            /// </summary>
            internal bool isUTCClockSupported;
            /// <summary>
            /// Abstraction for every native sequence call and for ThrowFailure.
            /// </summary>
            internal RfidApi4Abstract api;
            #endregion private fieldmembers
        }
        #endregion nested class Sequence
        #region nested parameter class
        #region public class ReadAccessParams
        /// <summary>
        /// Settings for a read: memory bank, byte offset, byte count and access password. The
        /// defaults are EPC bank, offset 0, count 0 and password 0, and a count of 0 reaches the
        /// native call unchanged, since ReadWait checks only that the object is non-null.
        /// </summary>
        public class ReadAccessParams
        {
            #region constructor ReadAccessParams
            public ReadAccessParams()
            {
                hm_ByteOffset = 0;
                hm_AccessPassword = 0;
                hm_ByteCount = 0;
                hm_MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            }
            #endregion constructor ReadAccessParams
            #region properties
            #region property MemoryBank
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return hm_MemoryBank;
                }
                set
                {
                    hm_MemoryBank = value;
                }
            }
            #endregion property MemoryBank
            #region property ByteOffset
            public uint ByteOffset
            {
                get
                {
                    return hm_ByteOffset;
                }
                set
                {
                    hm_ByteOffset = value;
                }
            }
            #endregion property ByteOffset
            #region property ByteCount
            public uint ByteCount
            {
                get
                {
                    return hm_ByteCount;
                }
                set
                {
                    hm_ByteCount = value;
                }
            }
            #endregion property ByteCount
            #region property AccessPassword
            public uint AccessPassword
            {
                get
                {
                    return hm_AccessPassword;
                }
                set
                {
                    hm_AccessPassword = value;
                }
            }
            #endregion property AccessPassword
            #endregion properties
            #region private fieldmembers
            MEMORY_BANK hm_MemoryBank;
            uint hm_ByteOffset;
            uint hm_ByteCount;
            uint hm_AccessPassword;
            #endregion private fieldmembers
        }
        #endregion public class ReadAccessParams
        #region public writeaccessparams
        /// <summary>
        /// Settings for plain and block writes. WriteData starts null and WriteDataLength at 0, so
        /// WriteWait and WriteEvent reject a fresh instance until both are set, while the block
        /// write methods pass it on as is.
        /// </summary>
        public class WriteAccessParams
        {
            #region constructor writeaccessparams
            public WriteAccessParams()
            {
                hm_pWriteData = null;
                hm_ByteOffset = 0;
                hm_WriteDataLength = 0;
                hm_AccessPassword = 0;
                hm_MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            }
            #endregion constructor writeaccessparams
            #region publicproperty memorybank
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return hm_MemoryBank;
                }
                set
                {
                    hm_MemoryBank = value;
                }
            }
            #endregion publicproperty memorybank
            #region publicproperty byteoffset
            public uint ByteOffset
            {
                get
                {
                    return hm_ByteOffset;
                }
                set
                {
                    hm_ByteOffset = value;
                }
            }
            #endregion publicproperty byteoffset
            #region publicproperty writedatalength
            public uint WriteDataLength
            {
                get
                {
                    return hm_WriteDataLength;
                }
                set
                {
                    hm_WriteDataLength = value;
                }
            }
            #endregion publicproperty writedatalength
            #region publicproperty accesspassword
            public uint AccessPassword
            {
                get
                {
                    return hm_AccessPassword;
                }
                set
                {
                    hm_AccessPassword = value;
                }
            }
            #endregion publicproperty accesspassword
            #region publicproperty writedata
            /// <summary>
            /// The getter returns the stored array itself and the setter keeps the caller's array,
            /// so changes made to it after assignment are visible here.
            /// </summary>
            public byte[] WriteData
            {
                get
                {
                    return hm_pWriteData;
                }
                set
                {
                    hm_pWriteData = value;
                }
            }
            #endregion publicproperty writedata
            #region privatefieldmembers
            MEMORY_BANK hm_MemoryBank;
            uint hm_ByteOffset;
            uint hm_WriteDataLength;
            uint hm_AccessPassword;
            byte[] hm_pWriteData;
            #endregion privatefieldmembers
        }
        #endregion public writeaccessparams
        #region public writespecificfieldaccessparams
        /// <summary>
        /// Settings for the three field writes. It has no bank or offset, because the field is
        /// chosen by the WRITE_FIELD_CODE of the method it is passed to. Those methods reject null
        /// WriteData or a zero WriteDataLength.
        /// </summary>
        public class WriteSpecificFieldAccessParams
        {
            #region constructor writespecificfieldaccessparams
            public WriteSpecificFieldAccessParams()
            {
                hm_pWriteData = null;
                hm_WriteDataLength = 0;
                hm_AccessPassword = 0;
            }
            #endregion constructor writespecificfieldaccessparams
            #region publicproperties
            #region publicproperty writedatalength
            public uint WriteDataLength
            {
                get
                {
                    return hm_WriteDataLength;
                }
                set
                {
                    hm_WriteDataLength = value;
                }
            }
            #endregion publicproperty writedatalength
            #region publicproperty accesspassword
            public uint AccessPassword
            {
                get
                {
                    return hm_AccessPassword;
                }
                set
                {
                    hm_AccessPassword = value;
                }
            }
            #endregion publicproperty accesspassword
            #region publicproperty writedata
            public byte[] WriteData
            {
                get
                {
                    return hm_pWriteData;
                }
                set
                {
                    hm_pWriteData = value;
                }
            }
            #endregion publicproperty writedata
            #endregion publicproperties
            #region privatefieldmembers
            uint hm_WriteDataLength;
            uint hm_AccessPassword;
            byte[] hm_pWriteData;
            #endregion privatefieldmembers
        }
        #endregion public writespecificfieldaccessparams
        #region public class LockAccessParams
        /// <summary>
        /// Settings for a lock: an access password and a LOCK_PRIVILEGE array with one slot per
        /// lockable area. The int properties below give the slot index for each area, so callers
        /// write for example LockPrivilege[EPCMemory].
        /// </summary>
        public class LockAccessParams
        {
            #region constructor LockAccessParams
            public LockAccessParams()
            {
                hm_uiAccessPassword = 0;
                // The new array's elements start at LOCK_PRIVILEGE's zero value, so a slot the
                // caller never sets is sent with that value.
                LockPrivilege = new LOCK_PRIVILEGE[lockPrivilegeCount];
            }
			#endregion constructor LockAccessParams
            #region field members
			/// <summary>
			/// These properties are instance members but depend on no instance state; each returns
			/// a LOCK_DATA_FIELD value cast to int for use as an array index.
			/// </summary>
			public int KillPasswordMemory
			{
				get
				{
					return (int)LOCK_DATA_FIELD.LOCK_KILL_PASSWORD;
				}
			}
			public int AccessPasswordMemory
			{
				get
				{
					return (int)LOCK_DATA_FIELD.LOCK_ACCESS_PASSWORD;
				}
			}
			public int EPCMemory
			{
				get
				{
					return (int)LOCK_DATA_FIELD.LOCK_EPC_MEMORY;
				}
			}
			public int TIDMemory
			{
				get
				{
					return (int)LOCK_DATA_FIELD.LOCK_TID_MEMORY;
				}
			}
			public int UserMemory
			{
				get
				{
					return (int)LOCK_DATA_FIELD.LOCK_USER_MEMORY;
				}
			}
			/// <summary>
			/// Must match the number of LOCK_DATA_FIELD slots. The constructor sizes
			/// LockPrivilege by it, so every index property stays in range.
			/// </summary>
			internal const int lockPrivilegeCount = 5;
			#endregion field members

            #region Properties
            #region property AccessPassword
            public uint AccessPassword
            {
                get
                {
                    return hm_uiAccessPassword;
                }
                set
                {
                    hm_uiAccessPassword = value;
                }
            }
            #endregion property AccessPassword
            #region property LockPriviledge
            /// <summary>
            /// The setter stores any array the caller gives, including null or one of a different
            /// length, in place of the one sized in the constructor.
            /// </summary>
            public LOCK_PRIVILEGE[] LockPrivilege
            {
                get
                {
                    return hm_LockPriviledgeArray;
                }
                set
                {
                    hm_LockPriviledgeArray = value;
                }
            }
            #endregion property LockPriviledge
	        #region privatefieldmembers
            private uint hm_uiAccessPassword;
            private LOCK_PRIVILEGE[] hm_LockPriviledgeArray;
            #endregion privatefieldmembers
            #endregion Properties
        }
        #endregion public class LockAccessParams
        #region public class KillAccessParams
        /// <summary>
        /// Settings for a kill: only the kill password, which starts at 0.
        /// </summary>
        public class KillAccessParams
        {
	        #region constructor KillAccessParams
	        public KillAccessParams()
	        {
                hm_uiKillPassword = 0;
	        }
	        #endregion constructor KillAccessParams
	        #region public properties
	        #region property KillPassword
                public uint KillPassword
                {
                    get
                    {
                        return hm_uiKillPassword;
                    }
                    set
                    {
                        hm_uiKillPassword = value;
                    }
                }
	        #endregion property KillPassword
            #endregion public properties
	        #region privatefieldmembers
            private uint hm_uiKillPassword;
	        #endregion privatefieldmembers
        }
        #endregion public class KillAccessParams
        #region public class BlockEraseAccessParams
        /// <summary>
        /// Settings for a block erase; the user memory bank is the default here, unlike the read
        /// and write params, which default to EPC.
        /// </summary>
        public class BlockEraseAccessParams
        {
            #region constructor BlockEraseAccessParams
            public BlockEraseAccessParams()
            {
                hm_MemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                hm_AccessPassword = 0;
                hm_ByteCount = 0;
                hm_ByteOffset = 0;
            }
            #endregion constructor BlockEraseAccessParams
            #region field member properties
            #region property MemoryBank
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return hm_MemoryBank;
                }
                set
                {
                    hm_MemoryBank = value;
                }
            }
            #endregion property MemoryBank
            #region property ByteOffset
            public uint ByteOffset
            {
                get
                {
                    return hm_ByteOffset;
                }
                set
                {
                    hm_ByteOffset = value;
                }
            }
            #endregion property ByteOffset
            #region property ByteCount
            public uint ByteCount
            {
                get
                {
                    return hm_ByteCount;
                }
                set
                {
                    hm_ByteCount = value;
                }
            }
            #endregion property ByteCount
            #region property AccessPassword
            public uint AccessPassword
            {
                get
                {
                    return hm_AccessPassword;
                }
                set
                {
                    hm_AccessPassword = value;
                }
            }
            #endregion property AccessPassword
            #endregion field member properties
            #region privatefieldmembers
            MEMORY_BANK hm_MemoryBank;
            uint hm_ByteOffset;
            uint hm_ByteCount;
            uint hm_AccessPassword;
            #endregion privatefieldmembers
        }
        #endregion public class BlockEraseAccessParams
        #region public class RecommisionAccessParams
        /// <summary>
        /// Settings for a recommission: an operation code, which defaults to
        /// RECOMMISSION_DISABLE_PASSWORD, and a kill password, which starts at 0.
        /// </summary>
        public class RecommisionAccessParams
        {
            #region constructor RecommisionAccessParams
            public RecommisionAccessParams()
            {
                m_OpCode = RECOMMISSION_OPERATION_CODE.RECOMMISSION_DISABLE_PASSWORD;
                m_KillPassword = 0;
            }
            #endregion constructor RecommisionAccessParams
            #region property KillPassword
            public uint KillPassword
            {
                get
                {
                    return m_KillPassword;
                }
                set
                {
                    m_KillPassword = value;
                }
            }
            #endregion property KillPassword
            #region property OpCode
            public RECOMMISSION_OPERATION_CODE OpCode
            {
                get
                {
                    return m_OpCode;
                }
                set
                {
                    m_OpCode = value;
                }
            }
            #endregion property OpCode
            #region privatemembers
            uint m_KillPassword;
            RECOMMISSION_OPERATION_CODE m_OpCode;
            #endregion privatemembers
        }
        #endregion public class RecommisionAccessParams
        #region public class BlockPermalockAccessParams
        /// <summary>
        /// Settings for a block permalock: bank, read-lock flag, byte range, access password and a
        /// mask with its length. Mask starts null and MaskLength at 0, and MaskLength is a separate
        /// value rather than being taken from Mask's size, so the caller keeps the two in
        /// agreement.
        /// </summary>
        public class BlockPermalockAccessParams
        {
            #region constructor BlockPermalockAccessParams
            public BlockPermalockAccessParams()
            {
                hm_bReadLock = false;
                hm_MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                hm_pMask = null;
                hm_ByteCount = 0;
                hm_MaskLength = 0;
                hm_ByteOffset = 0;
                hm_AccessPassword = 0;
            }
            #endregion constructor BlockPermalockAccessParams
            #region publicproperty memorybank
            public MEMORY_BANK MemoryBank
            {
                get
                {
                    return hm_MemoryBank;
                }
                set
                {
                    hm_MemoryBank = value;
                }
            }
            #endregion publicproperty memorybank
            #region publicproperty readlock
            /// <summary>
            /// False by default; the flag goes to the native side with the rest of the record, and
            /// this class draws no other behaviour from it.
            /// </summary>
            public bool ReadLock
            {
                get
                {
                    return hm_bReadLock;
                }
                set
                {
                    hm_bReadLock = value;
                }
            }
            #endregion publicproperty readlock
            #region publicproperty byteoffset
            public uint ByteOffset
            {
                get
                {
                    return hm_ByteOffset;
                }
                set
                {
                    hm_ByteOffset = value;
                }
            }
            #endregion publicproperty byteoffset
            #region publicproperty bytecount
            public uint ByteCount
            {
                get
                {
                    return hm_ByteCount;
                }
                set
                {
                    hm_ByteCount = value;
                }
            }
            #endregion publicproperty bytecount
            #region publicproperty accesspassword
            public uint AccessPassword
            {
                get
                {
                    return hm_AccessPassword;
                }
                set
                {
                    hm_AccessPassword = value;
                }
            }
            #endregion publicproperty accesspassword
            #region publicproperty masklength
            /// <summary>
            /// Set on its own and passed on as stored; assigning Mask does not update it.
            /// </summary>
            public uint MaskLength
            {
                get
                {
                    return hm_MaskLength;
                }
                set
                {
                    hm_MaskLength = value;
                }
            }
            #endregion publicproperty masklength
            #region publicproperty mask
            /// <summary>
            /// Stores and returns the caller's array itself, like WriteData in WriteAccessParams.
            /// </summary>
            public byte[] Mask
            {
                get
                {
                    return hm_pMask;
                }
                set
                {
                    hm_pMask = value;
                }
            }
            #endregion publicproperty mask
            #region privatefieldmembers
            MEMORY_BANK hm_MemoryBank;
            bool hm_bReadLock;
            uint hm_ByteOffset;
            uint hm_ByteCount;
            uint hm_AccessPassword;
            uint hm_MaskLength;
            byte[] hm_pMask;
            #endregion privatefieldmembers
        }
        #endregion public class BlockPermalockAccessParams
        #endregion nested parameter class
    }
}
