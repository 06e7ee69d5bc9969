using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One memory filter of an access criteria entry: WordCount words from WordPointer in Membank,
	/// compared under Mask with BitPattern; Match_NonMatch picks whether a match or a mismatch
	/// passes.
	/// </summary>
	public class CriteriaFilter
    {
        public Byte Membank;
        public UInt16 WordPointer;
        public Byte WordCount;
        public List<UInt16> Mask = new List<UInt16>();
        public List<UInt16> BitPattern = new List<UInt16>();
        public Byte Match_NonMatch;
    }
}
