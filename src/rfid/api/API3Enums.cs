/*
 * Declares the enumerations that the rfid.api namespace uses for reader settings, regulatory
 * regions, event kinds, tag memory and lock operations, filter matching and result codes. The file
 * holds only enum types, with no methods or shared state, so each value's meaning lies entirely in
 * its number. Several enums come in parallel pairs (EVENT_TYPE and RFID_EVENT_TYPE,
 * FILTER_MATCH_PATTERN and MATCH_PATTERN, REGION_CODE and COMMUNICATION_STANDARDS) whose numbers
 * do not always line up, so converting between them needs a member-by-member check. Members with
 * no explicit value take their number from their position, so inserting a member shifts every
 * member after it.
 */
using System;
using System.Linq;

namespace rfid.api
{
    /// <summary>
    /// Enum for define modes for RFSurvey events
    /// </summary>
    public enum RFSURVEY_EVENT_REPORT_TRIGGER
    {
        /// <summary>
        /// Values come from position: NEVER is 0, IMMEDIATE 1 and MODERATED 2, so an unset field of
        /// this type reads as NEVER.
        /// </summary>
        NEVER,
        IMMEDIATE,
        MODERATED
    }
    /// <summary>
    /// Values are explicit, and REG_REGION_NONE is 0, so it is what default(REG_REGION_DOMAIN)
    /// yields.
    /// </summary>
    public enum REG_REGION_DOMAIN
    {
        REG_REGION_NONE = 0,
        REG_REGION_US_FCC_Part_15_STD = 1,
        REG_REGION_ETSI_302_208_STD = 2,
        REG_REGION_JAPAN = 3,
    }
    /// <summary>
    /// Values are explicit and sparse, and they are not listed in numeric order. A cast from an
    /// arbitrary int can therefore produce a value with no name, which Enum.IsDefined reports as
    /// false. Names are used as they stand and do not match the names in COMMUNICATION_STANDARDS or
    /// REGION_CODE, so mapping between these enums has to go member by member.
    /// </summary>
    public enum COUNTRY_CODE
    {
        COUNTRY_CODE_UNSPECIFIED = 0,
        COUNTRY_UNITED_ARAB_EMIRATES = 784,
        COUNTRY_ALBANIA = 8,
        COUNTRY_AREGNTINA = 32,
        COUNTRY_AUSTRALIA = 36,
        COUNTRY_AUSTRIA = 40,
        COUNTRY_BANGLADESH = 50,
        COUNTRY_BELGIUM = 56,
        COUNTRY_BOLIVIA = 68,
        COUNTRY_BOSNIA = 70,
        COUNTRY_BRAZIL = 76,
        COUNTRY_BULGARIA = 100,
        COUNTRY_CANADA = 124,
        COUNTRY_CHILE = 152,
        COUNTRY_CHINA = 156,
        COUNTRY_COLOMBIA = 170,
        COUNTRY_COSTARICA = 188,
        COUNTRY_CROATIA = 191,
        COUNTRY_CYPRUS = 196,
        COUNTRY_CZECH_REPUBLIC = 203,
        COUNTRY_DENMARK = 208,
        COUNTRY_DOMINICAN_REPUBLIC = 214,
        COUNTRY_ECUADOR = 218,
        COUNTRY_EL_SALVADOR = 222,
        COUNTRY_ESTONIA = 233,
        COUNTRY_FINLAND = 246,
        COUNTRY_FRANCE = 250,
        COUNTRY_GEORGIA = 268,
        COUNTRY_GERMANY = 276,
        COUNTRY_GREECE = 300,
        COUNTRY_GUATEMALA = 320,
        COUNTRY_HONG_KONG = 344,
        /// <summary>
        /// HONDURAS (340) is listed after HONG_KONG (344). Sorting members by value, as
        /// Enum.GetValues does, puts it first, so declaration order here is not numeric order.
        /// </summary>
        COUNTRY_HONDURAS = 340,
        COUNTRY_HUNGARY = 348,
        COUNTRY_ICELAND = 352,
        COUNTRY_INDIA = 356,
        COUNTRY_INDONESIA = 360,
        COUNTRY_IRELAND = 372,
        COUNTRY_ITALY = 380,
        COUNTRY_JAPAN = 392,
        COUNTRY_KOREA = 410,
        COUNTRY_LATVIA = 428,
        COUNTRY_LIECHTENSTEIN = 438,
        COUNTRY_LITHUANIA = 440,
        COUNTRY_LUXEMBOURG = 442,
        COUNTRY_MALTA = 470,
        COUNTRY_MEXICO = 484,
        COUNTRY_MALAYSIA = 458,
        COUNTRY_MOLDOVA = 498,
        COUNTRY_NICARAGUA = 558,
        COUNTRY_NETHERLANDS = 528,
        COUNTRY_NEW_ZEALAND = 554,
        COUNTRY_NORWAY = 578,
        COUNTRY_PERU = 604,
        COUNTRY_PHILIPPINES = 608,
        COUNTRY_POLAND = 616,
        COUNTRY_PORTUGAL = 620,
        COUNTRY_PUERTO_RICO = 630,
        COUNTRY_ROMANIA = 642,
        COUNTRY_RUSSIA = 643,
        COUNTRY_SAUDI_ARABIA = 682,
        COUNTRY_SINGAPORE = 702,
        COUNTRY_SLOVAKIA = 703,
        COUNTRY_SLOVENIA = 705,
        COUNTRY_SPAIN = 724,
        COUNTRY_SWITZERLAND = 756,
        COUNTRY_SWEDEN = 752,
        COUNTRY_TAIWAN = 158,
        COUNTRY_THAILAND = 764,
        COUNTRY_TURKEY = 792,
        COUNTRY_GREAT_BRITAIN = 826,
        COUNTRY_UNITED_STATES = 840,
        COUNTRY_URUGUAY = 858,
        COUNTRY_VENEZUELA = 862,
        COUNTRY_VIETNAM = 704,
        COUNTRY_VIRGIN_ISLANDS = 850,
        COUNTRY_SOUTH_AFRICA = 710,
    }

