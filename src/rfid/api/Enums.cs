using System;
using Zebra.NGE.API;

namespace rfid.api
{
    public enum ANTENNA_MODE
    {
        ANTENNA_MODE_BISTATIC = 0,
        ANTENNA_MODE_MONOSTATIC = 1
    }

    public enum ACCESS_OPERATION_STATUS
    {
        /// <summary>
        /// This list starts at TAG_ERROR_CODE_OTHER_ERROR, which is 0, and the following members
        /// count up from there without following the other TAG_ERROR_CODE values.
        /// </summary>
        ACCESS_SUCCESS = TAG_ERROR_CODE.TAG_ERROR_CODE_OTHER_ERROR,
        ACCESS_TAG_NON_SPECIFIC_ERROR,
        ACCESS_READER_NON_SPECIFIC_ERROR,
        ACCESS_NO_RESPONSE_FROM_TAG,
        /// <summary>
        /// Keep one only, to resolve C# to C++ compilation ACCESS_INSUFFIFICENT_POWER/ACCESS_INSUFFICIENT_POWER name take over.
        /// </summary>
        ACCESS_INSUFFIFICENT_POWER, 
        /// <summary>
        /// This alias shares a value with the misspelled name, so both convert to one code and only
        /// one should be used in switch labels.
        /// </summary>
        ACCESS_INSUFFICIENT_POWER = ACCESS_INSUFFIFICENT_POWER,
        ACCESS_TAG_MEMORY_LOCKED_ERROR,
        ACCESS_TAG_MEMORY_OVERRUN_ERROR,
        ACCESS_ZERO_KILL_PASSWORD_ERROR,
        ACCESS_TAG_PASSWORD_ERROR,
        /// <summary>
        /// This member continues the implicit count here and does not take the RADIO_STATUS value
        /// of the same name.
        /// </summary>
        TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR,
    }; 

    public enum ALARM_LEVEL
    {
        LOW,
        HIGH,
        CRITICAL
    }; 

    public enum ANTENNA_EVENT_TYPE
    {
        ANTENNA_CONNECTED = 1,
        ANTENNA_DISCONNECTED = 0
    }

    public enum ACCESS_OPERATION_CODE
    {
        ACCESS_OPERATION_READ,				//!< read operation
        ACCESS_OPERATION_WRITE,				//!< Write operation
        ACCESS_OPERATION_LOCK,				//!< lock operation
        ACCESS_OPERATION_KILL,				//!< Kill operation
        ACCESS_OPERATION_BLOCK_WRITE,		//!< Block write operation
        ACCESS_OPERATION_BLOCK_ERASE,		//!< Block erase operation
        ACCESS_OPERATION_RECOMMISSION,		//!< Recommission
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
        /// The value 255 sits well clear of the real operations, so new operations can be appended
        /// before it without colliding.
        /// </summary>
        ACCESS_OPERATION_NONE = 255,
    };

    /// <summary>Recommission bits of a kill operation, as the serial reader sends them.</summary>
    public enum KILL_OPERATION
    {
        KILL_OPERATION_RECOM_SUCCESS_FAIL_ARE_NOT_REPORTED = 0
    }

    /// <summary>Read/write flag of a QT access operation, as the serial reader sends it.</summary>
    public enum IMPINJ_QT_RW_MODE
    {
        IMPINJ_QT_READ = 0,
        IMPINJ_QT_WRITE = 1
    }

    /// <summary>Persistence flag of a QT access operation, as the serial reader sends it.</summary>
    public enum IMPINJ_QT_PERSISTENCE
    {
        IMPINJ_QT_PERSIST_STATIC = 0
    }

    public enum ANTENNA_STOP_TRIGGER_TYPE
    {
        /// <summary>
        /// Number of attempts to read the tag for each antenna.
        /// Readers with Indy 2 radio module will do number of identifies for each antenna.
        /// On readers with older radio module, it will do one round of inventory for each antenna.
        /// </summary>
        ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS = 1,

        /// <summary>
        /// Time value in milliseconds to spend on each antenna.
        /// This could be either one identify using all the antenna or one round of inventory using an antenna,
        /// depending on the configured radio module.
        /// </summary>
        ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS = 2,

        /// <summary>
        /// Time value in seconds to spend on each antenna. Range is 1 to 255.
        /// Additional APIs are introduced in order to be able to configure the time value in finer increments.
        /// </summary>
        ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS = 3,

        /// <summary>
        /// Time value in milliseconds to spend on each antenna before reading is complete for antenna.
        /// Radio module will be switched to next antenna after serving tags on current antenna, regardless of time spent.
        /// This will also be performed if no tags are found on current antenna in the given duration.
        /// This option is supported only on the readers whose firmware images have NV4 file.
        /// </summary>
        ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS_ONE_ROUND = 4
    }
}
