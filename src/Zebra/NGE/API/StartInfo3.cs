using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for API3 StartInfo3
    /// </summary>
    public class StartInfo3
    {
        /// <summary>
        /// Summary counters: the total time is in microseconds, judging by the field name.
        /// </summary>
        public UInt64 totalTimeuS;
        public UInt32 totalTags;
        public UInt16 totalRounds;
        public UInt16 doneState;
    }

}
