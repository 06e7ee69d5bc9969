using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// The GPIO parameter numbers, the same on the plain and the NVM calls.
	/// </summary>
	public static class GPIOParams
    {
        public const UInt16 GPIO_DIR = Parameters.BIN_PARAM_GPIO_DIR;
        public const UInt16 GPIO_READ_WRITE = Parameters.BIN_PARAM_GPIO_VAL;
        public const UInt16 GPIO_START = Parameters.BIN_PARAM_GPIO_START;
    }
}
