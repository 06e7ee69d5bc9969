/*
 * Data holder for a read: memory bank, starting word pointer and two word counts.
 */
using System;

namespace Zebra.NGE.API
{
	public class Read
    {
        public Byte membank;
        public UInt16 wordPointer;
        public Byte wordCount;
        public Byte wordCountExpected;
	}
}