    /// <summary>
    /// Values run without gaps from 0 to 80. The numbers are positional indices, not the sparse
    /// numbers that COUNTRY_CODE uses, so an int from one enum cannot be cast to the other.
    /// </summary>
    public enum COMMUNICATION_STANDARDS
    {
        CommStandard_Unspecified = 0,
        CommunicationsStandard_UNITED_ARAB_EMIRATES = 1,
        CommunicationsStandard_ALBANIA = 2,
        CommunicationsStandard_ARGENTINA = 3,
        CommunicationsStandard_AUSTRALIA = 4,
        CommunicationsStandard_AUSTRIA = 5,
        CommunicationsStandard_BANGLADESH = 6,
        CommunicationsStandard_BELGIUM = 7,
        CommunicationsStandard_BOLIVIA = 8,
        CommunicationsStandard_BOSNIA = 9,
        CommunicationsStandard_BRAZIL = 10,
        CommunicationsStandard_BULGARIA = 11,
        CommunicationsStandard_CANADA = 12,
        CommunicationsStandard_CHILE = 13,
        CommunicationsStandard_CHINA = 14,
        CommunicationsStandard_COLOMBIA = 15,
        CommunicationsStandard_COSTA_RICA = 16,
        CommunicationsStandard_CROATIA = 17,
        CommunicationsStandard_CYPRUS = 18,
        CommunicationsStandard_CZECH_REPUBLIC = 19,
        CommunicationsStandard_DENMARK = 20,
        CommunicationsStandard_DOMINICAN_REPUBLIC = 21,
        CommunicationsStandard_ECUADOR = 22,
        CommunicationsStandard_EL_SALVADOR = 23,
        CommunicationsStandard_ESTONIA = 24,
        CommunicationsStandard_FINLAND = 25,
        CommunicationsStandard_FRANCE = 26,
        CommunicationsStandard_GEORGIA = 27,
        CommunicationsStandard_GERMANY = 28,
        CommunicationsStandard_GREECE = 29,
        CommunicationsStandard_GUATEMALA = 30,
        /// <summary>
        /// Hong Kong, New Zealand and Vietnam each have two members (A and B). Every member after
        /// HONG_KONG_B therefore sits one or more numbers above its REGION_CODE counterpart. For
        /// example, HONDURAS is 33 here but 32 in REGION_CODE.
        /// </summary>
        CommunicationsStandard_HONG_KONG_A = 31,
        CommunicationsStandard_HONG_KONG_B = 32,
        CommunicationsStandard_HONDURAS = 33,
        CommunicationsStandard_HUNGARY = 34,
        CommunicationsStandard_ICELAND = 35,
        CommunicationsStandard_INDIA = 36,
        CommunicationsStandard_INDONESIA = 37,
        CommunicationsStandard_IRELAND = 38,
        CommunicationsStandard_ITALY = 39,
        CommunicationsStandard_JAPAN = 40,
        CommunicationsStandard_KOREA = 41,
        CommunicationsStandard_LATVIA = 42,
        CommunicationsStandard_LIECHTENSTEIN = 43,
        CommunicationsStandard_LITHUANIA = 44,
        CommunicationsStandard_LUXEMBOURG = 45,
        CommunicationsStandard_MALTA = 46,
        CommunicationsStandard_MEXICO = 47,
        CommunicationsStandard_MALAYSIA = 48,
        CommunicationsStandard_MOLDOVA = 49,
        CommunicationsStandard_NICARAGUA = 50,
        CommunicationsStandard_NETHERLANDS = 51,
        CommunicationsStandard_NEW_ZEALAND_A = 52,
        CommunicationsStandard_NEW_ZEALAND_B = 53,
        CommunicationsStandard_NORWAY = 54,
        CommunicationsStandard_PERU = 55,
        CommunicationsStandard_PHILIPPINES = 56,
        CommunicationsStandard_POLAND = 57,
        CommunicationsStandard_PORTUGAL = 58,
        CommunicationsStandard_PUERTO_RICO = 59,
        CommunicationsStandard_ROMANIA = 60,
        CommunicationsStandard_RUSSIA = 61,
        CommunicationsStandard_SAUDI_ARABIA = 62,
        CommunicationsStandard_SINGAPORE = 63,
        CommunicationsStandard_SLOVAKIA = 64,
        CommunicationsStandard_SLOVENIA = 65,
        CommunicationsStandard_SPAIN = 66,
        CommunicationsStandard_SWITZERLAND = 67,
        CommunicationsStandard_SWEDEN = 68,
        CommunicationsStandard_TAIWAN = 69,
        CommunicationsStandard_THAILAND = 70,
        CommunicationsStandard_TURKEY = 71,
        CommunicationsStandard_UNITED_KINGDOM = 72,
        CommunicationsStandard_UNITED_STATES = 73,
        CommunicationsStandard_URUGUAY = 74,
        CommunicationsStandard_VENEZUELA = 75,
        CommunicationsStandard_VIETNAM_A = 76,
        CommunicationsStandard_VIETNAM_B = 77,
        CommunicationsStandard_VIRGIN_ISLANDS = 78,
        CommunicationsStandard_SOUTH_AFRICA = 79,
        /// <summary>
        /// MAX is one past the last real member (SOUTH_AFRICA = 79). An array of length MAX can be
        /// indexed by every other member, and any value at or above MAX is outside the table.
        /// </summary>
        CommunicationsStandard_MAX = 80,
    }
    /// <summary>
    /// Values run from 0 to 34 without gaps, and 0 is the unspecified default. Names are kept as
    /// they stand, and the numbers follow their own sequence, unrelated to COMMUNICATION_STANDARDS.
    /// </summary>
    public enum CommunicationsStandardCode
    {
        CommunicationsStandard_Unspecified = 0,
        CommunicationsStandard_US_FCC_Part_15 = 1,
        CommunicationsStandard_ETSI_302_208 = 2,
        CommunicationsStandard_ETSI_300_220 = 3,
        CommunicationsStandard_Australia_LIPD_1W = 4,
        CommunicationsStandard_Australia_LIPD_4W = 5,
        CommunicationsStandard_Japan_ARIB_STD_T89 = 6,
        CommunicationsStandard_Hong_Kong_OFTA_1049 = 7,
        CommunicationsStandard_Taiwan_DGT_LP0002 = 8,
        CommunicationsStandard_Korea_MIC_Article_5_2 = 9,
        CommunicationsStandard__902_928_MHz_4W_Freq_Hop = 10,
        CommunicationsStandard_ETSI_302_208_2W_without_LBT = 11,
        CommunicationsStandard_Brazil_902_907DOT5_MHz_4W_Freq_Hop = 12,
        CommunicationsStandard_China_840DOT5_844DOT5_MHz_2W_Freq_Hop = 13,
        CommunicationsStandard_China_920DOT5_924DOT5_MHz_2W_Freq_Hop = 14,
        CommunicationsStandard_Hong_Kong_China_920_925_MHz_4W = 15,
        CommunicationsStandard_Israel_915_917_MHz = 16,
        CommunicationsStandard_Japan_952_954_MHz_4W_LBT = 17,
        CommunicationsStandard_Japan_952_955_MHz_20mW_LBT = 18,
        CommunicationsStandard__865_868_MHz_0DOT5W = 19,
        CommunicationsStandard_Korea_Rep_917_920DOT8_MHz_4W_HFSS_or_LBT = 20,
        CommunicationsStandard_Korea_Rep_917_923DOT5_MHz_200mW_HFSS_or_LBT = 21,
        CommunicationsStandard_Malaysia_866_869_MHz = 22,
        CommunicationsStandard_Malaysia_919_923_MHz_2W = 23,
        CommunicationsStandard_New_Zealand_864_868_MHz_4W = 24,
        CommunicationsStandard_Singapore_866_869_MHz_0DOT5W = 25,
        CommunicationsStandard_Singapore_920_925_MHz_2W = 26,
        CommunicationsStandard_South_Africa_915DOT4_919_MHz_4W_Freq_Hop = 27,
        CommunicationsStandard_South_Africa_919DOT2_921_MHz_4W_nonmodulated = 28,
        CommunicationsStandard_Taiwan_922_928_MHz_1W_Freq_Hop = 29,
        CommunicationsStandard_Taiwan_922_928_MHz_0DOT5W_Freq_Hop = 30,
        CommunicationsStandard_Thailand_920_925_MHz_4W_Freq_Hop = 31,
        CommunicationsStandard_Venezula_922_928_MHz = 32,
        CommunicationsStandard_Vietnam_866_869_MHz_0DOT5W = 33,
        CommunicationsStandard_Vietnam_920_925_MHz_2W = 34,
    }

