using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for API3 config_untraceable flags.
    /// </summary>
    public class Untraceable
    {
        /// <summary>
        /// Plain byte flags, stored without validation.
        /// </summary>
        public Byte EPC;
        public Byte TID;
        public Byte range;
        public Byte UserFlag;
        public Byte user;
    };

}
