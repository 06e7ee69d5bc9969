using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Holder for a parameter read back as a plain 64-bit, 32-bit or 8-bit value; a 16-bit value
	/// is read into Uint32Value.
	/// </summary>
	public class ValueObject
    {
        public UInt64 Uint64Value;
        public UInt32 Uint32Value;
        public Byte ByteValue;
    }
}
