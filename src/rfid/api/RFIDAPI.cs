/*
 * Holds the text for the RFID result codes, a small carrier for singulation settings and the
 * helper that turns a result code into an exception. ErrorDescription serves both as an entry in a
 * static table built from managed strings and as a fixed-layout record that native code can fill.
 * ProcessErrorCode sorts result codes into two exception kinds: caller mistakes with parameters,
 * and every other failure. The types share no state apart from the static table, and no call order
 * is needed between them.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Resources;
using System.Threading;
using System.Net.NetworkInformation;
using log4net;
using log4net.Appender;
using log4net.Core;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static rfid.api.Antennas;
using rfid.api;
namespace rfid.api
{
    #region Error_Description_Class
    /// <summary>
    /// Pairs one RFIDResults code with its description text. The instances live in the static table
    /// below. The sequential layout is the one rfid_GetErrorDescription fills: the code, then the
    /// text inline in 260 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal class ErrorDescription
    {
        /// <summary>
        /// The field is declared first because sequential layout places it first in memory, ahead
        /// of the inline text buffer. Reordering these two fields would change the layout that
        /// native code writes into.
        /// </summary>
        internal RFIDResults rfidStatusCode;
        /// <summary>
        /// ByValTStr keeps the text inside the record as a fixed buffer of 260 characters rather
        /// than as a pointer. When marshaled, a longer string is cut to fit, with room left for the
        /// terminating null. The character width follows the CharSet.Auto setting on the class.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string statusDesc;

        /// <summary>
        /// An empty entry for the native side or a backend to fill.
        /// </summary>
        internal ErrorDescription()
        {
        }

        /// <summary>
        /// Used by the static table below, so each entry is complete when built and does not need
        /// to be filled by native code.
        /// </summary>
        public ErrorDescription(RFIDResults rfidStatusCode, string statusDesc)
        {
            this.rfidStatusCode = rfidStatusCode;
            this.statusDesc = statusDesc;
        }

        /// <summary>
        /// The entries are grouped by area: general API errors, communication, configuration,
        /// capability, filter, inventory and locate, access operations, remote management,
        /// security, firmware path, tag-reported access errors, and finally the invalid-code entry.
        /// Each entry is built once when the class is first used. A new RFIDResults value gets text
        /// only if a row is added here; nothing in this file generates text for a code that has no
        /// row. Some texts begin with a space, which is kept exactly as written.
        /// </summary>
        public static ErrorDescription[] g_oRFIDAPIErrorDescription =
        {
            new ErrorDescription(RFIDResults.RFID_API_SUCCESS, "Function succeeded"),
            new ErrorDescription(RFIDResults.RFID_API_COMMAND_TIMEOUT, "Command Timeout"),
            new ErrorDescription(RFIDResults.RFID_API_PARAM_ERROR, "Invalid parameter given"),
            new ErrorDescription(RFIDResults.RFID_API_PARAM_OUT_OF_RANGE, "Parameter out of Range"),
            new ErrorDescription(RFIDResults.RFID_API_CANNOT_ALLOC_MEM, "Cannot allocate memory"),
            new ErrorDescription(RFIDResults.RFID_API_UNKNOWN_ERROR, "Unable to determine error"),
            new ErrorDescription(RFIDResults.RFID_API_INVALID_HANDLE, "Invalid Handle is provided"),
            new ErrorDescription(RFIDResults.RFID_API_BUFFER_TOO_SMALL, "Assigned memory buffer is small"),
            new ErrorDescription(RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED, "Functionality Not Supported by Reader"),
			new ErrorDescription(RFIDResults.RFID_RECONNECT_FAILED, "Unable to Reconnect to reader. The Reader state might have changed. Attempt Connect API instead of Reconnect API"),
			new ErrorDescription(RFIDResults.RFID_API_DATA_NOT_INITIALISED, "DATA should be initalised before using the structure"),
	        new ErrorDescription(RFIDResults.RFID_API_ZONE_ID_ALREADY_EXITS, "Zone ID already exists"),
			new ErrorDescription(RFIDResults.RFID_API_ZONE_ID_NOT_FOUND, "Zone ID not found"),

            new ErrorDescription(RFIDResults.RFID_COMM_OPEN_ERROR, "Unable to open connection to reader"),
            new ErrorDescription(RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS, "Connection Already exists"),
            new ErrorDescription(RFIDResults.RFID_COMM_RESOLVE_ERROR, "Unable to resolve IP or Host Name"),
            new ErrorDescription(RFIDResults.RFID_COMM_SEND_ERROR, "Error sending to transport interface"),
            new ErrorDescription(RFIDResults.RFID_COMM_RECV_ERROR, "Error receiving from transport interface"),
            new ErrorDescription(RFIDResults.RFID_COMM_NO_CONNECTION, "No Connection exists to the Host"),
			new ErrorDescription(RFIDResults.RFID_INVALID_SOCKET, "Invalid Socket Handle"),
			new ErrorDescription(RFIDResults.RFID_READER_REGION_NOT_CONFIGURED, "Region of the Reader is not configured"),
			new ErrorDescription(RFIDResults.RFID_READER_REINITIALIZING, "Reader is reinitializing after a Firmware/OEM update"),

            new ErrorDescription(RFIDResults.RFID_CONFIG_GET_FAILED, "Unable to get the configuration"),
            new ErrorDescription(RFIDResults.RFID_CONFIG_SET_FAILED, "Unable to set the configuration"),

            new ErrorDescription(RFIDResults.RFID_CAP_NOT_SUPPORTED, "The specified capability is not supported"),
            new ErrorDescription(RFIDResults.RFID_CAP_GET_FAILED, "Unable to get the capability"),

            new ErrorDescription(RFIDResults.RFID_FILTER_NO_FILTER, "No Filter criteria specified"),
            new ErrorDescription(RFIDResults.RFID_FILTER_INVALID_INDEX, "Invalid index specified"),
            new ErrorDescription(RFIDResults.RFID_FILTER_MAX_FILTERS_EXCEEDED, "Reached limit for maximum number of filters that can be added"),

            new ErrorDescription(RFIDResults.RFID_NO_READ_TAGS, "No Tags read"),
            new ErrorDescription(RFIDResults.RFID_NO_REPORTED_EVENTS, "No Events have been reported from the Reader"),
            new ErrorDescription(RFIDResults.RFID_INVENTORY_MAX_TAGS_EXCEEDED, "Tag List is full, tag cannot be stored"),
            new ErrorDescription(RFIDResults.RFID_INVENTORY_IN_PROGRESS, "Cannot perform operation as an Inventory operation is in progress"),
            new ErrorDescription(RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS, "There is no Inventory operation in progress"),     
            new ErrorDescription(RFIDResults.RFID_TAG_LOCATING_IN_PROGRESS, "Tag Locating in progress, cannot perform requested operation"),
            new ErrorDescription(RFIDResults.RFID_NO_TAG_LOCATING_IN_PROGRESS, "There is no Tag locating operation in progress"),

            new ErrorDescription(RFIDResults.RFID_NXP_EAS_SCAN_IN_PROGRESS, "NXP EAS SCAN Operation in progress, cannot perform requested operation"),
			new ErrorDescription(RFIDResults.RFID_NO_NXP_EAS_SCAN_IN_PROGRESS, "There is no NXP EAS SCAN operation in progress"),
			

            new ErrorDescription(RFIDResults.RFID_ACCESS_IN_PROGRESS, "Cannot perform operation as an Access operation is in progress"),
            new ErrorDescription(RFIDResults.RFID_NO_ACCESS_IN_PROGRESS, "There is no Access operation in Progress"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_READ_FAILED, "Tag read failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_WRITE_FAILED, "Tag write failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_LOCK_FAILED, "Tag Lock failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_KILL_FAILED, " Tag Kill failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_BLOCK_ERASE_FAILED, "Tag Block Erase failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_BLOCK_WRITE_FAILED, "Tag Block Write failed"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_NOT_FOUND, "Tag not found in the field"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_SEQUENCE_NOT_INITIALIZED, "Access Sequence is not initialized"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY, "There is no operation added to Access Sequence"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_SEQUENCE_IN_USE, "Access Sequence is already initialized and in use"),
            new ErrorDescription(RFIDResults.RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED, "Reached limit for maximum number of operations that can be added into Access-Sequence"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_RECOMMISSION_FAILED, "Tag Recommission failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED, "Tag Block Permalock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_NXP_TAG_SET_EAS_FAILED, "Change EAS on the tag failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED, " Read Protect on the tag failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED, "Tag Change WordLock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED, "Tag Change BlockLock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED, "Tag Read BlockLock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED, "Tag Burst Write failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED, "Tag Burst Erase failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED, "Tag Change BlockOrAreaGroup Password failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED, "Tag Area ReadLock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED, "Tag Area WriteLock failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED, "Tag Area WriteLockWOPassword failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED, "NXP Change Config failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_IMPINJ_QT_READ_FAILED, "Impinj QT Read failed"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_IMPINJ_QT_WRITE_FAILED, "Impinj QT Write failed"),

			new ErrorDescription(RFIDResults.RFID_RM_INVALID_USERNAME_PASSWORD, "Invalid Username or password"),
			new ErrorDescription(RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS, "All firmware images are up to date. No update in progress"),
			new ErrorDescription(RFIDResults.RFID_RM_UPDATION_IN_PROGRESS, "Firmware update is in progress"),
			new ErrorDescription(RFIDResults.RFID_RM_COMMAND_FAILED, "RM command processing failed"),
			
		    new ErrorDescription(RFIDResults.RFID_SECURE_CONNECTION_ERROR, "Secure connection error"),
			new ErrorDescription(RFIDResults.RFID_ROOT_SECURITY_CERTIFICATE_ERROR, "Root CA Security certificate missing or invalid"),
		    new ErrorDescription(RFIDResults.RFID_HOST_SECURITY_CERTIFICATE_ERROR, "Host Security certificate missing or invalid"),
		    new ErrorDescription(RFIDResults.RFID_HOST_SECURITY_KEY_ERROR, "Host private key missing or invalid"),

			new ErrorDescription(RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR, "Invalid firmware file(s) or folder path"),

		
			new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_NON_SPECIFIC_ERROR, "The Tag does not support error-specific codes"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_READER_NON_SPECIFIC_ERROR, "Non-specific reader error"),
		    new ErrorDescription(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, "No response from tag"),
		    new ErrorDescription(RFIDResults.RFID_ACCESS_INSUFFIFICENT_POWER, "The Tag has insufficient power to perform the operation"),
			new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_LOCK_FAILED, "Tag Memory Locked"),
		    new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR, "Specified Memory location does not exist or is not supported by the Tag"),
		    new ErrorDescription(RFIDResults.RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR, "Zero Kill Password error"),
		    new ErrorDescription(RFIDResults.RFID_ACCESS_TAG_PASSWORD_ERROR, "Wrong access password"),
		    new ErrorDescription(RFIDResults.RFID_TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR, "Ragulatory timeout error"),
		    new ErrorDescription(RFIDResults.RFID_INVALID_BAUDRATE, "Invalid baudrate error"),
			new ErrorDescription(RFIDResults.RFID_INVALID_ERROR_CODE, "Invalid Error-code")

        };
    }
    #endregion

    /// <summary>
    /// Bundles a SingulationControl with a readerDefaults flag so both travel as one object. The
    /// class has no logic of its own, so the meaning of the flag and when the control is used
    /// depend on the code that fills and reads it.
    /// </summary>
    internal class SingulationControlInfo
    {
        /// <summary>
        /// A plain bool that starts as false unless it is set. The class itself gives it no
        /// meaning.
        /// </summary>
        internal bool readerDefaults;
        /// <summary>
        /// Starts as null until assigned, so any reader of this field must allow for an unset
        /// control.
        /// </summary>
        internal SingulationControl singulationControl;

    }
    /// <summary>
    /// Turns a result code into the matching exception type. The choice depends only on the code,
    /// so the same code always produces the same kind of exception.
    /// </summary>
    internal class ProcessErrorCode
    {
        /// <summary>
        /// Never returns normally: each path ends in a throw, so code after a call to this method
        /// is unreachable. The reader handle, message, result and rfidApi4Abstract are passed to
        /// whichever exception is built. getLastError is used only on the OperationFailureException
        /// path. The method does not check whether the result is RFID_API_SUCCESS, so calling it
        /// with a success code still throws an OperationFailureException. The caller must decide
        /// that the result is a failure before calling.
        /// </summary>
        internal static void ThrowException(IntPtr readerHandle, string sMessage, RFIDResults results, bool getLastError, RfidApi4Abstract rfidApi4Abstract)
        {
            // Only these two codes count as caller misuse. For example,
            // RFID_API_PARAM_OUT_OF_RANGE goes to this branch, while RFID_API_BUFFER_TOO_SMALL
            // does not and falls to the else branch.
            if ((results == RFIDResults.RFID_API_PARAM_ERROR) || (results == RFIDResults.RFID_API_PARAM_OUT_OF_RANGE))
            {
                // InvalidUsageException receives no getLastError argument, so callers cannot ask
                // for extra error detail on this path.
                throw new InvalidUsageException(readerHandle, sMessage, results, rfidApi4Abstract);
            }
            else
            {
                // Covers every other code, including communication, access and timeout results.
                // For example, RFID_COMM_SEND_ERROR with getLastError true arrives here and passes
                // that flag on to the new OperationFailureException.
                throw new OperationFailureException(readerHandle, sMessage, results, getLastError, rfidApi4Abstract);
            }
        }
    }
}
