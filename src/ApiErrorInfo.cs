/*
 * Maps RFID result codes to fixed English messages by holding one ApiErrorInfo pair per code in a
 * single static array, which is built when the type is first used. The constructor only stores a
 * code and its text, and the table is nothing more than a long list of such constructor calls. No
 * ordering, index scheme or lookup method is defined here, so how a message is found for a given
 * code depends entirely on code that walks the array and compares StatusCode. The array and every
 * entry in it can be read and replaced by any code that can reach this internal class.
 */
using System;
using System.Collections.Generic;
using rfid.api;

/// <summary>
/// A plain pairing of a result code with its message. It has no lookup, equality or formatting
/// members of its own, so each entry is just a holder that other code reads field by field.
/// </summary>
internal class ApiErrorInfo 
{
    /// <summary>
    /// The result code this entry describes, and the value to compare when searching the table. It
    /// is an assembly-visible field and not readonly, so an entry in the shared table can be
    /// changed after construction, and every later reader of the table sees that change.
    /// </summary>
    internal RFIDResults StatusCode;
    /// <summary>
    /// Message paired with StatusCode, stored exactly as passed with its own casing and
    /// punctuation. Some messages are a full sentence of advice rather than a short label, so a
    /// caller that shows or logs the text should not assume a short single line.
    /// </summary>
    internal string StatusDescription;

    /// <summary>
    /// Builds one table entry. Neither argument is checked, so any RFIDResults value is accepted
    /// and a null or empty description is kept as given. Whoever later reads StatusDescription has
    /// to cope with such values.
    /// </summary>
    public ApiErrorInfo(RFIDResults rfidStatusCode, string statusDesc)
    {
        // Stored as given, with no check against the other entries, so nothing at this point stops
        // two entries from carrying the same code.
        StatusCode = rfidStatusCode;
        StatusDescription = statusDesc;
    }