    /// <summary>
    /// This internal numbering differs from the public RFID_EVENT_TYPE for most members. For
    /// example, 3 here is BUFFER_FULL_EVENT, but 3 in RFID_EVENT_TYPE is ANTENNA_EVENT. Converting
    /// between the two must go by name, not by casting the int. STATUS_EVENT exists only here.
    /// </summary>
    internal enum EVENT_TYPE
    {
        GPI_EVENT = 0,
        TAG_READ_EVENT = 1,
        BUFFER_FULL_WARNING_EVENT = 2,
        BUFFER_FULL_EVENT = 3,
        ANTENNA_EVENT = 4,
        INVENTORY_START_EVENT = 5,
        INVENTORY_STOP_EVENT = 6,
        ACCESS_START_EVENT = 7,
        ACCESS_STOP_EVENT = 8,
        DISCONNECTION_EVENT = 9,
        NXP_EAS_ALARM_EVENT = 10,
        DEBUG_INFO_EVENT = 11,
        READER_EXCEPTION_EVENT = 12,
        HANDHELD_TRIGGER_EVENT = 13,
        TEMPERATURE_ALARM_EVENT = 14,
        STATUS_EVENT = 15,
        RF_SURVEY_START_EVENT = 16,
        RF_SURVEY_STOP_EVENT = 17,
        RF_SURVEY_DATA_READ_EVENT = 18,
    }

    /// <summary>
    /// Values start at 1, so default(EventAction), which is 0, is not a named member.
    /// </summary>
    internal enum EventAction
    {
        EVENT_PULSE = 1,
        EVENT_RESET = 2,
        EVENT_SET = 3
    }

