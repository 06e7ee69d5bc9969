/*
 * Describes a filter on tag reports. PostFilter holds two tag patterns, A and B, a MATCH_PATTERN
 * choice and a flag that turns RSSI range filtering on. Each TagPatternBase names a memory bank, a
 * bit offset, a pattern and a mask, with their bit counts kept apart from the arrays. Every
 * property simply stores or returns its backing field. No property checks ranges or checks that
 * the fields agree with one another.
 */
namespace Zebra.NGE.API
{
    public class PostFilter
    {
        public TagPatternBase TagPatternA;
        public TagPatternBase TagPatternB;
        private MATCH_PATTERN matchPattern;
        private bool useRSSIRangeFilter;

        /// <summary>
        /// Both patterns are created here, so callers can fill TagPatternA and TagPatternB directly
        /// without a null check. A new filter matches on pattern A with RSSI filtering off.
        /// </summary>
        public PostFilter()
        {
            TagPatternA = new TagPatternBase();
            TagPatternB = new TagPatternBase();
            matchPattern = MATCH_PATTERN.A;
            useRSSIRangeFilter = false;

        }

        public MATCH_PATTERN MatchPattern
        {
            get
            {
                return this.matchPattern;
            }
            set
            {
                this.matchPattern = value;
            }
        }

        /// <summary>
        /// This class stores only the on/off flag; it holds no RSSI thresholds.
        /// </summary>
        public bool UseRSSIRangeFilter
        {
            get
            {
                return this.useRSSIRangeFilter;
            }
            set
            {
                this.useRSSIRangeFilter = value;
            }
        }
    }

    /// <summary>
    /// One pattern to compare, starting BitOffset bits into MemoryBank. The bit counts are stored
    /// separately from the arrays, so a caller keeps them consistent. For example, a 12-bit pattern
    /// needs TagPatternBitCount 12 and a TagPattern of at least 2 bytes.
    /// </summary>
    public class TagPatternBase
    {
        private MEMORY_BANK memoryBank;
        private byte[] tagPattern;
        private uint tagPatternBitCount;
        private byte[] tagMask;
        private uint tagMaskBitCount;
        private uint bitOffset;

        /// <summary>
        /// A fresh pattern has null TagPattern and TagMask arrays, so code reading them must handle
        /// null until a caller sets them.
        /// </summary>
        public TagPatternBase()
        {
            memoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            tagPattern = null;
            tagPatternBitCount = 0;
            bitOffset = 0;
            tagMaskBitCount = 0;
            tagMask = null;
        }

        public MEMORY_BANK MemoryBank
        {
            get
            {
                return this.memoryBank;
            }
            set
            {
                this.memoryBank = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's array reference rather than a copy, so later edits to that
        /// array show through this property. TagMask behaves the same way.
        /// </summary>
        public byte[] TagPattern
        {
            get
            {
                return this.tagPattern;
            }
            set
            {
                this.tagPattern = value;
            }
        }

        public uint TagPatternBitCount
        {
            get
            {
                return this.tagPatternBitCount;
            }
            set
            {
                this.tagPatternBitCount = value;
            }
        }

        public byte[] TagMask
        {
            get
            {
                return this.tagMask;
            }
            set
            {
                this.tagMask = value;
            }
        }

        public uint TagMaskBitCount
        {
            get
            {
                return this.tagMaskBitCount;
            }
            set
            {
                this.tagMaskBitCount = value;
            }
        }

        public uint BitOffset
        {
            get
            {
                return this.bitOffset;
            }
            set
            {
                this.bitOffset = value;
            }
        }
    }
}