    /// <summary>
    /// The shared code-to-message table, filled in by a static field initializer that the runtime
    /// runs before the first access to a static member or the first instance creation. An entry's
    /// position in the array is not computed from its code value, so a message is found by
    /// comparing each entry's StatusCode, not by indexing with the code. The trailing comma after
    /// the last element is allowed by C# array initializers, so a new entry can be appended after
    /// it. Because the field is public and not readonly, code that can reach this class can replace
    /// the array or overwrite slots, and every later reader then sees the altered table.
    /// </summary>
    public static ApiErrorInfo[] g_oRFIDAPIErrorDescription = 
    {
        new ApiErrorInfo(RFIDResults.RFID_API_SUCCESS , "Function succeeded"),
        new ApiErrorInfo(RFIDResults.RFID_API_COMMAND_TIMEOUT , "Command Timeout"),
        new ApiErrorInfo(RFIDResults.RFID_API_PARAM_ERROR , "Invalid parameter given"),
        new ApiErrorInfo(RFIDResults.RFID_API_PARAM_OUT_OF_RANGE , "Parameter out of Range"),
        new ApiErrorInfo(RFIDResults.RFID_API_CANNOT_ALLOC_MEM , "Cannot allocate memory"),
        new ApiErrorInfo(RFIDResults.RFID_API_UNKNOWN_ERROR , "Unable to determine error"),
        new ApiErrorInfo(RFIDResults.RFID_API_INVALID_HANDLE , "Invalid Handle is provided"),
        new ApiErrorInfo(RFIDResults.RFID_API_BUFFER_TOO_SMALL , "Assigned memory buffer is small"),
        new ApiErrorInfo(RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED , "Functionality Not Supported by Reader"),
        new ApiErrorInfo(RFIDResults.RFID_RECONNECT_FAILED , "Unable to Reconnect to reader. The Reader state might have changed. Attempt Connect API instead of Reconnect API"),
        new ApiErrorInfo(RFIDResults.RFID_API_DATA_NOT_INITIALISED , "DATA should be initalised before using the structure"),
        new ApiErrorInfo(RFIDResults.RFID_API_ZONE_ID_ALREADY_EXITS , "Zone ID already exists"),
        new ApiErrorInfo(RFIDResults.RFID_API_ZONE_ID_NOT_FOUND , "Zone ID not found"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_OPEN_ERROR, "Unable to open connection to reader"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS, "Connection Already exists"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_RESOLVE_ERROR  , "Unable to resolve IP or Host Name"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_SEND_ERROR  , "Error sending to transport interface"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_RECV_ERROR , "Error receiving from transport interface"),
        new ApiErrorInfo(RFIDResults.RFID_COMM_NO_CONNECTION  , "No Connection exists to the Host"),
        new ApiErrorInfo(RFIDResults.RFID_INVALID_SOCKET  , "Invalid Socket Handle"),
        new ApiErrorInfo(RFIDResults.RFID_READER_REGION_NOT_CONFIGURED  , "Region of the Reader is not configured"),
        new ApiErrorInfo(RFIDResults.RFID_READER_REINITIALIZING , "Reader is reinitializing after a Firmware/OEM update"),
        new ApiErrorInfo(RFIDResults.RFID_CONFIG_GET_FAILED  , "Unable to get the configuration"),
        new ApiErrorInfo(RFIDResults.RFID_CONFIG_SET_FAILED  , "Unable to set the configuration"),
        new ApiErrorInfo(RFIDResults.RFID_CAP_NOT_SUPPORTED  , "The specified capability is not supported"),
        new ApiErrorInfo(RFIDResults.RFID_CAP_GET_FAILED  , "Unable to get the capability"),
        new ApiErrorInfo(RFIDResults.RFID_FILTER_NO_FILTER , "No Filter criteria specified"),
        new ApiErrorInfo(RFIDResults.RFID_FILTER_INVALID_INDEX ,"Invalid index specified"),
        new ApiErrorInfo(RFIDResults.RFID_FILTER_MAX_FILTERS_EXCEEDED , "Reached limit for maximum number of filters that can be added"),
        new ApiErrorInfo(RFIDResults.RFID_NO_READ_TAGS  , "No Tags read"),
        new ApiErrorInfo(RFIDResults.RFID_NO_REPORTED_EVENTS , "No Events have been reported from the Reader"),
        new ApiErrorInfo(RFIDResults.RFID_INVENTORY_MAX_TAGS_EXCEEDED ,"Tag List is full, tag cannot be stored"),
        new ApiErrorInfo(RFIDResults.RFID_INVENTORY_IN_PROGRESS  , "Cannot perform operation as an Inventory operation is in progress"),
        new ApiErrorInfo(RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS  , "There is no Inventory operation in progress"),
        new ApiErrorInfo(RFIDResults.RFID_TAG_LOCATING_IN_PROGRESS  , "Tag Locating in progress, cannot perform requested operation"),
        new ApiErrorInfo(RFIDResults.RFID_NO_TAG_LOCATING_IN_PROGRESS ,"There is no Tag locating operation in progress"),
        new ApiErrorInfo(RFIDResults.RFID_NXP_EAS_SCAN_IN_PROGRESS , "NXP EAS SCAN Operation in progress, cannot perform requested operation"),
        new ApiErrorInfo(RFIDResults.RFID_NO_NXP_EAS_SCAN_IN_PROGRESS , "There is no NXP EAS SCAN operation in progress"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_IN_PROGRESS , "Cannot perform operation as an Access operation is in progress"),
        new ApiErrorInfo(RFIDResults.RFID_NO_ACCESS_IN_PROGRESS  , "There is no Access operation in Progress"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_READ_FAILED  , "Tag read failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_WRITE_FAILED  , "Tag write failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_LOCK_FAILED , "Tag Lock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_KILL_FAILED ," Tag Kill failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_BLOCK_ERASE_FAILED , "Tag Block Erase failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_BLOCK_WRITE_FAILED , "Tag Block Write failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_NOT_FOUND  , "Tag not found in the field"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_SEQUENCE_NOT_INITIALIZED , "Access Sequence is not initialized"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY , "There is no operation added to Access Sequence"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_SEQUENCE_IN_USE , "Access Sequence is already initialized and in use"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED , "Reached limit for maximum number of operations that can be added into Access-Sequence"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_RECOMMISSION_FAILED , "Tag Recommission failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED , "Tag Block Permalock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_NXP_TAG_SET_EAS_FAILED , "Change EAS on the tag failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED ," Read Protect on the tag failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED , "Tag Change WordLock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED , "Tag Change BlockLock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED , "Tag Read BlockLock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED , "Tag Burst Write failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED , "Tag Burst Erase failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED , "Tag Change BlockOrAreaGroup Password failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED ,"Tag Area ReadLock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED , "Tag Area WriteLock failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED , "Tag Area WriteLockWOPassword failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED , "NXP Change Config failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_IMPINJ_QT_READ_FAILED ,"Impinj QT Read failed"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_IMPINJ_QT_WRITE_FAILED , "Impinj QT Write failed"),
        new ApiErrorInfo(RFIDResults.RFID_RM_INVALID_USERNAME_PASSWORD  , "Invalid Username or password"),
        new ApiErrorInfo(RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS ,"All firmware images are up to date. No update in progress"),
        new ApiErrorInfo(RFIDResults.RFID_RM_UPDATION_IN_PROGRESS  , "Firmware update is in progress"),
        new ApiErrorInfo(RFIDResults.RFID_RM_COMMAND_FAILED  , "RM command processing failed"),
        new ApiErrorInfo(RFIDResults.RFID_SECURE_CONNECTION_ERROR , "Secure connection error"),
        new ApiErrorInfo(RFIDResults.RFID_ROOT_SECURITY_CERTIFICATE_ERROR , "Root CA Security certificate missing or invalid"),
        new ApiErrorInfo(RFIDResults.RFID_HOST_SECURITY_CERTIFICATE_ERROR , "Host Security certificate missing or invalid"),
        new ApiErrorInfo(RFIDResults.RFID_HOST_SECURITY_KEY_ERROR , "Host private key missing or invalid"),
        new ApiErrorInfo(RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR  , "Invalid firmware file(s) or folder path"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_NON_SPECIFIC_ERROR , "The Tag does not support error-specific codes"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_READER_NON_SPECIFIC_ERROR , "Non-specific reader error"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG , "No response from tag"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_INSUFFIFICENT_POWER , "The Tag has insufficient power to perform the operation"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_LOCK_FAILED , "Tag Memory Locked"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR , "Specified Memory location does not exist or is not supported by the Tag"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR , "Zero Kill Password error"),
        new ApiErrorInfo(RFIDResults.RFID_ACCESS_TAG_PASSWORD_ERROR  , "Wrong access password"),
        new ApiErrorInfo(RFIDResults.RFID_TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR  , "Ragulatory timeout error"),
        new ApiErrorInfo(RFIDResults.RFID_INVALID_BAUDRATE  , "Invalid baudrate error"),
        new ApiErrorInfo(RFIDResults.RFID_INVALID_ERROR_CODE , "Invalid Error-code"),
    };

} // Class ApiErrorInfo