    /// <summary>
    /// Public numbering for event kinds, different from the internal EVENT_TYPE. Only GPI_EVENT,
    /// TAG_READ_EVENT, BUFFER_FULL_WARNING_EVENT, NXP_EAS_ALARM_EVENT, TEMPERATURE_ALARM_EVENT and
    /// the RF survey start and stop members keep the same number in both.
    /// </summary>
    public enum RFID_EVENT_TYPE
    {
        GPI_EVENT = 0,
        TAG_READ_EVENT = 1,
        BUFFER_FULL_WARNING_EVENT = 2,
        ANTENNA_EVENT = 3,
        INVENTORY_START_EVENT = 4,
        INVENTORY_STOP_EVENT = 5,
        ACCESS_START_EVENT = 6,
        ACCESS_STOP_EVENT = 7,
        DISCONNECTION_EVENT = 8,
        BUFFER_FULL_EVENT = 9,
        NXP_EAS_ALARM_EVENT = 10,
        READER_EXCEPTION_EVENT = 11,
        HANDHELD_TRIGGER_EVENT = 12,
        DEBUG_INFO_EVENT = 13,
        TEMPERATURE_ALARM_EVENT = 14,
        RF_SURVEY_DATA_READ_EVENT = 15,
        RF_SURVEY_START_EVENT = 16,
        RF_SURVEY_STOP_EVENT = 17,
        /// <summary>
        /// AUTONOMOUS_EVENT has no member in EVENT_TYPE. Enum.Parse of this name into EVENT_TYPE
        /// throws ArgumentException.
        /// </summary>
        AUTONOMOUS_EVENT = 18
    }
    /// <summary>
    /// READER_INITIATED_DISCONNECTION is 0, so it is the value an unset field of this type holds.
    /// </summary>
    public enum DISCONNECTION_EVENT_TYPE
    {
        READER_INITIATED_DISCONNECTION = 0,
        READER_EXCEPTION = 1,
        CONNECTION_LOST = 2
    }
    /// <summary>
    /// MV_FM0 is 0 and is the default. The others follow as 1, 2 and 3.
    /// </summary>
    public enum MODULATION
    {
        MV_FM0 = 0,
        MV_2 = 1,
        MV_4 = 2,
        MV_8 = 3
    }
    /// <summary>
    /// INVENTORY_STATE_AB_FLIP (2) is a third choice alongside the two single states; it is not a
    /// bitwise combination of A (0) and B (1).
    /// </summary>
    public enum INVENTORY_STATE
    {
        INVENTORY_STATE_A = 0,
        INVENTORY_STATE_B = 1,
        INVENTORY_STATE_AB_FLIP = 2
    }
    public enum RADIO_POWER_STATE
    {
        OFF = 0,
        ON = 1
    }
    /// <summary>
    /// Values 0 to 3 are explicit, so the reserved bank is what an unset MEMORY_BANK field holds.
    /// </summary>
    public enum MEMORY_BANK
    {
        MEMORY_BANK_RESERVED = 0,
        MEMORY_BANK_EPC = 1,
        MEMORY_BANK_TID = 2,
        MEMORY_BANK_USER = 3
    }
    /// <summary>
    /// Values come from position, 0 to 2, with FILTER_ACTION_DEFAULT as 0 and so as the default.
    /// </summary>
    public enum FILTER_ACTION
    {
        FILTER_ACTION_DEFAULT,
        FILTER_ACTION_STATE_AWARE,
        FILTER_ACTION_STATE_UNAWARE,
    }
    /// <summary>
    /// Internal counterpart of MATCH_PATTERN. The four shared members have the same numbers (0 to
    /// 3), so a cast keeps their meaning. MATCH_PATTERN.A (4) has no member here, and casting it
    /// gives an unnamed value.
    /// </summary>
    internal enum FILTER_MATCH_PATTERN
    {
        A_AND_B = 0,
        NOTA_AND_B = 1,
        NOTA_AND_NOTB = 2,
        A_AND_NOTB = 3
    }
    /// <summary>
    /// Public pattern set: the four two-filter combinations plus A, which has no counterpart in
    /// FILTER_MATCH_PATTERN.
    /// </summary>
    public enum MATCH_PATTERN
    {
        A_AND_B = 0,
        NOTA_AND_B = 1,
        NOTA_AND_NOTB = 2,
        A_AND_NOTB = 3,
        A = 4,
        /// <summary>
        /// NONE and A_AND_B share the value 0. They compare equal, a switch cannot have case labels
        /// for both, and ToString of either may print either name. Enum.GetNames still lists both.
        /// </summary>
        NONE = A_AND_B // the serial reader code tests A_AND_B under this name
    }
    /// <summary>
    /// Values 0 to 3 are explicit. WITHIN_RANGE is 0 and so is the default.
    /// </summary>
    public enum MATCH_RANGE
    {
        WITHIN_RANGE = 0,
        OUTSIDE_RANGE = 1,
        GREATER_THAN_LOWER_LIMIT = 2,
        LOWER_THAN_UPPER_LIMIT = 3,
        /// <summary>
        /// As with MATCH_PATTERN.NONE, this alias compares equal to WITHIN_RANGE and cannot appear
        /// as a separate switch case.
        /// </summary>
        NONE = WITHIN_RANGE // the serial reader code tests WITHIN_RANGE under this name
    }
    /// <summary>
    /// Values come from position, starting with NO_REGION_SET at 0. The numbers match
    /// COMMUNICATION_STANDARDS only up to HONG_KONG (31). From HONDURAS (32) on they fall behind,
    /// because this enum has one member each for Hong Kong, New Zealand and Vietnam. For example,
    /// UNITED_STATES is 71 here but 73 there.
    /// </summary>
    public enum REGION_CODE
    {
        NO_REGION_SET,
        UNITED_ARAB_EMIRATES ,
        ALBANIA ,
        ARGENTINA ,
        AUSTRALIA ,
        AUSTRIA ,
        BANGLADESH ,
        BELGIUM ,
        BOLIVIA ,
        BOSNIA_HERZENGOVINA ,
        BRAZIL ,
        BULGARIA ,
        CANADA ,
        CHILE ,
        CHINA ,
        COLOMBIA ,
        COSTA_RICA ,
        CROATIA ,
        CYPRUS ,
        CZECH_REPUBLIC ,
        DENMARK ,
        DOMINICAN_REPUBLIC ,
        ECUADOR ,
        EL_SALVADOR ,
        ESTONIA ,
        FINLAND ,
        FRANCE ,
        GEORGIA ,
        GERMANY ,
        GREECE ,
        GUATEMALA ,
        HONG_KONG ,
        HONDURAS ,
        HUNGARY ,
        ICELAND ,
        INDIA ,
        INDONESIA ,
        IRELAND ,
        ITALY ,
        JAPAN ,
        KOREA ,
        LATVIA ,
        LIECHTENSTEIN ,
        LITHUANIA ,
        LUXEMBOURG ,
        MALTA ,
        MEXICO ,
        MALAYSIA ,
        MOLDOVA ,
        NICARAGUA ,
        NETHERLANDS ,
        NEW_ZEALAND ,
        NORWAY ,
        PERU ,
        PHILIPPINES ,
        POLAND ,
        PORTUGAL ,
        PUERTO_RICO ,
        ROMANIA ,
        RUSSIA ,
        SAUDI_ARABIA ,
        SINGAPORE ,
        SLOVAKIA ,
        SLOVENIA ,
        SPAIN ,
        SWITZERLAND ,
        SWEDEN ,
        /// <summary>
        /// THAILAND, TURKEY and TAIWAN are in a different order from COMMUNICATION_STANDARDS.
        /// TAIWAN is 69 in both only because of the offsets above it; THAILAND is 67 here but 70
        /// there.
        /// </summary>
        THAILAND ,
        TURKEY ,
        TAIWAN ,
        UNITED_KINGDOM ,
        UNITED_STATES ,
        URUGUAY ,
        VENEZUELA ,
        VIETNAM ,
        VIRGIN_ISLANDS ,
        SOUTH_AFRICA,
        /// <summary>
        /// MAX_REGION comes out as 77, one past SOUTH_AFRICA (76), so it marks the end of the range
        /// and is not a region. Inserting a member before it raises its value.
        /// </summary>
        MAX_REGION,

    }
    /// <summary>
    /// Values are explicit and run from 0 to 45 without gaps, so an int below
    /// MAX_NGE_REGUALTORY_CODE always names a member. Names are kept as they stand.
    /// </summary>
    public enum NGE_REGUALTORY_CODE
    {
        NO_REGULATORY_SET = 0,
        FCC_USA = 1,
        ETSI_EU = 2,
        AUSTRALIA_FCC = 3,
        BANGLADESH_FCC = 4,
        BRAZIL_FCC = 5,
        CHINA_FCC = 6,
        HONGKONG_FCC = 7,
        HONGKONG_ETSI = 8,
        INDIA_ETSI = 9,
        INDONESIA_FCC = 10,
        JAPAN_FCC_LBT = 11,
        JAPAN_FCC_250MW = 12,
        MALAYSIA_FCC = 13,
        NEWZEALAND_FCC = 14,
        NEWZEALAND_ETSI = 15,
        PERU_FCC = 16,
        PHILIPPINES_FCC = 17,
        RUSSIA_ETSI = 18,
        SINGAPORE_FCC = 19,
        SOUTHKOREA_FCC = 20,
        SRILANKA_FCC = 21,
        TAIWAN_FCC = 22,
        URUGUAY_FCC = 23,
        VIETNAM_FCC = 24,
        VIETNAM_ETSI = 25,
        CHILE_FCC = 26,
        VENEZUELA_FCC = 27,
        ISRAEL_FCC = 28,
        ALGERIA_FCC = 29,
        COLOMBIA_FCC = 30,
        COSTARICA_FCC = 31,
        EGYPT_ETSI = 32,
        KAZAKHSTAN_ETSI = 33,
        KUWAIT_ETSI = 34,
        UKRAINE_ETSI = 35,
        PAKISTAN_ETSI = 36,
        LAOS_ETSI = 37,
        LAOS_FCC = 38,
        CAMBODIA_ETSI = 39,
        MACAO_FCC = 40,
        HONDURAS_FCC = 41,
        ETSI_EU_800M_900M_2_CHANNEL = 42,
        ETSI_EU_800M_900M_3_CHANNEL = 43,
        RUSSIA_ETSI_800M_900M_3_CHANNEL = 44,
        /// <summary>
        /// This value is one past the last code (44), so it serves as a bound or count, not as a
        /// selectable code.
        /// </summary>
        MAX_NGE_REGUALTORY_CODE = 45
    }
    public enum READPOINT_STATUS
    {
        DISABLE = 0,
        ENABLE = 1
    }

