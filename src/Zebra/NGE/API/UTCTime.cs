using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Unlike UpTime, these timestamps are read-only in public; only this library can set the
    /// internal fields.
    /// </summary>
    public class UTCTime
    {
        /// <summary>
        /// First seen time of tag. 
        /// </summary>
        internal DateTime FirstSeenValue;

        /// <summary>
        /// Last seen time of tag.
        /// </summary>
        internal DateTime LastSeenValue;

        public UTCTime()
        {
            // Equal to default(DateTime), so an unset time reads as DateTime.MinValue.
            FirstSeenValue = new DateTime();
            LastSeenValue = new DateTime();
        }

        public DateTime FirstSeenTimeStamp
        {
            get
            {
                return FirstSeenValue;
            }
        }

        public DateTime LastSeenTimeStamp
        {
            get
            {
                return LastSeenValue;
            }
        }
    }
}
