/*
 * Declares battery status codes, where unknown is -1 and the other states run 0 to 2, and
 * communication standards numbered implicitly from UNSPECIFIED = 0 to KOREA_MIC_ARTICLE_5_2 = 9.
 */
namespace rfid.api
{
    public enum BATTERY_STATUS
    {
        BATTERY_CHARGING=0, 
        BATTERY_DISCHARGING=1, 
        BATTERY_LEVEL_CRITICAL=2, 
        BATTERY_STATUS_UNKNOWN=-1
    }

    #region Country_regulatory

    public enum COMMUNICATION_STANDARD
    {
        UNSPECIFIED,
        US_FCC_PART_15,
        ETSI_302_208,
        ETSI_300_220,
        AUSTRALIA_LIPD_1W,
        AUSTRALIA_LIPD_4W,
        JAPAN_ARIB_STD_T89,
        HONGKONG_OFTA_1049,
        TAIWAN_DGT_LP0002,
        KOREA_MIC_ARTICLE_5_2
    }
    #endregion
}
