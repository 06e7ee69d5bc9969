using System;
using System.Linq;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Index numbers for reading and writing module settings, grouped by range. Some ranges
	/// overlap, so a number alone does not always identify one group.
	/// </summary>
	public class Parameters           // defines const values for BIN_PARAM indices
    {
        /// <summary>
        /// Upper bound on acknowledged backscatter bytes.
        /// </summary>
        public const Int32 MAX_ACK_BACKSCATTER_BYTES = 66;

        /// <summary>
        /// The select and inventory tables each hold 32 entries. This matches the 0x20 span between
        /// their MIN and MAX indices.
        /// </summary>
        public const Int32 MAX_SELECT_OPS = 32;
        public const Int32 MAX_INV_OPS = 32;
        /// <summary>
        /// This matches the 0x40 span between BIN_PARAM_ACCESS_PARAM_MIN and
        /// BIN_PARAM_ACCESS_PARAM_MAX.
        /// </summary>
        public const Int32 MAX_ACCESS_OPS = 64;  // max number of access ops in an optable
                                                 // returned to NGE_invOnce()
        public const Int32 MAX_ACCESS_CRITERIA = 32;  // max number of rules in an access criteria
        /// <summary>
        /// 1023 olios fit inside BIN_PARAM_OLIO_PARAM_MIN..MAX, since 0x07FF - 0x0400 = 1023.
        /// </summary>
        public const Int32 MAX_OLIOS = 1023;     // max number of olios defined in the system
        /// <summary>
        /// Ten filters match BIN_PARAM_REPORT_ID_FILTER_MIN..MAX, since 0x100A - 0x1000 = 10.
        /// </summary>
        public const Int32 MAX_REPORT_IDS = 10;  // max number of report filter IDs

/*!
\addtogroup RELEASE_VERSION
\brief Firmware release version indices.
@{
*/
public const Int32 BIN_PARAM_REL_VERSION = 1;

/*!
@}
\addtogroup CFG_PARAMS
\brief Configuration parameters.
@{
*/
public const Int32 BIN_PARAM_CFG_REBOOT_REGION = 0x0400;
public const Int32 BIN_PARAM_CFG_ECHO_MODE = 0x0401;
public const Int32 BIN_PARAM_CFG_PA_HITEMP_CRIT = 0x0402;
public const Int32 BIN_PARAM_CFG_PA_HITEMP_WARN = 0x0403;
public const Int32 BIN_PARAM_CFG_PA_LOTEMP = 0x0404;
public const Int32 BIN_PARAM_CFG_AMB_HITEMP_CRIT = 0x0405;
public const Int32 BIN_PARAM_CFG_AMB_HITEMP_WARN = 0x0406;
public const Int32 BIN_PARAM_CFG_AMB_LOTEMP = 0x0407;
public const Int32 BIN_PARAM_CFG_ANTCNCT_THRESH = 0x0408;
public const Int32 BIN_PARAM_CFG_RX_GAIN = 0x0409;
public const Int32 BIN_PARAM_CFG_HH_OR_FIXED_MODE = 0x040A;
public const Int32 BIN_PARAM_CFG_OVER_TEMP_PROTECT = 0x040B;
/// <summary>
/// UserNVM writes and reads this through the NVM calls, not through the plain param calls.
/// </summary>
public const Int32 BIN_PARAM_CFG_USER_NVM = 0x040C;   // NVM available to integrator
public const Int32 BIN_PARAM_CFG_ELEV_COMP = 0x040D;
public const Int32 BIN_PARAM_CFG_DEFAULT_INTERFACE = 0x40E;
/// <summary>
/// The extra leading zero does not change the value, which is still 0x040F.
/// </summary>
public const Int32 BIN_PARAM_CFG_BOOT_COUNT = 0x0040F;
public const Int32 BIN_PARAM_CFG_SERIAL_NUMBER = 0x0410;

public const Int32 BIN_PARAM_CFG_RCI_START = 0x0411;  // starting value for RCI Logic
public const Int32 BIN_PARAM_CFG_UART0_SETTINGS = 0x0412; //Availability to update UART0 setting for girder-ORA 
public const Int32 BIN_PARAM_CFG_CLI_LOCK = 0x0413; //lock CLI interface
public const Int32 BIN_PARAM_CFG_SLEEP_DEPTH = 0x0414; //configure sleep depth -shallow or deep.

/*!
@}
\addtogroup CAL_PARAMS
\brief Calibration parameters.
@{
*/
public const Int32 BIN_PARAM_CAL_FWD_PWR_DET_LPRF_LO = 0x0500;
public const Int32 BIN_PARAM_CAL_FWD_PWR_DET_LPRF_HI = 0x0501;
public const Int32 BIN_PARAM_CAL_FWD_PWR_DET_HPRF_LO = 0x0502;
public const Int32 BIN_PARAM_CAL_FWD_PWR_DET_HPRF_HI = 0x0503;

/*!
@}
\addtogroup DEVICE_PARAMS
\brief Device status/performance parameters.
@{
*/
public const Int32 BIN_PARAM_SECONDARY_RX_BEAMS_MIN = 0x1100;
public const Int32 BIN_PARAM_SECONDARY_RX_BEAMS_MAX = 0x1200;
/// <summary>
/// 150 antenna beams plus fill give 160 entries.
/// </summary>
public const Int32  NGE_MAX_2NDARY_BEAM_SET_COUNT = 160; // Assumes each beam is coded as (index, lookonce) Max 150 ant + $ fill = 160

public const Int32  BIN_PARAM_AAR_ECHO_INFO_MIN = 0x2300;
public const Int32  BIN_PARAM_AAR_ECHO_INFO_MAX = 0x237F;

public const Int32 BIN_PARAM_DEV_VERSION = 0x0002;
public const Int32 BIN_PARAM_TIMESTAMP = 0x0003;
public const Int32 BIN_PARAM_PACKET_TYPE_ENABLE = 0x0004;
/// <summary>
/// PerRadioStop uses this index for both Set and Get, whatever olio index is passed.
/// </summary>
public const Int32 BIN_PARAM_PER_RADIO_STOP_PARAM = 0x0005;
public const Int32 BIN_PARAM_RFBOARD_VER = 0x0006;
public const Int32 BIN_PARAM_DIGBOARD_VER = 0x0007;
public const Int32 BIN_PARAM_FPGA_VER = 0x0008;
public const Int32 BIN_PARAM_TAG_INFO_CUSTOM = 0x0009;
public const Int32 BIN_PARAM_TAG_INFO_POLL_MODE = 0x000A;
/// <summary>
/// These are values for BIN_PARAM_TAG_INFO_POLL_MODE, not indices.
/// </summary>
public const Int32 TAG_INFO_MODE_STREAM = 0;
public const Int32 TAG_INFO_MODE_POLL = 1;
public const Int32 BIN_PARAM_TAG_SIMULATOR = 0x000C;

public const Int32 BIN_PARAM_MODEL_INFO = 0x000D;
public const Int32 BIN_PARAM_MODEL_NAME = 0x000E;

public const Int32 BIN_PARAM_PRODUCT_REV_STR =   0x000F;
public const Int32 BIN_PARAM_BOOTLOADER_REV_STR = 0x0010;

/// @defgroup CFGNUMANT Config: number of antennas
public const Int32 BIN_PARAM_CFG_NUM_ANTENNAS = 0x0011;
/// <summary>
/// Reading this clears it, so a second read does not return the same value.
/// </summary>
public const Int32 BIN_PARAM_DATE_OF_MANUFACTURE = 0x0012; ///< uint32, Format YYYYMMDD, Example 20180326 1st read only setting; cleared on read.
public const Int32 BIN_PARAM_DCS_SERIAL_NUMBER = 0x0013; ///< 0x13 BinValString fromReadAPI, the DCS interface number is - 0x13 fl.Binval, String" */

/*!
@}
\addtogroup STATS_PARAMS
\brief Statistics indices (get only; read only; clear on read)
@{
*/
public const Int32 BIN_PARAM_STAT_PER_ANT = 0xC000; // add logical antenna to get actual index
public const Int32 BIN_PARAM_STAT_IDENTIFICATION_COUNT =  0xC010;    // Identification Blocks Generated by Demod
public const Int32 BIN_PARAM_STAT_READ_COUNT_SUCCESS =    0xC020;    // Successful Read Accesses to Tags
public const Int32 BIN_PARAM_STAT_READ_COUNT_FAIL =       0xC030;    // Failed Read Accesses to Tags
public const Int32 BIN_PARAM_STAT_WRITE_COUNT_SUCCESS =   0xC040;    // Successful Write Accesses to Tags
public const Int32 BIN_PARAM_STAT_WRITE_COUNT_FAIL =      0xC050;    // Failed Write Accesses to Tags
public const Int32 BIN_PARAM_STAT_LOCK_COUNT_SUCCESS =    0xC060;    // Successful Lock Accesses to Tags
public const Int32 BIN_PARAM_STAT_LOCK_COUNT_FAIL =       0xC070;    // Failed Lock Accesses to Tags
public const Int32 BIN_PARAM_STAT_FWD_PWR_HI_COUNT =      0xC080;    // High Forward Power Threshold Reached
public const Int32 BIN_PARAM_STAT_FWD_PWR_LO_COUNT =      0xC090;    // Low Forward Power Threshold Reached
/// <summary>
/// From here the statistics step by 1, not by 0x10. They start at 0xC801, well above the
/// per-antenna blocks.
/// </summary>
public const Int32 BIN_PARAM_STAT_PA_TEMP_HI_COUNT =      0xC801;    // High PA temperature
public const Int32 BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT =    0xC802;    // Critical PA temperature
public const Int32 BIN_PARAM_STAT_DATABASE_WARN_COUNT =   0xC803;    // In Memory DB has overwritten tags
public const Int32 BIN_PARAM_STAT_DATABASE_ERR_COUNT =    0xC804;    // In Memory DB May have lost tags
public const Int32 BIN_PARAM_STAT_GPI_COUNT =             0xC805;    // General Purpose Inputs

/*!
@}
\addtogroup CFG_PROTOCOL
\brief Configuration settings for new inventory framework
@{
*/
public const Int32  BIN_PARAM_RESTART_AUTOMATICALLY =      0x10EB;
public const Int32  BIN_PARAM_MONO_PEAK_THRESHOLD_DB =     0x10EC;
public const Int32  BIN_PARAM_STATIC_V_DYNAMIC_THRESH =    0x10ED;
public const Int32  BIN_PARAM_AAR_HEIGHT_FT_X_10 =         0x10EE;
public const Int32  BIN_PARAM_TAG_HEIGHT_FT_X_10 =         0x10EF;
/// <summary>
/// This shares 0x10F0 with BIN_PARAM_MULTI_ACK_LIMIT.
/// </summary>
public const Int32  BIN_PARAM_MONO_OR_COM =                0x10F0;

/*!
@}
\addtogroup INV_ALG_PARAMS
\brief Inventory algorithm parameter index base
@{
*/
public const Int32 BIN_PARAM_PACKET_TYPE_000_01F = 0x20;	//32
public const Int32 BIN_PARAM_PACKET_TYPE_020_03F = 0x21;
public const Int32 BIN_PARAM_PACKET_TYPE_040_05F = 0x22;
public const Int32 BIN_PARAM_PACKET_TYPE_060_07F = 0x23;
public const Int32 BIN_PARAM_PACKET_TYPE_080_09F = 0x24;
public const Int32 BIN_PARAM_PACKET_TYPE_0A0_0BF = 0x25;
public const Int32 BIN_PARAM_PACKET_TYPE_0C0_0DF = 0x26;
public const Int32 BIN_PARAM_PACKET_TYPE_0E0_0FF = 0x27;
public const Int32 BIN_PARAM_PACKET_TYPE_100_11F = 0x28;
public const Int32 BIN_PARAM_PACKET_TYPE_120_13F = 0x29;
public const Int32 BIN_PARAM_PACKET_TYPE_140_15F = 0x2A;
public const Int32 BIN_PARAM_PACKET_TYPE_160_17F = 0x2B;
public const Int32 BIN_PARAM_PACKET_TYPE_180_19F = 0x2C;
public const Int32 BIN_PARAM_PACKET_TYPE_1A0_1BF = 0x2D;
public const Int32 BIN_PARAM_PACKET_TYPE_1C0_1DF = 0x2E;
public const Int32 BIN_PARAM_PACKET_TYPE_1E0_1FF = 0x2F;
public const Int32 BIN_PARAM_PACKET_TYPE_200_21F = 0x30;	// 48
public const Int32 BIN_PARAM_PACKET_TYPE_220_23F = 0x31;
public const Int32 BIN_PARAM_PACKET_TYPE_240_25F = 0x32;
public const Int32 BIN_PARAM_PACKET_TYPE_260_27F = 0x33;
public const Int32 BIN_PARAM_PACKET_TYPE_280_29F = 0x34;
public const Int32 BIN_PARAM_PACKET_TYPE_2A0_2BF = 0x35;
public const Int32 BIN_PARAM_PACKET_TYPE_2C0_2DF = 0x36;
public const Int32 BIN_PARAM_PACKET_TYPE_2E0_2FF = 0x37;
public const Int32 BIN_PARAM_PACKET_TYPE_300_31F = 0x38;
public const Int32 BIN_PARAM_PACKET_TYPE_320_33F = 0x39;
public const Int32 BIN_PARAM_PACKET_TYPE_340_35F = 0x3A;
public const Int32 BIN_PARAM_PACKET_TYPE_360_37F = 0x3B;
public const Int32 BIN_PARAM_PACKET_TYPE_380_39F = 0x3C;
public const Int32 BIN_PARAM_PACKET_TYPE_3A0_3BF = 0x3D;
public const Int32 BIN_PARAM_PACKET_TYPE_3C0_3DF = 0x3E;
public const Int32 BIN_PARAM_PACKET_TYPE_3E0_3FF = 0x3F;	// 63
public const Int32 BIN_PARAM_PACKET_TYPE_000_01F_ASC = 0x40;	// 64
public const Int32 BIN_PARAM_PACKET_TYPE_020_03F_ASC = 0x41;
public const Int32 BIN_PARAM_PACKET_TYPE_040_05F_ASC = 0x42;
public const Int32 BIN_PARAM_PACKET_TYPE_060_07F_ASC = 0x43;
public const Int32 BIN_PARAM_PACKET_TYPE_080_09F_ASC = 0x44;
public const Int32 BIN_PARAM_PACKET_TYPE_0A0_0BF_ASC = 0x45;
public const Int32 BIN_PARAM_PACKET_TYPE_0C0_0DF_ASC = 0x46;
public const Int32 BIN_PARAM_PACKET_TYPE_0E0_0FF_ASC = 0x47;
public const Int32 BIN_PARAM_PACKET_TYPE_100_11F_ASC = 0x48;
public const Int32 BIN_PARAM_PACKET_TYPE_120_13F_ASC = 0x49;
public const Int32 BIN_PARAM_PACKET_TYPE_140_15F_ASC = 0x4A;
public const Int32 BIN_PARAM_PACKET_TYPE_160_17F_ASC = 0x4B;
public const Int32 BIN_PARAM_PACKET_TYPE_180_19F_ASC = 0x4C;
public const Int32 BIN_PARAM_PACKET_TYPE_1A0_1BF_ASC = 0x4D;
public const Int32 BIN_PARAM_PACKET_TYPE_1C0_1DF_ASC = 0x4E;
public const Int32 BIN_PARAM_PACKET_TYPE_1E0_1FF_ASC = 0x4F;
public const Int32 BIN_PARAM_PACKET_TYPE_200_21F_ASC = 0x50;	// 80
public const Int32 BIN_PARAM_PACKET_TYPE_220_23F_ASC = 0x51;
public const Int32 BIN_PARAM_PACKET_TYPE_240_25F_ASC = 0x52;
public const Int32 BIN_PARAM_PACKET_TYPE_260_27F_ASC = 0x53;
public const Int32 BIN_PARAM_PACKET_TYPE_280_29F_ASC = 0x54;
public const Int32 BIN_PARAM_PACKET_TYPE_2A0_2BF_ASC = 0x55;
public const Int32 BIN_PARAM_PACKET_TYPE_2C0_2DF_ASC = 0x56;
public const Int32 BIN_PARAM_PACKET_TYPE_2E0_2FF_ASC = 0x57;
public const Int32 BIN_PARAM_PACKET_TYPE_300_31F_ASC = 0x58;
public const Int32 BIN_PARAM_PACKET_TYPE_320_33F_ASC = 0x59;
public const Int32 BIN_PARAM_PACKET_TYPE_340_35F_ASC = 0x5A;
public const Int32 BIN_PARAM_PACKET_TYPE_360_37F_ASC = 0x5B;
public const Int32 BIN_PARAM_PACKET_TYPE_380_39F_ASC = 0x5C;
public const Int32 BIN_PARAM_PACKET_TYPE_3A0_3BF_ASC = 0x5D;
public const Int32 BIN_PARAM_PACKET_TYPE_3C0_3DF_ASC = 0x5E;
public const Int32 BIN_PARAM_PACKET_TYPE_3E0_3FF_ASC = 0x5F;	// 95

/*!
@}
\addtogroup SELECT_PARAMS
\brief Default selection filters
@{
*/
public const Int32 SELECT_OP_ENABLE = 0x0001;
/// <summary>
/// SelectOPs adds the table index to this base. Index 5 gives 0x0105.
/// </summary>
public const Int32 BIN_PARAM_SELECT_PARAM_MIN  = 0x0100;
public const Int32 BIN_PARAM_SELECT_PARAM_MAX  = 0x0120;

/*!
@}
\addtogroup INVENTORY_PARAMS
\brief Default inventory filters
@{
*/
public const Int32 BIN_PARAM_INV_PARAM_MIN = 0x0200;
public const Int32 BIN_PARAM_INV_PARAM_MAX  = 0x0220;

/*!
@}
\addtogroup ACCESS_OPERATION
\brief Tag access operation parameters (Tag Operation Table)
@{
*/
public const Int32 PROT_C1G2 = 0x0001;
public const Int32 PROT_NXP_EAS = 0x0002;
public const Int32  PROT_NXP_PARALLEL_ENCODE = 0x0003;

public const Int32 BIN_PARAM_ACCESS_PARAM_MIN  = 0x0300;
public const Int32 BIN_PARAM_ACCESS_PARAM_MAX  = 0x0340;

//commands
public const Int32 NO_OP             =              0;          // No Operation
public const Int32 READ_OP           =              1;
public const Int32 WRITE_OP          =              2;
public const Int32 KILL_OP           =              3;
public const Int32 LOCK_OP           =              4;
public const Int32 ACCESS_OP         =              5;
public const Int32 BLOCKWRITE_OP     =              6;
public const Int32 BLOCKERASE_OP     =              7;
public const Int32 BLOCKPERMALOCK_OP =              8;
public const Int32 SELECT_OP         =              9;
public const Int32 MULTIWORDWRITE_OP  =             11;
public const Int32 AUTHENTICATE_OP    =             12;
public const Int32 READBUFFER_OP     =              13;
public const Int32 UNTRACEABLE_OP    =              14;
public const Int32 CRYPTO10_OP       =              15;

public const Int32 NXP_CHANGE_CONFIG_OP   = 49;
public const Int32 NXP_READ_PROTECT_OP    = 50;
public const Int32 NXP_RESET_READ_PROTECT_OP = 51;
public const Int32 NXP_CHANGE_EAS_OP     = 52;

public const Int32 IMPINJ_QT_OP = 65;

//Fujitsu custom commands
public const Int32  FUJITSU_CHG_WORD_LOCK_OP = 81;
public const Int32  FUJITSU_CHG_BLOCK_LOCK_OP = 82;
public const Int32  FUJITSU_READ_BLOCK_LOCK_OP =  83;
public const Int32  FUJITSU_CHG_BLOCK_GRP_PWD_OP =      84;
public const Int32  FUJITSU_BURST_WRITE_OP =       85;
public const Int32  FUJITSU_BURST_ERASE_OP =       86;

//BlockWrite, Authenticate, and Block Permalock
public const Int32  MAX_N_WORD16_BLOCKWRITE_DATA = 255;
public const Int32  MAX_N_WORD16_BLOCKPERMALOCK_MASK = 255;
public const Int32  MAX_N_WORD32_AUTHENTICATE = 128;

/*!
@}
\addtogroup ACCESS_CRITERIA
\brief Access criteria indices
@{
*/
public const Int32  BIN_PARAM_ACCESS_CRITERIA_MIN  = 0x0380;
public const Int32  BIN_PARAM_ACCESS_CRITERIA_MAX  = 0x03A0;
public const Int32  MAX_N_WORD16_ACCESS_CRITERIA_MASK = 255;

/*!
@}
\addtogroup REGULATORY CFG_PARAMS
\brief Regulatory parameter indices
@{
*/
public const Int32 BIN_PARAM_OLIO_PARAM_MIN =    0x0400;
public const Int32  BIN_PARAM_OLIO_PARAM_MAX =   0x07FF;

public const Int32 REG_MAX_NUM_CHANNELS = 127;
/// <summary>
/// 127 channels fit exactly: 0x087F - 0x0801 + 1 = 127.
/// </summary>
public const Int32  BIN_PARAM_REG_CHAN_PARAM_MIN =  0x0801;
public const Int32  BIN_PARAM_REG_CHAN_PARAM_MAX =  0x087F;
public const Int32  BIN_PARAM_REG_ONOFF_TIMING =   0x0883;
public const Int32  BIN_PARAM_REG_LBT_CFG =        0x0884;
public const Int32  BIN_PARAM_REG_HOP_LOGIC =    0x0885;
public const Int32  BIN_PARAM_REG_HOP_PER_OLIO =    0x0886;
public const Int32 BIN_PARAM_POE =    0x0887;

/*!
@}
\addtogroup INV_ALG_PARAM
\brief Inventory algorithm common value indices (get/set)
@{
*/
public const Int32 BIN_PARAM_REPORT_ID_FILTER_MIN =  0x1000;  // report filter ID base
public const Int32 BIN_PARAM_REPORT_ID_FILTER_MAX = 0x100A;    // report filter ID ceiling
/// <summary>
/// This shares 0x10F0 with BIN_PARAM_MONO_OR_COM.
/// </summary>
public const Int32 BIN_PARAM_MULTI_ACK_LIMIT = 0x10F0;
public const Int32 BIN_PARAM_POWER_UP_TIME_US = 0x10F4;
public const Int32 BIN_PARAM_REG_TX_DEL_INTERVAL = 0x10F3;
public const Int32 BIN_PARAM_READ_THROTTLE = 0x10F5;
public const Int32 BIN_PARAM_DYNAMIC_PWR_OPT = 0x10F6;
/// <summary>
/// These are values for BIN_PARAM_DYNAMIC_PWR_OPT, not indices.
/// </summary>
public const Int32 DYN_POW_DISABLE = 0;
public const Int32  DYN_POW_ENABLE_FCC = 1;
public const Int32  DYN_POW_ENABLE_ETSI = 2;
public const Int32  DYN_POW_ENABLE_JAPAN = 3;
public const Int32 BIN_PARAM_SLEEP_AFTER_START = 0x10F7;
public const Int32 BIN_PARAM_DYNAMIC_INIT_Q = 0x10F8;
public const Int32 BIN_PARAM_RX_GAIN = 0x10F9;
public const Int32 BIN_PARAM_DETECT_THRESHOLD = 0x10FA;
public const Int32 BIN_PARAM_BLOCK_SIZE = 0x10FB;
public const Int32 BIN_PARAM_CRC_LIMIT = 0x10FC;
public const Int32 BIN_PARAM_REPORT_RSSI_FILTER = 0x10FD;             //Support Till 1.5 Released version
public const Int32 BIN_PARAM_REPORT_LAST_REPORT_FILTER = 0x10FF;      //Support from 1.5 onwards

/*!
@}
\addtogroup ENGINEERING SENSOR DIAGTEST ANTENNA GPIO
\brief Engineering/miscellaneous parameter indices
@{
\addtogroup ENGINEERING
\brief Engineering parameter indices
@{
*/
public const Int32 BIN_PARAM_DUTY_CYCLE = 0x2002;

/*!
@}
\addtogroup SENSOR
\brief Sensor parameter indices
@{
*/
public const Int32 BIN_PARAM_SENSOR_PATEMP = 0x2100;
public const Int32 BIN_PARAM_SENSOR_AMBTEMP = 0x2101;
public const Int32 BIN_PARAM_SENSOR_FWDPWR = 0x2108;
public const Int32 BIN_PARAM_SENSOR_REVPWR = 0x2109;
public const Int32 BIN_PARAM_SENSOR_ACCELEROMETER = 0x2110;

/*!
@}
\addtogroup DIAGTEST
\brief Diagnostic test indices
@{
*/
public const Int32 BIN_PARAM_DIAGTEST_MUXBACK = 0x2201;
public const Int32 BIN_PARAM_DIAGTEST_ECHOCKT = 0x2202;
public const Int32 BIN_PARAM_DIAGTEST_INTERFERER = 0x2203;


/*!
@}
\addtogroup GPIO_PARAMS
\brief GPIO parameter indices
@{
*/
public const Int32 BIN_PARAM_GPIO_DIR = 0xD001;
public const Int32 BIN_PARAM_GPIO_VAL = 0xD002;
public const Int32 BIN_PARAM_GPIO_START = 0xD003;

/*!
@}
\addtogroup ENG_PARAMS
\brief Engineering parameter indices
@{
*/
public const Int32 BIN_PARAM_DB_GET_N_TAGS_DELAY     = 0xE000;

public const Int32 BIN_PARAM_DB_STATS                = 0xE001;
public const Int32 BIN_PARAM_DB_UNIQUE_TAG_COUNT     = 0xE002;
public const Int32 BIN_PARAM_DB_UNIQUE_TAG_COUNT_1ST_OLIO  = 0xE003;
/// <summary>
/// 0xE401 - 0xE003 = 1022, which gives one count per olio up to MAX_OLIOS.
/// </summary>
public const Int32 BIN_PARAM_DB_UNIQUE_TAG_COUNT_LAST_OLIO = 0xE401;

public const Int32 BIN_PARAM_TAGS_READ_SINCE_START   =  0xE500;

public const Int32 BIN_PARAM_ENG_PARAMS_SA = 0xF002;

/*!
@}
\addtogroup SELECT_CUSTOM
\brief Non-bin Select OP. Custom challenges.
@{
*/
 public const Int32 SELECT_CHALLENGE = 0x0002;
public const Int32 SELECT_NXP_BRAND_ID_ENABLE = 0x0003;
	}
}
