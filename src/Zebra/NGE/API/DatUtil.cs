using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Check value of the firmware-update frames and image file: the two's complement of the
    /// 16-bit sum of the bytes (the same rule the wake-up FLASH PROGRAM frame in DatFileFwUpdate
    /// carries: 06 EE 04 00 46 44 ends in FE 7E).
    /// </summary>
    class DatUtil
    {
        public int ComputeChecksum(List<byte> data)
        {
            int sum = 0;
            foreach (byte b in data)
            {
                sum += b;
            }
            return (0x10000 - (sum & 0xFFFF)) & 0xFFFF;
        }
    }
}
