/*
 * Data holder for an RSSI report filter: enable flag, byte thresholds A and B, and a MATCH_RANGE
 * value.
 */
using System;

namespace Zebra.NGE.API
{
        public class ReportFilterRssi
        {
            public Byte Enable;
            public Byte RSSI_thresholdA;
            public Byte RSSI_thresholdB;
            public MATCH_RANGE MatchRange;
        }
}
