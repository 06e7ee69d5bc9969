using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// GPI start trigger, at BIN_PARAM_GPIO_START: the pin mask and a hold time for each of the two
	/// inputs.
	/// </summary>
	public class GPIOStart
    {
        public Byte GpioBitMask;
        public UInt16 Gpio1HoldTime;
        public UInt16 Gpio2HoldTime;
        INGEApisCommands m_NGECommands;

        public GPIOStart()
        {

        }

        public GPIOStart(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public GPIOStart(Byte GpioBitMask, UInt16 Gpio1HoldTime, UInt16 Gpio2HoldTime)
        {
            this.GpioBitMask = GpioBitMask;
            this.Gpio1HoldTime = Gpio1HoldTime;
            this.Gpio2HoldTime = Gpio2HoldTime;
        }

        public void Set(GPIOStart gpioStart)
        {
            m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_GPIO_START, gpioStart);
        }

        public void Set(Byte GpioBitMask, UInt16 Gpio1HoldTime, UInt16 Gpio2HoldTime)
        {
            Set(new GPIOStart(GpioBitMask, Gpio1HoldTime, Gpio2HoldTime));
        }
    }
}
