using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for inventory end data.
    /// </summary>
    public class INV_END_s
    {
        /// <summary>
        /// Slot and tag counters, each capped at 65535 by UInt16.
        /// </summary>
        public UInt16 EmptySlots;
        public UInt16 TagsReadGoodCRC;
        public UInt16 TagsReadBadCRC;
        public UInt16 CollidedSlots;
        public Byte endCode;
    }

}
