using System;
using System.Collections.Generic;
using System.IO;

namespace Zebra.NGE.API
{
    /// <summary>
    /// The device's reply to an RSM_Command, framed the same way: 0x02, length, length (2),
    /// command code, status, flash operation, then the check value. status is the reply's status
    /// byte (a DAT_Status value). A reply that is short, fails its check value or answers another
    /// flash operation throws, which the caller reports as a failed transfer.
    /// </summary>
    class RSM_Response
    {
        public byte status;

        public RSM_Response(List<byte> frame, byte flashOpcode)
        {
            int end = frame[1] + 1;
            int check = new DatUtil().ComputeChecksum(frame.GetRange(0, end));
            if (frame[0] != RSM_Command.START_OF_FRAME || ((frame[end] << 8) | frame[end + 1]) != check)
            {
                throw new InvalidDataException("Firmware update reply has a bad check value");
            }
            if (frame[6] != flashOpcode)
            {
                throw new InvalidDataException("Firmware update reply answers flash operation " + frame[6] + ", not " + flashOpcode);
            }
            status = frame[5];
        }
    }
}
