/*
 * Defines integer enumerations that name protocol and status codes: command identifiers, tag
 * access operation kinds, raw access result codes, access operation statuses, antenna connection
 * events and alarm levels. Some enumerations give each value explicitly, and others rely on
 * implicit numbering from zero, so inserting a member shifts the values of all later implicit
 * members.
 */
namespace Zebra.NGE.API
{
	//-----------------------------------------
	//
	//  Definition of the CMD definitions
	//
	//----------------------------------------
	public enum BIN_CMD_TYPES{
	    /// <summary>
	    /// The values are written explicitly and leave gaps, such as 0x05, 0x17 to 0xCF, and 0xD1.
	    /// Casting an unlisted number still produces an enum value, but Enum.IsDefined reports
	    /// false for it and ToString prints it as a number.
	    /// </summary>
	    BIN_CMD_SET_PARAM             = 0x01 ,
	    BIN_CMD_GET_PARAM             = 0x02 ,
	    BIN_CMD_SET_NVM               = 0x03 ,
	    BIN_CMD_GET_NVM               = 0x04 ,
	    BIN_CMD_PAUSE_C1G2_OPS        = 0x06 ,
	    BIN_CMD_RESUME_C1G2_OPS       = 0x07 ,
	    BIN_CMD_STOP_C1G2_OPS         = 0x08 ,
	    BIN_CMD_START_C1G2_OPS        = 0x09 ,
	    BIN_CMD_GET_DB                = 0x0A ,
	    BIN_CMD_RESET_DB              = 0x0B ,
	    BIN_CMD_GET_LOG               = 0x0C ,	 
	    BIN_CMD_RESET_LOG             = 0x0D , 
	    BIN_CMD_GET_FINAL_REPORT      = 0x0E , 
	    BIN_CMD_GET_ERR               = 0x0F ,
	    BIN_CMD_FW_LOAD_BEGIN         = 0x10 ,
	    BIN_CMD_FW_LOAD_CONT          = 0x11 ,
	    BIN_CMD_FW_LOAD_END           = 0x12 ,
	    BIN_CMD_PARAM_CFG_SAVE        = 0x13 ,
	    BIN_CMD_PARAM_CFG_LOAD        = 0x14 ,
	    BIN_CMD_PARAM_SLEEP           = 0x15 ,
	    BIN_CMD_GET_DB_UPDATE         = 0x16 ,
	    /// <summary>
	    /// The command numbers jump here from 0x16 to 0xD0, and 0xD1 is not assigned.
	    /// </summary>
	    BIN_CMD_SWITCH_TO_CLI         = 0xD0 ,
	    BIN_CMD_TXPATT                = 0xD2 ,
	    BIN_CMD_FAKE_TAGS             = 0xD3 ,
	    BIN_CMD_GET_SA                = 0xD4 ,
	    BIN_CMD_REBOOT                = 0xD5 ,
	};
	  
	  //--------------------------------------------------
    //
	//  Definition of the The Access operation specific codes
	//
	//-------------------------------------------------- 
	 public enum ACCESS_OPERATION_CODE
    {
        /// <summary>
        /// The members are numbered implicitly from 0, so READ is 0, WRITE is 1 and so on up to
        /// NXP_CHANGE_CONFIG at 22. Reordering or inserting a member renumbers everything after it.
        /// </summary>
        ACCESS_OPERATION_READ,
        ACCESS_OPERATION_WRITE,
        ACCESS_OPERATION_LOCK,
        ACCESS_OPERATION_KILL,
        ACCESS_OPERATION_BLOCK_WRITE,
        ACCESS_OPERATION_BLOCK_ERASE,
        ACCESS_OPERATION_RECOMMISSION,
        ACCESS_OPERATION_BLOCK_PERMALOCK,
        ACCESS_OPERATION_NXP_SET_EAS,
        ACCESS_OPERATION_NXP_READ_PROTECT,
        ACCESS_OPERATION_NXP_RESET_READ_PROTECT,
        ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK,
        ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK,
        ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK,
        ACCESS_OPERATION_FUJITSU_BURST_WRITE,
        ACCESS_OPERATION_FUJITSU_BURST_ERASE,
        ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD,
        ACCESS_OPERATION_FUJITSU_AREA_READLOCK,
        ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK,
        ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD,
        ACCESS_OPERATION_IMPINJ_QT_WRITE,
        ACCESS_OPERATION_IMPINJ_QT_READ,
        ACCESS_OPERATION_NXP_CHANGE_CONFIG,
        /// <summary>
        /// NONE is pinned to 0xFF, so new members added just before it keep the implicit sequence
        /// without colliding with it.
        /// </summary>
        ACCESS_OPERATION_NONE = 0xFF
    };
    
