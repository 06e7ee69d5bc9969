using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Holds first and last seen times; both are default(DateTime) until they are set.
    /// </summary>
    public class UpTime
    {
        /// <summary>
        /// First seen (up) time of tag
        /// </summary>
        internal DateTime FirstSeenValue;
    
        /// <summary>
        /// Last seen (up) time of tag
        /// </summary>
        internal DateTime LastSeenValue;

        public UpTime()
        {

        }

        /// <summary>
        /// Both the public setters and internal code write the same field.
        /// </summary>
        public DateTime FirstSeenTimeStamp
        {
            get
            {
                return FirstSeenValue;
            }

            set
            {
                FirstSeenValue = value;
            }
        }

        public DateTime LastSeenTimeStamp
        {
            get
            {
                return LastSeenValue;
            }

            set
            {
                LastSeenValue = value;
            }
        }
    }
}
