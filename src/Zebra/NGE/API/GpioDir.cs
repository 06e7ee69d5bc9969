using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// The GPIO direction register, at BIN_PARAM_GPIO_DIR: one bit per pin.
	/// </summary>
	public class GpioDir
    {
        public Byte gpioDir;
    }
}
