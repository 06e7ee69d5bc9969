using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Memory bank, word pointer and words of a block write; data holds wordCount words.
	/// </summary>
	public class AccessOpBlockWrite
    {
        public Byte membank;
        public UInt16 wordPointer;
        public Byte wordCount;
        public List<UInt16> data = new List<UInt16>();
    }
}
