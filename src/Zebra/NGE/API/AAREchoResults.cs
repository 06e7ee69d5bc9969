using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Echo measurement per port (BIN_PARAM_AAR_ECHO_INFO_MIN and on): one entry per port in each
	/// list, and the frequency measured at.
	/// </summary>
	public class AAREchoResults
    {
        public List<Byte> port = new List<Byte>();
        public List<Int16> Ptx = new List<Int16>();
        public List<Int16> PrxBeforeEcho = new List<Int16>();
        public List<Int16> PrxAfterEcho = new List<Int16>();
        public List<Byte> performanceLevel = new List<Byte>();
        public UInt32 freq;
    }
}