    /// <summary>
    /// Values 0 to 3 are explicit, and XR is 0 and so the default.
    /// </summary>
    public enum READER_TYPE
    {
        XR = 0,
        FX = 1,
        MC = 2,
        RE = 3
    }
    /// <summary>
    /// Only INVALID_SKU has an explicit value. The rest count up by position, so FCC_SKU is 1 and
    /// MAX_SKU_CODE ends up at 17. Inserting a member anywhere shifts every later value, including
    /// the MAX bound.
    /// </summary>
    public enum RFID_SKU
    {
        INVALID_SKU = 0,
        FCC_SKU,
        ETSI_SKU,
        JAPAN_250MW_SKU,
        JAPAN_1W_SKU,
        INDIA_SKU,
        ISRAEL_SKU,
        KOREA_SKU,
        FCC_BRAROVO_SKU,
        ETSI_BRAROVO_SKU,
        JAPAN_BRAROVO_1W_SKU,
        INDIA_BRAROVO_SKU,
        KOREA_BRAROVO_SKU,
        WORLD_SKU,
        CHINA_SKU,
        ISRAEL_BRAROVO_SKU,
        ETSI_800MHZ_900MHZ_SKU,
        MAX_SKU_CODE
    }

    /// <summary>
    /// No member is 0, so default(RECOMMISSION_OPERATION_CODE) is unnamed. Values 1, 2 and 4 fall
    /// on single bits, and PERMALOCK_PASSWORD (5) and USER_MEMORY_PASSWORD (6) equal the sums of
    /// the members their names join (1 + 4 and 2 + 4). Every value from 1 to 7 has a name, but the
    /// type carries no Flags attribute.
    /// </summary>
    public enum RECOMMISSION_OPERATION_CODE
    {
        // We are providing all combination of recommission. however, please note that the
        // recommission operation will work only for Monza 4, Monza 5, or Monza X-8K.
        RECOMMISSION_DISABLE_PERMALOCK = 1,
        RECOMMISSION_DISABLE_USER_MEMORY = 2,
        RECOMMISSION_DISABLE_USER_MEMORY_2ND_OPTION = 3,
        RECOMMISSION_DISABLE_PASSWORD = 4,
        RECOMMISSION_DISABLE_PERMALOCK_PASSWORD = 5,
        RECOMMISSION_DISABLE_USER_MEMORY_PASSWORD = 6,
        RECOMMISSION_DISABLE_USER_MEMORY_PASSWORD_2ND_OPTION = 7,
    }

