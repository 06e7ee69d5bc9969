using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Tag database fill state, from BIN_PARAM_DB_STATS and the per-olio counts.
	/// </summary>
	public class DBState
    {
        public UInt32 EntriesUsed;
        public UInt32 EntriesRemaining;
    }
}
