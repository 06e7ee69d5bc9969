/*
 * Wraps the tag access commands of the NXP and Impinj types, and holds the parameter objects used
 * for access filters, triggers and pre-filters. Each tag access method checks its arguments and
 * fills a fresh RfidNativeMethods.AccessOperationParams with an operation code and the caller's
 * parameter object. It then calls Api.C1G2AccessOperation on ReaderHandle and hands non-success
 * results to ResultChecker.ThrowFailure. Methods ending in Wait address one tag by its ID, while
 * Event methods pass an empty ID and an optional AccessFilter. PreFilters mirrors reader-side
 * pre-filters in a local list that changes only after the reader call succeeds.
 */
using System;
using System.Collections;

using log4net;

namespace rfid.api
{
    /// <summary>
    /// Defines NXP commands.
    /// </summary>
    public class NXP
    {
        /// <summary>
        /// Handle of the reader that every command on this instance targets. The constructor leaves
        /// it at IntPtr.Zero, so it has to be assigned through this internal field before any
        /// command is issued.
        /// </summary>
        internal IntPtr ReaderHandle = IntPtr.Zero;
        internal TagAccess TagAccessor;
        /// <summary>
        /// This flag is forwarded unchanged as the isUTCClockSupported argument of every access call
        /// on this instance.
        /// </summary>
        internal bool IsUTCClockSupported;
        /// <summary>
        /// Only ChangeConfigWait passes this as the result buffer; every other NXP command passes
        /// IntPtr.Zero. It starts at IntPtr.Zero, and the constructor sets it to that value again.
        /// </summary>
        internal IntPtr ResultPointer = IntPtr.Zero;
        /// <summary>
        /// Every command and every ThrowFailure call goes through this object. It is set from the
        /// constructor argument, and a null value makes each command fail with a
        /// NullReferenceException once its argument checks have passed.
        /// </summary>
        internal RfidApi4Abstract Api = null;



        #region NXP APIs

        /// <summary>
        /// Constructor
        /// </summary>
        public NXP( TagAccess tagAccess, RfidApi4Abstract rfidApi4Abstract )
        {
            TagAccessor = tagAccess;
            ResultPointer = IntPtr.Zero;
            ResultPointer = IntPtr.Zero;
            // Api is the only dependency the commands need besides ReaderHandle; TagAccessor is
            // stored but no command here goes through it.
            Api = rfidApi4Abstract;
        }