    /// <summary>
    /// Values 0 to 4 are explicit, with LOCK_KILL_PASSWORD as 0 and so as the default.
    /// </summary>
    public enum LOCK_DATA_FIELD
    {
        LOCK_KILL_PASSWORD = 0,
        LOCK_ACCESS_PASSWORD = 1,
        LOCK_EPC_MEMORY = 2,
        LOCK_TID_MEMORY = 3,
        LOCK_USER_MEMORY =4
    }

    /// <summary>
    /// LOCK_PRIVILEGE_NONE is 0, so an unset privilege means no change. The lock, perma-lock,
    /// perma-unlock and unlock choices are separate values, not combinable bits.
    /// </summary>
    public enum LOCK_PRIVILEGE
    {
        LOCK_PRIVILEGE_NONE = 0,
        LOCK_PRIVILEGE_READ_WRITE = 1,
        LOCK_PRIVILEGE_PERMA_LOCK = 2,
        LOCK_PRIVILEGE_PERMA_UNLOCK = 3,
        LOCK_PRIVILEGE_UNLOCK = 4
    }

    /// <summary>
    /// LED_OFF is 0, so an unset colour turns the LED off.
    /// </summary>
    public enum LED_COLOR
    {
        LED_OFF = 0,
        LED_RED = 1,
        LED_GREEN = 2,
        LED_YELLOW = 3
    }

    /// <summary>
    /// GPI_PORT_STATE_UNKNOWN (2) is a third state besides the two logic levels, so code that tests
    /// only for HIGH treats an unknown port as not high.
    /// </summary>
    public enum GPI_PORT_STATE
    {
        GPI_PORT_STATE_LOW = 0,
        GPI_PORT_STATE_HIGH = 1,
        GPI_PORT_STATE_UNKNOWN = 2
    }
    public enum HANDHELD_TRIGGER_EVENT_TYPE
    {
        HANDHELD_TRIGGER_RELEASED = 0,
        HANDHELD_TRIGGER_PRESSED = 1
    }
    /// <summary>
    /// UNKNOWN_EXCEPTION is the only member, so every reader exception event carries this type.
    /// </summary>
    public enum READER_EXCEPTION_EVENT_TYPE
    {
        UNKNOWN_EXCEPTION = 0
    }

    /// <summary>
    /// Success is 0, so default(RFIDResults) reads as RFID_API_SUCCESS, and a result field never
    /// assigned looks like success. Errors are grouped by hundreds: general API errors from 1,
    /// communication from 100, configuration 200, capabilities 300, filters and inventory 400, tag
    /// access 500, remote management 600 and miscellaneous from 700. Gaps such as 14 to 99 have no
    /// name, and casting such a number gives a value whose ToString is just the number.
    /// </summary>
    public enum RFIDResults
    {
        // RFID Success 
        RFID_API_SUCCESS = 0,

