/*
 * Serves both as the GPIO value holder and as its accessor. An instance built with a commands
 * object reads or writes whichever GpioReadWrite it is given; its own GpioRdWrt field is not used
 * by either call.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// The GPIO value register, at BIN_PARAM_GPIO_VAL: one bit per pin.
	/// </summary>
	public class GpioReadWrite
    {
        public Byte GpioRdWrt;
        INGEApisCommands m_NGECommands;

        public GpioReadWrite()
        {

        }

        public GpioReadWrite(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(GpioReadWrite gpioReadWrite)
        {
            m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_GPIO_VAL, gpioReadWrite);
        }

        public void Get(GpioReadWrite gpioReadWrite)
        {
            m_NGECommands.NGE_getParam(Parameters.BIN_PARAM_GPIO_VAL, gpioReadWrite);
        }
    }
}