     public enum ACCESS_INFO_RESULT
    {
        /// <summary>
        /// Every result code is explicit and falls into separate ranges: 0x00 to 0x08, 0x21 to
        /// 0x2F, 0x40 to 0x4F and 0x82 to 0x83.
        /// </summary>
        ACCESS_INFO_RESULT_SUCCESS              = 0x00 ,
        ACCESS_INFO_RESULT_ERROR                = 0x01 ,
        ACCESS_INFO_RESULT_NO_RESPONSE          = 0x02 ,
        ACCESS_INFO_RESULT_CRC_ERROR            = 0x03 ,
        ACCESS_INFO_RESULT_END_OF_ZERO          = 0x04 ,
        ACCESS_INFO_RESULT_CRITERIA_NOT_PASSS   = 0x05 ,
        ACCESS_INFO_RESULT_OTHER_FAILURE        = 0x06 ,
        ACCESS_INFO_RESULT_BARKER_ERROR         = 0x07 ,
        ACCESS_INFO_RESULT_LENGTH_BIT_PARITY_ERROR = 0x08 ,
        ACCESS_INFO_RESULT_REGULATORY_TIMEOUT_ERROR  = 0x21 ,
        ACCESS_INFO_RESULT_OLIO_TIMEOUT_ERROR        = 0x22 ,
        ACCESS_INFO_RESULT_RADIO_DWELL_TIMEOUT_ERROR = 0x23 ,
        ACCESS_INFO_RESULT_IO_STOP_ERROR             = 0x24 ,
        ACCESS_INFO_RESULT_STOP_REQUEST_ERROR        = 0x25 ,
        ACCESS_INFO_RESULT_UNKNOWN_CAUSE_ERROR       = 0x2F ,
        ACCESS_INFO_RESULT_IN_PROCESS = 0x40 , 
        ACCESS_INFO_RESULT_FINAL_SUCCESS_STORED             = 0x48 , 
        ACCESS_INFO_RESULT_FINAL_SUCCESS_STORED_LENGTH      = 0x49 , 
        ACCESS_INFO_RESULT_FINAL_SUCCESS_SEND               = 0x4A ,
        ACCESS_INFO_RESULT_FINAL_SUCCESS_SEND_LENGTH        = 0x4B ,
        ACCESS_INFO_RESULT_FINAL_ERROR_STORED               = 0x4C ,
        ACCESS_INFO_RESULT_FINAL_ERROR_STORED_LENGTH        = 0x4D ,
        ACCESS_INFO_RESULT_FINAL_ERROR_SEND                 = 0x4E ,
        ACCESS_INFO_RESULT_FINAL_ERROR_SEND_LENGTH          = 0x4F ,
        /// <summary>
        /// These two high codes lie outside the other ranges, so any range check on this enum has
        /// to include them separately.
        /// </summary>
        ACCESS_INFO_RESULT_REQRN_NO_RESPONSE               = 0x82 ,
        ACCESS_INFO_RESULT_CRC_FAILURE                     = 0x83 
    };

    //--------------------------------------------------
    //
	//  Definition of the Access Operation Status
	//
	//--------------------------------------------------
   public enum ACCESS_OPERATION_STATUS
    {
        /// <summary>
        /// After SUCCESS at 0, each member counts up by one unless it is assigned a value.
        /// </summary>
        ACCESS_SUCCESS = 0,                         /** Ok Success */ 	       
        ACCESS_TAG_NON_SPECIFIC_ERROR,              /** Error Executing operation with tag */
        ACCESS_READER_NON_SPECIFIC_ERROR,           /** Non Specific Error with teh Reader */ 
        ACCESS_NO_RESPONSE_FROM_TAG,                /** No Tag Seen */ 
        ACCESS_INSUFFIFICENT_POWER,                 /** Tag did not come must power */ 
        //Prev version they mispelled Insuffficient as Insuffific, so for backwards compatibility we need to keep it
        ACCESS_INSUFFICIENT_POWER = ACCESS_INSUFFIFICENT_POWER,  // same as the one above but with correct spelling                   
        ACCESS_TAG_MEMORY_LOCKED_ERROR,             /** When Tag memory is locked - NO Write */ 
        ACCESS_TAG_MEMORY_OVERRUN_ERROR,            /** WOrk with the memory bank/range not in tag */ 
        ACCESS_ZERO_KILL_PASSWORD_ERROR,            /** Specify zero as kill password - tag can not be killed */
        ACCESS_TAG_PASSWORD_ERROR,                  /** incorrect password */
        TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR
    };
    
     public enum ANTENNA_EVENT_TYPE
    {
        /// <summary>
        /// DISCONNECTED is 0 and CONNECTED is 1, so a zero-initialized value reads as DISCONNECTED.
        /// </summary>
        ANTENNA_DISCONNECTED,
        ANTENNA_CONNECTED
    };
    
    public enum ALARM_LEVEL
    {
        /// <summary>
        /// The values follow declaration order, with LOW at 0, HIGH at 1 and CRITICAL at 2, so
        /// reordering the members changes their numbers.
        /// </summary>
        LOW,
        HIGH,
        CRITICAL
    };
}
