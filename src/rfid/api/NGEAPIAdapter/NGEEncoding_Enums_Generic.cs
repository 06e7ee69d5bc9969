/*
 * Internal enums for the NGEAPIAdapter namespace: radio board and hardware identifiers, capability
 * request selectors, connection states, country codes, region indices and Gen2 link parameters.
 * They hold only named integer constants and no behaviour. Several use explicit, non-contiguous
 * values, so the numbers themselves carry meaning and members must not be renumbered or reordered.
 */
namespace rfid.api.NGEAPIAdapter
{
    internal enum RADIO_BOARD_TYPE 
    {
        RADIO_BOARD_TYPE_UNKNOWN = 0,
        RADIO_BOARD_TYPE_PIXIE = 1,
        RADIO_BOARD_TYPE_FX9600_PORT_4 = 2,
        RADIO_BOARD_TYPE_FX9600_PORT_8 = 3,
        /// <summary>
        /// RADIO_BOARD_TYPE_MAX takes the next implicit value, 4, one past the last real board
        /// type, so it can serve as a count or upper bound; a type inserted before it shifts it.
        /// </summary>
        RADIO_BOARD_TYPE_MAX
    } ;

    internal enum ReaderCapabilitiesRequestedData
    {
        ReaderCapabilitiesRequestedData_All = 0,
        ReaderCapabilitiesRequestedData_General_Device_Capabilities = 1,
        ReaderCapabilitiesRequestedData_Regulatory_Capabilities = 2,
        ReaderCapabilitiesRequestedData_Air_Protocol_Capabilities = 3
    };

    internal enum EIdentificationTypeT
    {
        IdType_MAC_Address = 0,
        IdType_EPC = 1
    };

    internal enum EAirProtocols
    {
        AirProtocols_Unspecified = 0,
        AirProtocols_EPCGlobalClass1Gen2 = 1
    };

    /// <summary>
    /// Values are codes 0 to 3, not the factor in each name: C1G2MValue_MV_8 is 3, not 8.
    /// </summary>
    internal enum EC1G2MValue
    {
        C1G2MValue_MV_FM0 = 0,
        C1G2MValue_MV_2 = 1,
        C1G2MValue_MV_4 = 2,
        C1G2MValue_MV_8 = 3
    }

    internal enum EC1G2DRValue
    {
        C1G2DRValue_DRV_8 = 0,
        C1G2DRValue_DRV_64_3 = 1
    };

    internal enum EC1G2ForwardLinkModulation
    {
        C1G2ForwardLinkModulation_PR_ASK = 0,
        C1G2ForwardLinkModulation_SSB_ASK = 1,
        C1G2ForwardLinkModulation_DSB_ASK = 2
    };

    /// <summary>
    /// Only CONNECTION_IDLE is pinned to 0; the rest count up implicitly, CONNECTING 1 through
    /// DEINITIALIZED 8, so inserting a member renumbers every one after it.
    /// </summary>
    internal enum CONNECTION_STATE
    {
        CONNECTION_IDLE = 0,
        CONNECTING,
        CONNECTED, 
        KEEP_ALIVE_TIMEOUT, 
        RECEIVE_ERROR, 
        CONNECTION_CLOSE_NOTIFIED, 
        RECONNECTING, 
        DISCONNECTING_FROM_HOST, 
        DEINITIALIZED,
    };

    /// <summary>
    /// Values are ISO 3166-1 numeric country codes rather than ordinals, which is why the list is
    /// not in numeric order (Sri Lanka 144 and Taiwan 158 follow South Africa 710); an int cast
    /// yields a named member only for these exact codes.
    /// </summary>
    internal enum ECountryCode
    {
        COUNTRY_ARGENTINA = 32,
        COUNTRY_AUSTRALIA = 36,
        COUNTRY_BANGLADESH = 50,
        COUNTRY_BRAZIL = 76,
        COUNTRY_CAMBODIA = 116,
        COUNTRY_CANADA = 124,
        COUNTRY_CHILE = 152,
        COUNTRY_CHINA = 156,
        COUNTRY_COLOMBIA = 170,
        COUNTRY_HONG_KONG = 344,
        COUNTRY_INDIA = 356,
        COUNTRY_INDONESIA = 360,
        COUNTRY_ISRAEL = 376,
        COUNTRY_JAPAN = 392,
        COUNTRY_KOREA_REPUBLIC = 410,
        COUNTRY_LAOS = 418,
        COUNTRY_MALAYSIA = 458,
        COUNTRY_MEXICO = 484,
        COUNTRY_NEW_ZEALAND = 554,
        COUNTRY_PERU = 604,
        COUNTRY_PHILIPPINES = 608,
        COUNTRY_RUSSIA = 643,
        COUNTRY_SAUDI_ARABIA = 682,
        COUNTRY_SINGAPORE = 702,
        COUNTRY_SOUTH_AFRICA = 710,
        COUNTRY_SRI_LANKA = 144,
        COUNTRY_TAIWAN = 158,
        COUNTRY_THAILAND = 764,
        COUNTRY_TURKEY = 792,
        COUNTRY_UNITED_ARAB_EMIRATES = 784,
        COUNTRY_UNITED_KINGDOM = 826,
        COUNTRY_UNITED_STATES = 840,
        COUNTRY_URUGUAY = 858,
        COUNTRY_VENEZUELA = 862,
        COUNTRY_VIETNAM = 704,
    };

    /// <summary>
    /// Values skip 7 through 11, so casting one of those integers gives an unnamed HardwareId for
    /// which Enum.IsDefined returns false.
    /// </summary>
    internal enum HardwareId
    {
        HARDWARE_ID_THREDBO = 0,
        HARDWARE_ID_FX7500 = 1,
        HARDWARE_ID_FX7500_4_PORT = 2,
        HARDWARE_ID_FX7500_2_PORT = 3,
        HARDWARE_ID_SUPERAP_8_PORT = 4,
        HARDWARE_ID_FX9600_8_PORT = 5,
        HARDWARE_ID_FX9600_4_PORT = 6,
        HARDWARE_ID_AAR_1_5 = 12,
        HARDWARE_ID_PIXIE = 13
    };

    internal enum EC1G2SpectralMaskIndicator
    {
        C1G2SpectralMaskIndicator_Unknown = 0,
        C1G2SpectralMaskIndicator_SI = 1,
        C1G2SpectralMaskIndicator_MI = 2,
        C1G2SpectralMaskIndicator_DI = 3
    }

    /// <summary>
    /// The indices are sparse fixed numbers, not positions, so they must be kept exactly as
    /// written.
    /// </summary>
    internal enum RegionIndex
    {
        DOMAIN_ETSI_302_208_STD_INDEX_NEWETSI_GENERIC = 2,
        DOMAIN_FCC_Part_15_STD_INDEX_KOREA_FHSS = 4,
        DOMAIN_ETSI_302_208_STD_INDEX_HONG_KONG_1 = 6,
        DOMAIN_STD_INDEX_Japan_Generic = 12,
        DOMAIN_STD_INDEX_Japan_LBT = 18,
        DOMAIN_STD_INDEX_Israel = 22,
        DOMAIN_STD_INDEX_Vietnam_ETSI = 24,
        DOMAIN_STD_INDEX_India = 25,
        DOMAIN_STD_INDEX_LAOS_ETSI = 28,
        DOMAIN_STD_INDEX_CAMBODIA_ETSI = 31

    };
}
