using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Dynamic power setting at BIN_PARAM_DYNAMIC_PWR_OPT.
	/// </summary>
	public class DynamicPwrOPT
    {
        public Byte enable;
        public Byte session;
        public UInt16 txPwr;
    }
}
