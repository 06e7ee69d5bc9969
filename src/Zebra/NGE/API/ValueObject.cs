using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Holder for a parameter read back as a plain 32-bit or 8-bit value.
	/// </summary>
	public class ValueObject
    {
        public UInt32 Uint32Value;
        public Byte ByteValue;
    }
}