        /// <summary>
        /// NXP Set EAS Wait
        /// </summary>
        public void SetEASWait(string tagID, NXP.SetEASParams setEASParams, AntennaInfo antennaInfo)
        {
            // Nothing comes back from this command: tagData is passed by ref to the access call,
            // and its value afterwards is ignored.
            TagData tagData = null;

            // Validation runs before any native call, so a bad argument never reaches the reader.
            // Null, then empty, then odd-length IDs are rejected in that order, each with its own
            // resource message.
            if (tagID == null)
            {
                throw new InvalidUsageException("SetEASWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("SetEASWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // The ID must have an even number of characters. A 24-character ID passes, while a
            // 23-character ID gets ERROR_PARAMETER_LENGTH_INVALID.
            if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("SetEASWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            // The parameter object is checked last, so a call with both a bad ID and null
            // parameters reports the ID error.
            if (setEASParams == null)
            {
                throw new InvalidUsageException("SetEASWait - SetEASParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // A new parameter block is built on every call. The operation code selects the
            // command, and m_SetEASParams carries the caller's object with its password and SetEAS
            // flag.
            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
            accessOperationParams.m_SetEASParams = setEASParams;

            // The filter argument is null, so the tag is chosen by tagID alone. The result pointer
            // is IntPtr.Zero, so no result buffer is supplied.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, tagID, ref accessOperationParams, null, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                // The method name passed here labels the failure; the reader handle and Api let
                // ThrowFailure query the same reader that produced the error.
                ResultChecker.ThrowFailure(ReaderHandle, "SetEASWait", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Set EAS Event
        /// </summary>
        public void SetEASEvent(NXP.SetEASParams setEASParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagData = null;

            // No tag ID is taken here, so only the parameter object is checked. A null
            // accessFilter is not rejected and is passed through as is.
            if (setEASParams == null)
            {
                throw new InvalidUsageException("SetEASEvent - SetEASParameters", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
            accessOperationParams.m_SetEASParams = setEASParams;

            // string.Empty in place of a tag ID is what separates the Event forms from the Wait
            // forms. The caller's accessFilter, which may be null, takes the place of the null
            // filter used by the Wait forms.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, accessFilter, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "SetEASEvent", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Read Protect Wait
        /// </summary>
        public void ReadProtectWait(string tagID, NXP.ReadProtectParams readProtectParams, AntennaInfo antennaInfo)
        {
            // Like SetEASWait, read protect returns no data, so tagData stays null and is not read
            // after the call.
            TagData tagData = null;

            if (tagID == null)
            {
                throw new InvalidUsageException("ReadProtectWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ReadProtectWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // The same even-length rule as the other Wait methods applies: for example, an ID of
            // 12 characters is accepted and one of 13 is rejected.
            if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("ReadProtectWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (readProtectParams == null)
            {
                throw new InvalidUsageException("ReadProtectWait - readProtectParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // The operation code ACCESS_OPERATION_NXP_READ_PROTECT pairs with m_ReadProtectParams.
            // Setting a different params field would leave the one this code expects unset.
            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
            accessOperationParams.m_ReadProtectParams = readProtectParams;

            // The tag is again selected only by tagID, with no filter and no result pointer.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, tagID, ref accessOperationParams, null, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "ReadProtectWait", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Read Protect Event
        /// </summary>
        public void ReadProtectEvent(NXP.ReadProtectParams readProtectParams,  AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            TagData tagData = null;

            // Only the parameter object is validated. The filter and antenna arguments go through
            // unchecked, null or not.
            if (readProtectParams == null)
            {
                throw new InvalidUsageException("ReadProtectEvent - readProtectParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
            accessOperationParams.m_ReadProtectParams = readProtectParams;

            // The empty ID plus the caller's filter let the access call pick tags, rather than
            // naming one.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, accessFilter, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "ReadProtectEvent", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Reset Read Protect Event
        /// </summary>
        public void ResetReadProtectEvent(NXP.ResetReadProtectParams resetReadProtectParams, AntennaInfo antennaInfo)
        {
            // This command takes no tag ID and no AccessFilter, unlike the other Event methods.
            TagData tagData = null;

            if (resetReadProtectParams == null)
            {
                throw new InvalidUsageException("ResetReadProtectEvent - resetReadProtectParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // ACCESS_OPERATION_NXP_RESET_READ_PROTECT pairs with m_ResetReadProtectParams, whose
            // only content is the access password.
            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
            accessOperationParams.m_ResetReadProtectParams = resetReadProtectParams;

            // Both the tag ID and the filter are left empty here (string.Empty and null), so no
            // tag selection at all is handed to the access call.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, null, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "ResetReadProtectEvent", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Perform EAS Scan
        /// </summary>
        public void PerformEASScan()
        {
            // This overload passes null for both antenna and trigger info; the overload below
            // forwards the caller's values.
            RFIDResults result =  Api.PerformNXPEASScan(ReaderHandle, null, null, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "PerformNXPEASScan", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Perform EAS Scan
        /// </summary>
        public void PerformEASScan(TriggerInfo triggerInfo, AntennaInfo antennaInfo)
        {
            // The call takes antennaInfo before triggerInfo, the reverse of this method's
            // parameter order, so swapping them here would mismatch the arguments.
            RFIDResults result = Api.PerformNXPEASScan(ReaderHandle, antennaInfo, triggerInfo, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "PerformNXPEASScan", result, true, Api);
            }
        }

        /// <summary>
        /// NXP Stop EAS Scan
        /// </summary>
        public void StopEASScan()
        {
            // There is no argument check, since the only input is the stored reader handle.
            RFIDResults result = Api.StopNXPEASScan(ReaderHandle);

            // RFID_NO_INVENTORY_IN_PROGRESS is accepted as well as success, so calling stop when
            // no scan is running returns quietly instead of raising an error.
            if (result != RFIDResults.RFID_API_SUCCESS && RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS != result )
            {
                ResultChecker.ThrowFailure(ReaderHandle, "StopNXPEASScan", result, true, Api);
            }
        }

        /// <summary>
        /// Change Config Wait
        /// </summary>
        public TagData ChangeConfigWait(string tagID, NXP.ChangeConfigParams changeConfigParams, AntennaInfo antennaInfo)
        {
            // Unlike the write-style Wait methods, this one returns the tag data that the access
            // call produces.
            TagData tagData = null;

            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeConfigWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeConfigWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("ChangeConfigWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (changeConfigParams == null)
            {
                throw new InvalidUsageException("ChangeConfigWait - changeConfigParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // A TagData is allocated before the call so the access operation has an object to
            // fill. It is passed by ref, so the call may also replace it with another instance.
            tagData = new TagData();

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
            accessOperationParams.m_NXPChangeConfigParams = changeConfigParams;

            // ResultPointer is passed here instead of IntPtr.Zero, the only NXP command that
            // supplies it.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, tagID, ref accessOperationParams, null, antennaInfo, null, ref tagData, ResultPointer, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                // If ThrowFailure returns without throwing, the next line makes the method return
                // null rather than a partly filled TagData.
                ResultChecker.ThrowFailure(ReaderHandle, "ChangeConfigWait", result, true, Api);
                tagData = null;
            }

            // On success the caller receives whatever TagData instance the access call left in
            // tagData.
            return tagData;
        }

        /// <summary>
        /// Change Config Event
        /// </summary>
        public void ChangeConfigEvent(NXP.ChangeConfigParams ChangeConfigParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // The Event form returns nothing, even though ChangeConfigWait returns tag data;
            // results of event-driven access are not gathered here.
            TagData tagData = null;

            if (ChangeConfigParams == null)
            {
                throw new InvalidUsageException("ChangeConfigEvent - ChangeConfigParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
            accessOperationParams.m_NXPChangeConfigParams = ChangeConfigParams;

            // The same empty-ID-plus-filter pattern as the other Event methods, with the
            // change-config operation code.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, accessFilter, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "ChangeConfigEvent", result, true, Api);
            }
        }

        #endregion

        #region Params & Data


        /// <summary>
        /// Defines NXP Set EAS Parameter.
        /// </summary>
        public class SetEASParams
        {
            /// <summary>
            /// Both fields are set by the constructor, so a new object carries access password 0
            /// and SetEAS false until the caller changes them.
            /// </summary>
            private UInt32 m_AccessPassword;
            private bool m_SetEAS;

            /// <summary>
            /// Constructor
            /// </summary>
            public SetEASParams()
            {
                m_AccessPassword = 0;
                m_SetEAS = false;
            }

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_AccessPassword; }
                // Any 32-bit value is accepted, and the setter applies no range check; the value
                // is only stored until the command is built.
                set { m_AccessPassword = value; }
            }

            /// <summary>
            /// SetEAS
            /// </summary>
            public bool SetEAS
            {
                get { return m_SetEAS; }
                // This flag is carried to the reader inside m_SetEASParams; the NXP methods do not
                // inspect it themselves.
                set { m_SetEAS = value; }
            }
        }

        /// <summary>
        /// Defines NXP Read Protect Parameter.
        /// </summary>
        public class ReadProtectParams
        {
            /// <summary>
            /// The only field is the access password, and it starts at 0 from the constructor.
            /// </summary>
            private UInt32 m_AccessPassword;

            /// <summary>
            /// Constructor
            /// </summary>
            public ReadProtectParams()
            {
                m_AccessPassword = 0;
            }

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_AccessPassword; }
                set { m_AccessPassword = value; }
            }
        }

        /// <summary>
        /// Defines NXP Reset Read Protect Parameter.
        /// </summary>
        public class ResetReadProtectParams
        {
            /// <summary>
            /// This type has the same single-field shape as ReadProtectParams but is a separate
            /// type, so the compiler keeps read-protect and reset parameters from being swapped at
            /// call sites.
            /// </summary>
            private UInt32 m_AccessPassword;

            /// <summary>
            /// Constructor
            /// </summary>
            public ResetReadProtectParams()
            {
                m_AccessPassword = 0;
            }

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_AccessPassword; }
                set { m_AccessPassword = value; }
            }
        }

        /// <summary>
        /// Defines NXP ChangeConfig Parameter.
        /// </summary>
        public class ChangeConfigParams
        {
            /// <summary>
            /// These internal fields back the public properties. The empty constructor relies on
            /// default initialisation, so both start at 0.
            /// </summary>
            internal UInt32 PasswordValue;
            /// <summary>
            /// Being UInt16, the config word holds values 0 to 65535. The setter stores it
            /// unchanged.
            /// </summary>
            internal UInt16 ConfigWordValue;

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return PasswordValue; }
                set { PasswordValue = value; }
            }

            /// <summary>
            /// NXPChangeConfigWord
            /// </summary>
            public UInt16 NXPChangeConfigWord
            {
                get { return ConfigWordValue; }
                set { ConfigWordValue = value; }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public ChangeConfigParams()
            {
            }
        }

        /// <summary>
        /// Defines NXP ChangeConfig Result
        /// </summary>
        public class ChangeConfigResult
        {
            /// <summary>
            /// The field is initialised to 0 both here and in the constructor. ConfigWord has no
            /// setter and the constructor is internal, so only code inside the assembly can produce
            /// or fill a result.
            /// </summary>
            internal UInt16 ConfigWordValue = new UInt16();

            /// <summary>
            /// Constructor
            /// </summary>
            internal ChangeConfigResult()
            {
                ConfigWordValue = 0;
            }

            /// <summary>
            /// ConfigWord
            /// </summary>
            public UInt16 ConfigWord
            {
                get { return ConfigWordValue; }
            }
        }

        #endregion
    }

    /// <summary>
    /// IMPINJ Access Operation
    /// </summary>
    public class Impinj
    {
        /// <summary>
        /// ReaderHandle, ResultPointer and IsUTCClockSupported are forwarded unchanged to every
        /// Impinj access call. All three are internal, so they are set from inside the assembly.
        /// </summary>
        internal IntPtr ReaderHandle = IntPtr.Zero;
        internal IntPtr ResultPointer = IntPtr.Zero;
        internal bool IsUTCClockSupported;
        /// <summary>
        /// The constructor does not set Api, so it stays null until assigned through this internal
        /// field. Every command calls through it, so it must be set before the first command.
        /// </summary>
        internal RfidApi4Abstract Api = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public Impinj()
        {
            // The parameterless constructor resets the three value fields to their defaults and
            // takes no dependencies.
            ReaderHandle = IntPtr.Zero;
            ResultPointer = IntPtr.Zero;
            IsUTCClockSupported = false;
        }

        #region IMPINJ APIs

        /// <summary>
        /// IMPINJ QT Read Wait.
        /// </summary>
        public TagData QTReadWait(string tagID, Impinj.QTReadAccessParams qtReadAccessParams, AntennaInfo antennaInfo)
        {
            // The checks below follow the same order as the NXP Wait methods: null, empty and
            // odd-length ID, then null parameters.
            TagData tagData = null;

            if (tagID == null)
            {
                throw new InvalidUsageException("QTReadWait - tagID", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("QTReadWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            // For example, an ID of 24 characters passes this check and one of 25 characters is
            // rejected.
            if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("QTReadWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (qtReadAccessParams == null)
            {
                throw new InvalidUsageException("QTReadWait - qtReadAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            // A TagData is allocated before the call so the QT read result can be written into it;
            // the ref argument lets the access call replace the instance.
            tagData = new TagData();

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
            accessOperationParams.m_ImpinjQTReadParams = qtReadAccessParams;
            
            // ResultPointer is supplied only by QTReadWait among the Impinj commands; the others
            // pass IntPtr.Zero.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, tagID, ref accessOperationParams, null, antennaInfo, null, ref tagData, ResultPointer, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "QTReadWait", result, true, Api);
                // Clearing tagData makes the method return null if ThrowFailure returns without
                // throwing.
                tagData = null;
            }

            return tagData;
        }

        /// <summary>
        /// IMPINJ QT Write Wait.
        /// </summary>
        public void QTWriteWait(string tagID, Impinj.QTWriteAccessParams qtWriteAccessParams, AntennaInfo antennaInfo)
        {
            // The write returns nothing, so tagData stays null and is ignored after the call.
            TagData tagData = null;


            if (tagID == null)
            {
                throw new InvalidUsageException("QTWriteWait - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (tagID.Length == 0)
            {
                throw new InvalidUsageException("QTWriteWait - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("QTWriteWait - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            // A null parameter object is rejected only after the tag ID passes all three checks.
            if (qtWriteAccessParams == null)
            {
                throw new InvalidUsageException("QTWriteWait - qtWriteAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
            accessOperationParams.m_ImpinjQTWriteParams = qtWriteAccessParams;

            // The write parameters, including QTPersist and QTControlData, travel in
            // m_ImpinjQTWriteParams, paired with ACCESS_OPERATION_IMPINJ_QT_WRITE.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, tagID, ref accessOperationParams, null, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "QTWriteWait", result, true, Api);
            }
        }

        /// <summary>
        /// IMPINJ QT Read Event
        /// </summary>
        public void QTReadEvent(Impinj.QTReadAccessParams qtReadAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // The parameter check comes before any local is declared, but the effect matches the
            // NXP Event methods: nothing is sent when it fails.
            if (qtReadAccessParams == null)
            {
                throw new InvalidUsageException("QTReadEvent - QTReadAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagData = null;

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
            accessOperationParams.m_ImpinjQTReadParams = qtReadAccessParams;
            
            // The empty tag ID plus the caller's filter select the tags. No result buffer is
            // given, so read data is not returned by this method.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, accessFilter, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "QTReadEvent", result, true, Api);
            }
        }

        /// <summary>
        /// IMPINJ QT Write Event
        /// </summary>
        public void QTWriteEvent(Impinj.QTWriteAccessParams qtWriteAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            // Only the parameter object is checked; the filter and antenna arguments may be null.
            if (qtWriteAccessParams == null)
            {
                throw new InvalidUsageException("QTWriteEvent - qtWriteAccessParams", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            TagData tagData = null;

            RfidNativeMethods.AccessOperationParams accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
            accessOperationParams.m_ImpinjQTWriteParams = qtWriteAccessParams;

            // This call matches QTReadEvent except for the operation code and the params field
            // that is filled.
            RFIDResults result = Api.C1G2AccessOperation(ReaderHandle, string.Empty, ref accessOperationParams, accessFilter, antennaInfo, null, ref tagData, IntPtr.Zero, IsUTCClockSupported, IntPtr.Zero);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "QTWriteEvent", result, true, Api);
            }
        }

        #endregion

        #region Structs

        /// <summary>
        /// Defines IMPINJ QT Data.
        /// </summary>
        public class QTData
        {
            /// <summary>
            /// ControlData has no setter and the constructor is internal, so only code in the
            /// assembly fills ControlDataValue. Callers just read it.
            /// </summary>
            internal UInt16 ControlDataValue;

            /// <summary>
            /// Constructor
            /// </summary>
            internal QTData()
            {
                ControlDataValue = 0;
            }

            /// <summary>
            /// Control Data
            /// </summary>
            public UInt16 ControlData
            {
                get { return ControlDataValue; }
            }
        }


        /// <summary>
        /// Defines IMPINJ QT Write Access Type
        /// </summary>
        public class QTWriteAccessParams
        {
            /// <summary>
            /// The constructor sets the defaults: password 0, persist false and control data 0. The
            /// internal fields allow assembly code to read them directly.
            /// </summary>
            internal UInt32 PasswordValue;
            internal bool PersistValue;
            internal UInt16 ControlDataValue;

            /// <summary>
            /// Constructor
            /// </summary>
            public QTWriteAccessParams()
            {
                PasswordValue = 0;
                PersistValue = false;
                ControlDataValue = 0;
            }

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return PasswordValue; }
                set { PasswordValue = value; }
            }

            /// <summary>
            /// QTPersist
            /// </summary>
            public bool QTPersist
            {
                get { return PersistValue; }
                set { PersistValue = value; }
            }

            /// <summary>
            /// QTControlData
            /// </summary>
            public UInt16 QTControlData
            {
                get { return ControlDataValue; }
                set { ControlDataValue = value; }
            }
        }

        /// <summary>
        /// Defines IMPINJ QT Read Access Type
        /// </summary>
        public class QTReadAccessParams
        {
            /// <summary>
            /// The only setting is the access password, which defaults to 0.
            /// </summary>
            private UInt32 m_AccessPassword;

            /// <summary>
            /// Constructor
            /// </summary>
            public QTReadAccessParams()
            {
                m_AccessPassword = 0;
            }

            /// <summary>
            /// AccessPassword
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_AccessPassword; }
                set { m_AccessPassword = value; }
            }
        }
        #endregion
    }

    /// <summary>
    /// Defines Access Filter.
    /// </summary>
    public class AccessFilter
    {
        /// <summary>
        /// The match pattern starts as MATCH_PATTERN.A, with RSSI range filtering off.
        /// </summary>
        private MATCH_PATTERN m_MatchPattern;
        public TagPatternBase TagPatternA;
        public TagPatternBase TagPatternB;
        private bool m_UseRSSIRangeFilter;
        public RssiRangeFilter RssiRangeFilter;

        /// <summary>
        /// Constructor
        /// </summary>
        public AccessFilter()
        {
            // Both patterns and the RSSI filter are created up front, so a fresh AccessFilter lets
            // callers set nested fields without creating objects first. Because the fields are
            // public, they can still be replaced with null later.
            this.TagPatternA = new TagPatternBase();
            this.TagPatternB = new TagPatternBase();
            m_MatchPattern = MATCH_PATTERN.A;
            m_UseRSSIRangeFilter = false;
            this.RssiRangeFilter = new RssiRangeFilter();
        }

        /// <summary>
        /// MatchPattern
        /// </summary>
        public MATCH_PATTERN MatchPattern
        {
            get { return m_MatchPattern; }
            set { m_MatchPattern = value; }
        }

        /// <summary>
        /// UseRSSIRangeFilter
        /// </summary>
        public bool UseRSSIRangeFilter
        {
            // This is only a switch: the RssiRangeFilter object exists whether or not the flag is
            // set.
            get { return m_UseRSSIRangeFilter; }
            set { m_UseRSSIRangeFilter = value; }
        }
    }

    /// <summary>
    /// Defines Start/Stop Triggers.
    /// </summary>
    public class TriggerInfo
    {
        private UInt32 m_TagReportTrigger;
        private bool m_EnableTagEventReport;
        private UInt32 m_RFSurveyReportTrigger;
        private bool m_EnableRFSurveyEventReport;
        /// <summary>
        /// The public trigger objects are only created by the parameterless constructor. The other
        /// constructors take them from the caller or leave them null.
        /// </summary>
        public StartTrigger StartTrigger;
        public StopTrigger StopTrigger;
        public TagEventReportInfo TagEventReportInfo;
        public RFSurveyEventReportInfo RFSurveyEventReportInfo;
        public ReportTriggers ReportTriggers;

        /// <summary>
        /// Constructor
        /// </summary>
        public TriggerInfo()
        {
            this.StartTrigger = new StartTrigger();
            this.StopTrigger = new StopTrigger();
            this.TagEventReportInfo = new TagEventReportInfo();
            this.RFSurveyEventReportInfo = new RFSurveyEventReportInfo();
            // Both report triggers start at 1. By the property comments below, that means a report
            // after each round, while 0 would mean a report at the end of every inventory round.
            m_TagReportTrigger = 1;
            m_EnableTagEventReport = false;
            m_RFSurveyReportTrigger = 1;
            m_EnableRFSurveyEventReport = false;
            this.ReportTriggers = new ReportTriggers();
        }

        /// <summary>
        /// This constructor leaves TagEventReportInfo, RFSurveyEventReportInfo and ReportTriggers
        /// null, and EnableRFSurveyEventReport keeps its default of false. The two trigger counts
        /// come straight from the caller.
        /// </summary>
        public TriggerInfo(StartTrigger startTrigger, StopTrigger stopTrigger, uint tagReportTrigger, uint rfSurveyReportTrigger)
        {
            this.StartTrigger = startTrigger;
            this.StopTrigger = stopTrigger;
            this.EnableTagEventReport = false;
            m_TagReportTrigger = tagReportTrigger;
            m_RFSurveyReportTrigger = rfSurveyReportTrigger;
        }

        /// <summary>
        /// This constructor leaves RFSurveyReportTrigger at its default of 0 and both enable flags
        /// false. Every object reference is taken from the caller as given, null included.
        /// </summary>
        public TriggerInfo(StartTrigger startTrigger, StopTrigger stopTrigger, TagEventReportInfo tagEventReportInfo, RFSurveyEventReportInfo rfSurveyEventReportInfo,
                            uint tagReportTrigger, ReportTriggers reportTrigger)
        {
            this.StartTrigger = startTrigger;
            this.StopTrigger = stopTrigger;
            this.TagEventReportInfo = tagEventReportInfo;
            this.RFSurveyEventReportInfo = rfSurveyEventReportInfo;
            this.ReportTriggers = reportTrigger;
            m_TagReportTrigger = tagReportTrigger;
        }

        /// <summary>
        /// Set to 0 to have tag reports sent at the end of each inventory round
        /// Set to a non-zero value to have tag reports sent after the value number rounds
        /// </summary>
        public UInt32 TagReportTrigger
        {
            // The value is stored unchanged, with no range check; any UInt32 is accepted.
            get { return m_TagReportTrigger; }
            set { m_TagReportTrigger = value; }
        }

        /// <summary>
        /// Set to 0 to have RF Survery reports sent at the end of each inventory round
        /// Set to a non-zero value to have RF survey reports sent after the value number rounds
        /// </summary>
        public UInt32 RFSurveyReportTrigger
        {
            // This works the same way as TagReportTrigger, but for RF survey reports.
            get { return m_RFSurveyReportTrigger; }
            set { m_RFSurveyReportTrigger = value; }
        }


        /// <summary>
        /// EnableTagEventReport.
        /// </summary>
        public bool EnableTagEventReport
        {
            get { return m_EnableTagEventReport; }
            // This flag is separate from TagEventReportInfo: setting it does not create or change
            // that object.
            set { m_EnableTagEventReport = value; }
        }


        /// <summary>
        /// EnableRFSurveyEventReport.
        /// </summary>
        public bool EnableRFSurveyEventReport
        {
            get { return m_EnableRFSurveyEventReport; }
            set { m_EnableRFSurveyEventReport = value; }
        }
    }

    /// <summary>
    /// Defines Report Triggers.
    /// </summary>
    public class ReportTriggers
    {
        /// <summary>
        /// There is no constructor, so Period starts at 0.
        /// </summary>
        private UInt32 m_Period;

        /// <summary>
        /// Period
        /// </summary>
        public UInt32 Period
        {
            get { return m_Period; }
            set { m_Period = value; }
        }

    }

    /// <summary>
    /// Defines Start Trigger.
    /// </summary>
    public class StartTrigger
    {
        /// <summary>
        /// The constructor is internal, so code outside the assembly gets a StartTrigger from a
        /// TriggerInfo's StartTrigger field, which the parameterless TriggerInfo constructor fills.
        /// </summary>
        private START_TRIGGER_TYPE m_Type;
        public HandheldTrigger Handheld;
        public GPITrigger GPI;
        public PeriodicTrigger Periodic;

        /// <summary>
        /// Constructor
        /// </summary>
        internal StartTrigger()
        {
            // All three sub-trigger objects are created whatever Type is chosen, and m_Type stays
            // at its enum default until set.
            this.GPI = new GPITrigger();
            this.Periodic = new PeriodicTrigger();
            this.Handheld = new HandheldTrigger();
        }

        /// <summary>
        /// Type
        /// </summary>
        public START_TRIGGER_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
    }

    /// <summary>
    /// Defines Stop Trigger.
    /// </summary>
    public class StopTrigger
    {
        private STOP_TRIGGER_TYPE m_Type;
        /// <summary>
        /// Duration is a plain UInt32 with no check here, and it starts at 0.
        /// </summary>
        private UInt32 m_Duration;
        public TriggerWithTimeout TagObservation;
        public TriggerWithTimeout NumAttempts;
        public GPITrigger GPI;
        public HandheldTrigger Handheld;

        /// <summary>
        /// Duration
        /// </summary>
        public UInt32 Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal StopTrigger()
        {
            // As with StartTrigger, every sub-trigger is created up front, including two separate
            // TriggerWithTimeout instances, so changing TagObservation never affects NumAttempts.
            this.TagObservation = new TriggerWithTimeout();
            this.NumAttempts = new TriggerWithTimeout();
            this.GPI = new GPITrigger();
            this.Handheld = new HandheldTrigger();
        }

        /// <summary>
        /// Type
        /// </summary>
        public STOP_TRIGGER_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
    }

    /// <summary>
    /// Defines GPI Trigger.
    /// </summary>
    public class GPITrigger
    {
        /// <summary>
        /// There is no constructor, so port 0, timeout 0 and GPIEvent false are the defaults.
        /// PortNumber is signed, while the timeout is unsigned.
        /// </summary>
        private Int32 m_PortNumber;
        private UInt32 m_Timeout;
        private bool m_GPIEvent;

        /// <summary>
        /// PortNumber
        /// </summary>
        public Int32 PortNumber
        {
            get { return m_PortNumber; }
            set { m_PortNumber = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        public UInt32 Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        /// <summary>
        /// GPIEvent
        /// </summary>
        public bool GPIEvent
        {
            get { return m_GPIEvent; }
            set { m_GPIEvent = value; }
        }
    }

    /// <summary>
    /// Defines Handheld Trigger.
    /// </summary>
    public class HandheldTrigger
    {
        /// <summary>
        /// The defaults are timeout 0 and the enum's default handheld event, since there is no
        /// constructor.
        /// </summary>
        private UInt32 m_Timeout;
        private HANDHELD_TRIGGER_EVENT_TYPE m_HandheldEvent;
        

        /// <summary>
        /// Timeout
        /// </summary>
        public UInt32 Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }


        /// <summary>
        /// HandheldEvent
        /// </summary>
        public HANDHELD_TRIGGER_EVENT_TYPE HandheldEvent
        {
            get { return m_HandheldEvent; }
            set { m_HandheldEvent = value; }
        }
    }

    /// <summary>
    /// Defines Periodic Trigger.
    /// </summary>
    public class PeriodicTrigger
    {
        private UInt32 m_Period;
        public DateTime StartTime;

        /// <summary>
        /// Constructor
        /// </summary>
        internal PeriodicTrigger()
        {
            // new DateTime() equals DateTime.MinValue, so StartTime begins at the earliest
            // representable date until the caller sets it.
            this.StartTime = new DateTime();
        }

        /// <summary>
        /// Period
        /// </summary>
        public UInt32 Period
        {
            get { return m_Period; }
            set { m_Period = value; }
        }
    }

    /// <summary>
    /// Defines Trigger With Timeout.
    /// </summary>
    public class TriggerWithTimeout
    {
        /// <summary>
        /// N is 16-bit, so it holds counts from 0 to 65535, while the timeout is 32-bit. The
        /// constructor sets both to 0.
        /// </summary>
        private UInt16 m_N;
        private UInt32 m_Timeout;

        /// <summary>
        /// Constructor
        /// </summary>
        internal TriggerWithTimeout()
        {
            m_N = 0;
            m_Timeout = 0; 
        }

        /// <summary>
        /// N for Start/Stop Trigger.
        /// </summary>
        public UInt16 N
        {
            get { return m_N; }
            set { m_N = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        public UInt32 Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }
    }

    /// <summary>
    /// Defines Tag Event Report Type.
    /// </summary>
    public class TagEventReportInfo
    {
        private TAG_EVENT_REPORT_TRIGGER m_ReportNewTagEvent;
        /// <summary>
        /// Each moderated timeout is a UInt16 of milliseconds, so the largest value that can be set
        /// is 65535 ms.
        /// </summary>
        private UInt16 m_NewTagEventModeratedTimeoutMilliseconds;
        private TAG_EVENT_REPORT_TRIGGER m_ReportTagInvisibleEvent;
        private UInt16 m_TagInvisibleEventModeratedTimeoutMilliseconds;
        private TAG_EVENT_REPORT_TRIGGER m_ReportTagBackToVisibilityEvent;
        private UInt16 m_TagBackToVisibilityModeratedTimeoutMilliseconds;
        private TAG_MOVING_EVENT_REPORT m_ReportTagMovingEvent;
        private UInt16 m_TagMovingEventTagModeratedTimeoutMilliseconds;

        /// <summary>
        /// Report New Tag Event
        /// </summary>
        public TAG_EVENT_REPORT_TRIGGER ReportNewTagEvent
        {
            get { return m_ReportNewTagEvent; }
            set { m_ReportNewTagEvent = value; }
        }

        /// <summary>
        /// New Tag Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 NewTagEventModeratedTimeoutMilliseconds
        {
            get { return m_NewTagEventModeratedTimeoutMilliseconds; }
            set { m_NewTagEventModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Report Tag Invisible Event
        /// </summary>
        public TAG_EVENT_REPORT_TRIGGER ReportTagInvisibleEvent
        {
            get { return m_ReportTagInvisibleEvent; }
            set { m_ReportTagInvisibleEvent = value; }
        }

        /// <summary>
        /// Tag Invisible Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 TagInvisibleEventModeratedTimeoutMilliseconds
        {
            get { return m_TagInvisibleEventModeratedTimeoutMilliseconds; }
            set { m_TagInvisibleEventModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Report Tag Back To Visibility Event
        /// </summary>
        public TAG_EVENT_REPORT_TRIGGER ReportTagBackToVisibilityEvent
        {
            get { return m_ReportTagBackToVisibilityEvent; }
            set { m_ReportTagBackToVisibilityEvent = value; }
        }

        /// <summary>
        /// Tag Back To Visibility Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 TagBackToVisibilityModeratedTimeoutMilliseconds
        {
            get { return m_TagBackToVisibilityModeratedTimeoutMilliseconds; }
            set { m_TagBackToVisibilityModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Report Tag Moving Event
        /// </summary>
        public TAG_MOVING_EVENT_REPORT ReportTagMovingEvent
        {
            get { return m_ReportTagMovingEvent; }
            set { m_ReportTagMovingEvent = value; }
        }

        /// <summary>
        /// Tag Moving Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 TagMovingEventTagModeratedTimeoutMilliseconds
        {
            get { return m_TagMovingEventTagModeratedTimeoutMilliseconds; }
            set { m_TagMovingEventTagModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal TagEventReportInfo()
        {
            // Every tag event type starts as IMMEDIATE with a 0 ms timeout, except moving events,
            // which start as TAG_MOVING_EVENT_DISABLE.
            m_ReportNewTagEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_NewTagEventModeratedTimeoutMilliseconds = 0;
            m_ReportTagInvisibleEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_TagInvisibleEventModeratedTimeoutMilliseconds = 0;
            m_ReportTagBackToVisibilityEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_TagBackToVisibilityModeratedTimeoutMilliseconds = 0;
            m_ReportTagMovingEvent = TAG_MOVING_EVENT_REPORT.TAG_MOVING_EVENT_DISABLE;
            m_TagMovingEventTagModeratedTimeoutMilliseconds = 0;
        }
    }

    /// <summary>
    /// Defines RF Survey Event Report Type.
    /// </summary>
    public class RFSurveyEventReportInfo
    {
        private RFSURVEY_EVENT_REPORT_TRIGGER m_ReportNewRFSurveyEvent;
        private UInt16 m_NewRFSurveyEventModeratedTimeoutMilliseconds;
        private RFSURVEY_EVENT_REPORT_TRIGGER m_ReportRFSurveyInvisibleEvent;
        private UInt16 m_RFSurveyInvisibleEventModeratedTimeoutMilliseconds;
        private RFSURVEY_EVENT_REPORT_TRIGGER m_ReportRFSurveyBackToVisibilityEvent;
        private UInt16 m_RFSurveyBackToVisibilityModeratedTimeoutMilliseconds;

        /// <summary>
        /// Report New RF Survey Event
        /// </summary>
        public RFSURVEY_EVENT_REPORT_TRIGGER ReportNewRFSurveyEvent
        {
            get { return m_ReportNewRFSurveyEvent; }
            set { m_ReportNewRFSurveyEvent = value; }
        }

        /// <summary>
        /// New RF Survey Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 NewRFSurveyEventModeratedTimeoutMilliseconds
        {
            get { return m_NewRFSurveyEventModeratedTimeoutMilliseconds; }
            set { m_NewRFSurveyEventModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Report RF Survey Invisible Event
        /// </summary>
        public RFSURVEY_EVENT_REPORT_TRIGGER ReportRFSurveyInvisibleEvent
        {
            get { return m_ReportRFSurveyInvisibleEvent; }
            set { m_ReportRFSurveyInvisibleEvent = value; }
        }

        /// <summary>
        /// RF Survey Invisible Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 RFSurveyInvisibleEventModeratedTimeoutMilliseconds
        {
            get { return m_RFSurveyInvisibleEventModeratedTimeoutMilliseconds; }
            set { m_RFSurveyInvisibleEventModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Report RF Survey Back To Visibility Event
        /// </summary>
        public RFSURVEY_EVENT_REPORT_TRIGGER ReportTagBackToVisibilityEvent
        {
            // The property name says Tag, but it reads and writes
            // m_ReportRFSurveyBackToVisibilityEvent.
            get { return m_ReportRFSurveyBackToVisibilityEvent; }
            set { m_ReportRFSurveyBackToVisibilityEvent = value; }
        }

        /// <summary>
        /// RF Survey Back To Visibility Event Moderated Timeout (Milliseconds)
        /// </summary>
        public UInt16 RFSurveyBackToVisibilityModeratedTimeoutMilliseconds
        {
            get { return m_RFSurveyBackToVisibilityModeratedTimeoutMilliseconds; }
            set { m_RFSurveyBackToVisibilityModeratedTimeoutMilliseconds = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal RFSurveyEventReportInfo()
        {
            // All three RF survey event types start as IMMEDIATE with 0 ms timeouts.
            m_ReportNewRFSurveyEvent = RFSURVEY_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_NewRFSurveyEventModeratedTimeoutMilliseconds = 0;
            m_ReportRFSurveyInvisibleEvent = RFSURVEY_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_RFSurveyInvisibleEventModeratedTimeoutMilliseconds = 0;
            m_ReportRFSurveyBackToVisibilityEvent = RFSURVEY_EVENT_REPORT_TRIGGER.IMMEDIATE;
            m_RFSurveyBackToVisibilityModeratedTimeoutMilliseconds = 0;
        }
    }


    /// <summary>
    /// Defines PreFilters class.
    /// </summary>
    public class PreFilters
    {
        /// <summary>
        /// This is a local copy of the filters the reader accepted, in the order they were added.
        /// Length and the indexer read only this list, never the reader.
        /// </summary>
        private ArrayList m_ArrayList;
        /// <summary>
        /// Api and ReaderHandle must be assigned before Add or Delete, which call through them. The
        /// constructor leaves Api null and the handle zero.
        /// </summary>
        internal RfidApi4Abstract Api = null;
        internal IntPtr ReaderHandle = IntPtr.Zero;
        internal Boolean useLocalStorage;


        /// <summary>
        /// Contructor of PreFilters.
        /// </summary>
        /// <param name="localStorage">localStorage</param>
        internal PreFilters(bool localStorage)
        {
            useLocalStorage = localStorage;
            m_ArrayList = new ArrayList();
        }

        /// <summary>
        /// Length is pre-filter array size.
        /// </summary>
        public int Length
        {
            get
            {
                // This counts only filters that passed Add, so it can differ from the reader's
                // state if filters are changed by other means.
                return m_ArrayList.Count;
            }
        }

        /// <summary>
        /// Indexer for PreFilter
        /// </summary>
        public PreFilters.PreFilter this[int index]
        {
            get
            {
                // Indexes are checked against the local list. Out-of-range indexes, negatives
                // included, raise InvalidUsageException with ERROR_INDEXOUTOFRANGE instead of
                // ArgumentOutOfRangeException.
                if ((0 <= index) && (index < m_ArrayList.Count))
                {
                    return ((PreFilters.PreFilter)m_ArrayList[index]);
                }
                else
                {
                    throw new InvalidUsageException("PreFilters[] : ", ResourceStrings.GetString("ERROR_INDEXOUTOFRANGE"));
                }
            }
        }

        /// <summary>
        /// Add pre filter
        /// </summary>
        public void Add(PreFilters.PreFilter preFilter)
        {
            // A null preFilter fails on this line with a NullReferenceException, because its
            // property is read before any check of preFilter itself.
            if (preFilter.TagPattern == null)
            {
                throw new InvalidUsageException("Add - TagMask", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            // A pattern with zero bits is rejected before the reader is contacted, with
            // ERROR_PARAM_LENGTH_ZERO.
            if (preFilter.TagPatternBitCount == 0)
            {
                throw new InvalidUsageException("Add - TagMaskLength is zero ", ResourceStrings.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }

            // Call the API function
            RFIDResults result = Api.AddPreFilter(ReaderHandle, ref preFilter);

            // preFilter is passed by ref, so the reference added below is whatever the call leaves
            // in it. On failure the return keeps the list unchanged, even if ThrowFailure does not
            // throw.
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "AddPreFilter", result, true, Api);
                return;
            }
            // A filter is recorded locally only after the reader accepted it, which keeps the list
            // a subset of what was added on the reader.
            m_ArrayList.Add(preFilter);
        }

        /// <summary>
        /// Delete pre filter
        /// </summary>
        public void Delete(PreFilters.PreFilter preFilter)
        {
            // Call the API function
            RFIDResults result = Api.DeletePreFilter(ReaderHandle, preFilter);

            // RFID_FILTER_NO_FILTER counts as success here, so a filter that the reader no longer
            // holds is still dropped from the local list.
            if (result != RFIDResults.RFID_API_SUCCESS && RFIDResults.RFID_FILTER_NO_FILTER != result)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "DeletePreFilter", result, true, Api);
                return;
            }
            // ArrayList.Remove drops the first element equal to preFilter and does nothing if none
            // matches. PreFilter does not override Equals, so this is a reference match.
            m_ArrayList.Remove(preFilter);
        }

        /// <summary>
        /// Delete all pre filters
        /// </summary>
        public void DeleteAll()
        {
            // The i-- followed by i++ leaves i at 0, so each pass deletes element 0, and the loop
            // depends on Delete shrinking the list. With 3 filters, Count goes 3, 2, 1, 0, and the
            // loop then ends.
            for (int i = 0; i < m_ArrayList.Count; i--, i++)
            {
                Delete((PreFilters.PreFilter)m_ArrayList[i]);
            }
        }

        /// <summary>
        /// Defines PreFilter class
        /// </summary>
        public class PreFilter
        {
            private UInt16 m_AntennaID;
            /// <summary>
            /// This field is internal so assembly code can record the filter's index; FilterIndex
            /// exposes it read-only, and it starts at 0.
            /// </summary>
            internal UInt32 filterIndexValue;
            private MEMORY_BANK m_MemoryBank;
            private byte[] m_TagPattern;
            /// <summary>
            /// The bit count is kept separately from TagPattern's byte length; Add requires it to
            /// be non-zero.
            /// </summary>
            private UInt32 m_TagPatternBitCount;
            private UInt32 m_BitOffset;
            private FILTER_ACTION m_FilterAction;
            private TRUNCATE_ACTION m_TruncateAction;
            /// <summary>
            /// Both action objects are always present, whichever one applies under the chosen
            /// filter action.
            /// </summary>
            public PreFilters.StateAwareActionParams StateAwareAction;
            public PreFilters.StateUnawareAction StateUnawareAction;

            /// <summary>
            /// Constructor
            /// </summary>
            public PreFilter()
            {
                // The defaults are the EPC bank, antenna 0, offset 0, no pattern,
                // FILTER_ACTION_DEFAULT and TRUNCATE_ACTION_UNSPECIFIED. The null pattern and zero
                // bit count make a fresh PreFilter fail PreFilters.Add until both are set.
                this.StateAwareAction = new PreFilters.StateAwareActionParams();
                this.StateUnawareAction = new PreFilters.StateUnawareAction();
                m_FilterAction = FILTER_ACTION.FILTER_ACTION_DEFAULT;
                m_MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                m_AntennaID = 0;
                filterIndexValue = 0;
                m_BitOffset = 0;
                m_TagPatternBitCount = 0;
                m_TagPattern = null;
                m_TruncateAction = TRUNCATE_ACTION.TRUNCATE_ACTION_UNSPECIFIED;
            }

            /// <summary>
            /// AntennaID
            /// </summary>
            public UInt16 AntennaID
            {
                get { return m_AntennaID; }
                set { m_AntennaID = value; }
            }

            /// <summary>
            /// FilterIndex
            /// </summary>
            public UInt32 FilterIndex
            {
                // There is no setter, so callers cannot choose the index; it stays 0 unless
                // assembly code writes filterIndexValue.
                get { return filterIndexValue; }
            }

            /// <summary>
            /// MemoryBank.
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get { return m_MemoryBank; }
                set { m_MemoryBank = value; }
            }

            /// <summary>
            /// TagPattern
            /// </summary>
            public byte[] TagPattern
            {
                // The getter and setter hand out the array itself, not a copy. Changing its bytes
                // after Add therefore changes the filter object held in the local list.
                get { return m_TagPattern; }
                set { m_TagPattern = value; }
            }

            /// <summary>
            /// TagPatternBitCount
            /// </summary>
            public UInt32 TagPatternBitCount
            {
                get { return m_TagPatternBitCount; }
                set { m_TagPatternBitCount = value; }
            }

            /// <summary>
            /// BitOffset
            /// </summary>
            public UInt32 BitOffset
            {
                get { return m_BitOffset; }
                set { m_BitOffset = value; }
            }

            /// <summary>
            /// FilterAction
            /// </summary>
            public FILTER_ACTION FilterAction
            {
                get { return m_FilterAction; }
                set { m_FilterAction = value; }
            }

            /// <summary>
            /// TruncateAction
            /// </summary>
            public TRUNCATE_ACTION TruncateAction
            {
                get { return m_TruncateAction; }
                set { m_TruncateAction = value; }
            }
        }

        /// <summary>
        /// Defines StateAwareAction class
        /// </summary>
        public class StateAwareActionParams
        {
            private TARGET m_Target;
            private STATE_AWARE_ACTION m_Action;

            /// <summary>
            /// Constructor
            /// </summary>
            internal StateAwareActionParams()
            {
                // The defaults are STATE_AWARE_ACTION_INV_A_NOT_INV_B with target
                // TARGET_INVENTORIED_STATE_S0. The constructor is internal, so outside code gets
                // this object through PreFilter.
                m_Action = STATE_AWARE_ACTION.STATE_AWARE_ACTION_INV_A_NOT_INV_B;
                m_Target = TARGET.TARGET_INVENTORIED_STATE_S0;
            }

            /// <summary>
            /// Target
            /// </summary>
            public TARGET Target
            {
                get { return m_Target; }
                set { m_Target = value; }
            }

            /// <summary>
            /// Action
            /// </summary>
            public STATE_AWARE_ACTION Action
            {
                get { return m_Action; }
                set { m_Action = value; }
            }
        }

        /// <summary>
        /// Defines StateUnawareAction class
        /// </summary>
        public class StateUnawareAction
        {
            private STATE_UNAWARE_ACTION m_Action;

            /// <summary>
            /// Constructor
            /// </summary>
            internal StateUnawareAction()
            {
                // The default is STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT, set by an internal
                // constructor that only PreFilter's constructor calls here.
                m_Action = STATE_UNAWARE_ACTION.STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT;
            }

            /// <summary>
            /// Action
            /// </summary>
            public STATE_UNAWARE_ACTION Action
            {
                get { return m_Action; }
                set { m_Action = value; }
            }
        }
    }

    /// <summary>
    /// Defines PostFilters
    /// </summary>
    public class PostFilter
    {
        /// <summary>
        /// This type has the same fields and defaults as AccessFilter but is a separate type, so
        /// one cannot be passed where the other is expected.
        /// </summary>
        private MATCH_PATTERN m_MatchPattern;
        public TagPatternBase TagPatternA;
        public TagPatternBase TagPatternB;
        private bool m_UseRSSIRangeFilter;
        public RssiRangeFilter RssiRangeFilter;

        /// <summary>
        /// Constructor
        /// </summary>
        public PostFilter()
        {
            // Both tag patterns and the RSSI filter object are created up front, and the match
            // pattern starts as MATCH_PATTERN.A.
            this.TagPatternA = new TagPatternBase();
            this.TagPatternB = new TagPatternBase();
            m_MatchPattern = MATCH_PATTERN.A;
            m_UseRSSIRangeFilter = false;
            this.RssiRangeFilter = new RssiRangeFilter();
        }

        /// <summary>
        /// MatchPattern
        /// </summary>
        public MATCH_PATTERN MatchPattern
        {
            get { return m_MatchPattern; }
            set { m_MatchPattern = value; }
        }

        /// <summary>
        /// UseRSSIRangeFilter
        /// </summary>
        public bool UseRSSIRangeFilter
        {
            // This flag only switches RSSI range filtering on or off; the RssiRangeFilter object
            // exists either way.
            get { return m_UseRSSIRangeFilter; }
            set { m_UseRSSIRangeFilter = value; }
        }

    }
}
