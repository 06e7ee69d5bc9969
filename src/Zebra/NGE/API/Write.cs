using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for API3 config_write flags. 
   /// </summary>
    public class Write
    {
        /// <summary>
        /// Target bank, word offset and one 16-bit data word for a write; no checks are made.
        /// </summary>
        public Byte membank;
        public UInt16 wordPointer;
        public UInt16 data;
    }
}
