namespace Zebra.NGE.API
{
    /// <summary>
    /// Channel timing of a regulatory code in milliseconds: maximum on time and minimum off time
    /// per channel, a third value the tables carry (0 for the FCC rows, 2 for ETSI, 50 for Japan)
    /// that nothing reads yet, and the off time used when only one channel is programmed.
    /// </summary>
    public class CHANNEL_TIMING
    {
        public ushort channelOnTime;
        public ushort channelOffTime;
        public ushort timingValue3;
        public ushort noHopchannelOffTime;

        public CHANNEL_TIMING(ushort channelOnTime, ushort channelOffTime, ushort timingValue3, ushort noHopchannelOffTime)
        {
            this.channelOnTime = channelOnTime;
            this.channelOffTime = channelOffTime;
            this.timingValue3 = timingValue3;
            this.noHopchannelOffTime = noHopchannelOffTime;
        }
    }
}
