/*
 * Data holder for a buffer read: a starting word pointer and a bit count.
 */
using System;

namespace Zebra.NGE.API
{
	public class ReadBuffer
    {
        public UInt16 wordPtr;
        public UInt16 bitCount;
	}
}
