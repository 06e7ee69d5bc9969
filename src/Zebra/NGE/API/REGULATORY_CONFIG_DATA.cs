using rfid.api;

namespace Zebra.NGE.API
{
    /// <summary>
    /// The radio settings of one regulatory code: domain, channel count and frequencies (kHz),
    /// channel timing, maximum and default RF power, whether the channel set may be chosen, and
    /// the link profiles allowed.
    /// </summary>
    public class REGULATORY_CONFIG_DATA
    {
        public NGE_REGUALTORY_CODE regulatoryCode;
        public string regulatoryName;
        public REG_REGION_DOMAIN regulatoryDomain;
        public int noOfChannels;
        public uint[] channelFreqList;
        public CHANNEL_TIMING regulatoryChannelTiming;
        public ushort maxRFPower;
        public ushort defaultRFPower;
        public bool hop_channel_Configurable;
        public REGULATORY_LINKPROFILE_DATA linkProfileData;

        /// <summary>
        /// An empty configuration, returned when no row matches.
        /// </summary>
        public REGULATORY_CONFIG_DATA()
        {
        }

        public REGULATORY_CONFIG_DATA(NGE_REGUALTORY_CODE regulatoryCode, string regulatoryName, REG_REGION_DOMAIN regulatoryDomain,
            int noOfChannels, uint[] channelFreqList, CHANNEL_TIMING regulatoryChannelTiming, ushort maxRFPower,
            ushort defaultRFPower, bool hop_channel_Configurable, REGULATORY_LINKPROFILE_DATA linkProfileData)
        {
            this.regulatoryCode = regulatoryCode;
            this.regulatoryName = regulatoryName;
            this.regulatoryDomain = regulatoryDomain;
            this.noOfChannels = noOfChannels;
            this.channelFreqList = channelFreqList;
            this.regulatoryChannelTiming = regulatoryChannelTiming;
            this.maxRFPower = maxRFPower;
            this.defaultRFPower = defaultRFPower;
            this.hop_channel_Configurable = hop_channel_Configurable;
            this.linkProfileData = linkProfileData;
        }
    }
}
