using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One regulatory channel slot at BIN_PARAM_REG_CHAN_PARAM_MIN + index (index from 0):
	/// enabled flag, frequency in kHz and maximum power.
	/// </summary>
	public class Channel
    {
        public Byte Enable;
        public UInt32 FreqkHz;
        public UInt16 MaxPwrValue;
        INGEApisCommands m_NGECommands;

        public Channel()
        {

        }

        public Channel(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(int index, Channel channel)
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_REG_CHAN_PARAM_MIN + index);

            m_NGECommands.NGE_setParam(idx, channel);
        }

        public void Get(int index, Channel channel)
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_REG_CHAN_PARAM_MIN + index);

            m_NGECommands.NGE_getParam(idx, channel);
        }
    }
}