        // RFID Errors
        RFID_API_COMMAND_TIMEOUT = 1,
        RFID_API_PARAM_ERROR = 2,
        RFID_API_PARAM_OUT_OF_RANGE = 3,
        RFID_API_CANNOT_ALLOC_MEM = 4,
        RFID_API_UNKNOWN_ERROR = 5,
        RFID_API_INVALID_HANDLE = 6,
        RFID_API_BUFFER_TOO_SMALL = 7,
        RFID_READER_FUNCTION_UNSUPPORTED = 8,
        RFID_RECONNECT_FAILED = 9,
        RFID_API_DATA_NOT_INITIALISED = 10,
        RFID_API_ZONE_ID_ALREADY_EXITS = 11,
        RFID_API_ZONE_ID_NOT_FOUND = 12,
        RFID_API_PARAM_START_TRIGGER = 13, // start/report trigger the reader type cannot take
        // RFID communication errors 
        RFID_COMM_OPEN_ERROR = 100,
        RFID_COMM_CONNECTION_ALREADY_EXISTS = 101,
        RFID_COMM_RESOLVE_ERROR = 102,
        RFID_COMM_SEND_ERROR = 103,
        RFID_COMM_RECV_ERROR = 104,
        RFID_COMM_NO_CONNECTION = 105,
        RFID_INVALID_SOCKET = 106,


        // RFID Reader Setting related Errors
        RFID_READER_REGION_NOT_CONFIGURED = 107,

        // RFID Reader Error : reader initializing
        RFID_READER_REINITIALIZING = 108,

        // RFID Reader Transport Layer Security certificate exchange failed
        RFID_SECURE_CONNECTION_ERROR = 109,

        // RFID Reader Transport Layer Security unable to create root certificate
        RFID_ROOT_SECURITY_CERTIFICATE_ERROR = 110,

        // RFID Reader Transport Layer Security unable to create host certificate
        RFID_HOST_SECURITY_CERTIFICATE_ERROR = 111,

         // RFID Reader Transport Layer Security unable to create host certificate from given key
        RFID_HOST_SECURITY_KEY_ERROR = 112,

        // RFID Config related errors
        RFID_CONFIG_GET_FAILED = 200,
        RFID_CONFIG_SET_FAILED = 201,

        // RFID Capabilities related errors
        RFID_CAP_NOT_SUPPORTED = 300,
        RFID_CAP_GET_FAILED = 301,

        // RFID Filter Errors
        RFID_FILTER_NO_FILTER = 400,
        /// <summary>
        /// Inventory (403 to 407), tag locating (420, 421) and EAS scan (422, 423) codes share this
        /// 400 band with the filter errors, so a range test on the hundreds digit does not isolate
        /// filter errors.
        /// </summary>
        RFID_FILTER_INVALID_INDEX = 401,
        RFID_FILTER_MAX_FILTERS_EXCEEDED = 402,

        // RFID Inventory Errors
        RFID_NO_READ_TAGS = 403,
        RFID_NO_REPORTED_EVENTS = 404,
        RFID_INVENTORY_MAX_TAGS_EXCEEDED = 405,
        RFID_INVENTORY_IN_PROGRESS = 406,
        RFID_NO_INVENTORY_IN_PROGRESS = 407,

        // RFID Tag Locating Errors
        RFID_TAG_LOCATING_IN_PROGRESS = 420,
        RFID_NO_TAG_LOCATING_IN_PROGRESS = 421,

        // RFID NXPA EAS Errors
        RFID_NXP_EAS_SCAN_IN_PROGRESS = 422,
        RFID_NO_NXP_EAS_SCAN_IN_PROGRESS = 423,

        // RFID Access Errors
        RFID_ACCESS_IN_PROGRESS = 500,
        RFID_NO_ACCESS_IN_PROGRESS = 501,
        RFID_ACCESS_TAG_READ_FAILED = 502,
        RFID_ACCESS_TAG_WRITE_FAILED = 503,
        RFID_ACCESS_TAG_LOCK_FAILED = 504,
        RFID_ACCESS_TAG_KILL_FAILED = 505,
        RFID_ACCESS_TAG_BLOCK_ERASE_FAILED = 506,
        RFID_ACCESS_TAG_BLOCK_WRITE_FAILED = 507,
        RFID_ACCESS_TAG_NOT_FOUND = 508,

        // RFID Errors related to Access Sequence
        RFID_ACCESS_SEQUENCE_NOT_INITIALIZED = 510,
        RFID_ACCESS_SEQUENCE_EMPTY = 511,
        RFID_ACCESS_SEQUENCE_IN_USE = 512,
        RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED = 513,
        RFID_ACCESS_TAG_RECOMMISSION_FAILED = 514,
        RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED = 515,

        // RFID NXP Tag Access Errors
        RFID_ACCESS_NXP_TAG_SET_EAS_FAILED = 516,
        RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED = 517,

        // RFID Fujitsu Tag Access
        RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED = 518,
        RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED = 519,
        RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED = 520,
        RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED = 521,
        RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED = 522,
        RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED = 523,
        RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED = 524,
        RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED = 525,
        RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED = 526,

        // RFID NXP Tag Access Errors
        RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED = 527,

        // RFID Impinj Tag Access Errors
        RFID_ACCESS_IMPINJ_QT_READ_FAILED = 528,
        RFID_ACCESS_IMPINJ_QT_WRITE_FAILED = 529,
        // RFID Remote Management Errors
        RFID_RM_INVALID_USERNAME_PASSWORD = 601,
        RFID_RM_NO_UPDATION_IN_PROGRESS = 602,
        RFID_RM_UPDATION_IN_PROGRESS = 603,
        RFID_RM_COMMAND_FAILED = 604,

