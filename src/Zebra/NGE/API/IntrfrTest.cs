using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Result of the interferer test, BIN_PARAM_DIAGTEST_INTERFERER.
	/// </summary>
	public class IntrfrTest
    {
        public Char present;
    }
}
