using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Result of the echo circuit test, BIN_PARAM_DIAGTEST_ECHOCKT; powers in tenths.
	/// </summary>
	public class EchoTestData
    {
        public Char Passfail;
        public Int16 EcholessRevPwrTenths;
        public Int16 MinEchoRevPwrTenths;
        public Int16 MaxEchoRevPwrTenths;
    }
}