        // RFID Errors
        RFID_INVALID_ERROR_CODE = 700,
        /// <summary>
        /// The in-progress and not-in-progress pairs here mirror those for inventory, locating and
        /// access: one value reports starting while busy, the other reports stopping while idle.
        /// </summary>
        RFID_RFSURVEY_IN_PROGRESS = 701,
        RFID_NO_RFSURVEY_IN_PROGRESS = 702,
        RFID_NO_COM_PORT_AVAILABLE = 703,

        RFID_GPIO_PORT_DISABLED = 704,
        RFID_FIRMWARE_UPDATE_ERROR = 705,
        RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR = 706,
        RFID_ACCESS_TAG_NON_SPECIFIC_ERROR = 707,
        RFID_ACCESS_READER_NON_SPECIFIC_ERROR = 708,
        RFID_ACCESS_NO_RESPONSE_FROM_TAG = 709,
        RFID_ACCESS_INSUFFIFICENT_POWER = 710,

        /// <summary>
        /// This member and the one above have different names and different values (710, 711), so a
        /// check for insufficient power has to test both.
        /// </summary>
        RFID_ACCESS_INSUFFICIENT_POWER = 711,
        RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR = 712,
        RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR = 713,
        RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR = 714,
        RFID_ACCESS_TAG_PASSWORD_ERROR = 715,

        // Autonomous mode error
        RFID_TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR = 716,
        /// <summary>
        /// RFID_INVALID_BAUDRATE (717) is the highest value, but it is not a MAX bound; new codes
        /// can be added above it.
        /// </summary>
        RFID_INVALID_BAUDRATE = 717

    }
    /// <summary>
    /// ETH is 1, and BT and WIFI follow as 2 and 3, so 0, the default of an unset field, is not a
    /// named interface.
    /// </summary>
    public enum NETWORK_INTERFACE
    {
        ETH = 1, BT, WIFI
    }
    public enum RFIDTransportType
    {
        /// <summary>
        /// TCP is 0 and so is the transport an unset field reports.
        /// </summary>
        TCP = 0,
        SERIAL = 1
    }
    /// <summary>
    /// MAC_ADDRESS is 0 and EPC_ID is 1. These differ from the numbers in READER_ID_LENGTH, so a
    /// cast between the two enums does not map the paired members.
    /// </summary>
    public enum READER_ID_TYPE
    {
        MAC_ADDRESS, EPC_ID
    }
    /// <summary>
    /// Values are the hexadecimal numbers 8 and 12, paired by name with READER_ID_TYPE.
    /// </summary>
    internal enum READER_ID_LENGTH
    {
        MAC_LENGTH = 0x0008,
        EPC_LENGTH = 0x000C
    }

    /// <summary>
    /// DR_8 is 0 and so the default, and DR_64_3 is 1.
    /// </summary>
    public enum DIVIDE_RATIO
    {
        DR_8,
        DR_64_3
    }
    /// <summary>
    /// Values come from position, 0 to 2, with the PR_ASK member as the default.
    /// </summary>
    public enum FORWARD_LINK_MODULATION
    {
        FORWARD_LINK_MODULATION_PR_ASK,
        FORWARD_LINK_MODULATION_SSB_ASK,
        FORWARD_LINK_MODULATION_DSB_ASK,
    }

    /// <summary>
    /// Values rise in declaration order from 0, so relational comparisons between members follow
    /// that order. Inserting a member in the middle renumbers the later ones.
    /// </summary>
    internal enum RFID_VERSION
    {
        RFID_API3_5_0 =0,
        RFID_API3_5_1,
        RFID_API3_5_5
    }   
    /// <summary>
    /// C1G2_OPERATION is 0 and so the default qualifier.
    /// </summary>
    public enum OPERATION_QUALIFER
    {
        C1G2_OPERATION = 0,
        NXP_EAS_SCAN = 1,
        LOCATE_TAG = 2
    }

    /// <summary>
    /// DOWN is 0, so an unset health field reports DOWN.
    /// </summary>
    public enum HEALTH_STATUS
    {
        DOWN = 0,
        UP = 1
    }
    /// <summary>
    /// Values come from position, 0 to 6, and NO_OP is 0 and so the default state.
    /// </summary>
    public enum ReaderMinorState
    {
	NO_OP,
	PURE_INVENTORY,
	INVENTORY_THROUGH_READ_ACCESS,
	SINGLE_TAG_ACCESS,
	MULTIPLE_TAG_ACCESS,
	ACCESS_SEQUENCE,
	PORTAL_INVENTORY
    }
    /// <summary>
    /// Values come from position: FULL is 0, POE 1 and POE_PLUS 2.
    /// </summary>
    public enum  POWER_SOURCE_TYPE
    {
        FULL, POE,POE_PLUS
    }
    /// <summary>
    /// Values 0 to 4 are explicit. DISABLED_STATE is 0 and so the default, and NOT_APPLICABLE (4)
    /// is separate from FAILURE (3).
    /// </summary>
    public enum POWER_NEGOTIATION_STATUS
    {
        DISABLED_STATE = 0,
        ONGOING = 1,
        SUCCEEDED = 2,
        FAILURE = 3,
        NOT_APPLICABLE = 4
    }
}
