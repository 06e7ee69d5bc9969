using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// The Gen2 query settings an inventory operation of protocol 1 carries.
	/// </summary>
	public class ConfigurationInfo
    {
        public Byte sel;
        public Byte session;
        public Byte target;
        public Byte initQ;
    }
}
