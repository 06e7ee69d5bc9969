// Stand-in for the radio module behind a serial reader's port (test and development use only).
// This file: the frame layout both sides use, AA AB | type (2) | length (2) | payload | CRC (2),
// all big-endian, the CRC-16/CCITT-FALSE over type, length and payload, and a reader that cuts
// frames out of the byte stream.
namespace RadioModule;

static class Wire
{
    public const int MaxPayload = 4096;

    // Radio status codes an ACK can carry (the library's NGE_API_STATUS values 0xF1..0xFF).
    public const byte Ok = 0x00;
    public const byte NotOngoing = 0xF1;
    public const byte NotPaused = 0xF2;
    public const byte CmdOngoing = 0xF5;
    public const byte CannotGet = 0xF6;
    public const byte AccessTypeNotSupported = 0xF7;
    public const byte IllegalSetValue = 0xF8;
    public const byte IllegalSetParam = 0xF9;
    public const byte UnknownPacketType = 0xFB;
    public const byte LengthMismatch = 0xFC;
    public const byte BadCrc = 0xFD;
    public const byte BadLength = 0xFE;
    public const byte TooShort = 0xFF;

    /// <summary>Poly 0x1021, init 0xFFFF, MSB first, no reflection, no final XOR.</summary>
    public static ushort Crc16(byte[] data, int offset, int count, ushort crc = 0xFFFF)
    {
        for (int i = offset; i < offset + count; i++)
        {
            crc ^= (ushort)(data[i] << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
        }
        return crc;
    }

    public static byte[] Frame(ushort type, IReadOnlyList<byte> payload)
    {
        var frame = new byte[8 + payload.Count];
        frame[0] = 0xAA;
        frame[1] = 0xAB;
        frame[2] = (byte)(type >> 8);
        frame[3] = (byte)type;
        frame[4] = (byte)(payload.Count >> 8);
        frame[5] = (byte)payload.Count;
        for (int i = 0; i < payload.Count; i++)
        {
            frame[6 + i] = payload[i];
        }
        ushort crc = Crc16(frame, 2, 4 + payload.Count);
        frame[6 + payload.Count] = (byte)(crc >> 8);
        frame[7 + payload.Count] = (byte)crc;
        return frame;
    }

    /// <summary>ACK (type 0x0801): 0x08, the low byte of the command answered, status.</summary>
    public static byte[] Ack(byte command, byte status) => Frame(0x0801, new byte[] { 0x08, command, status });

    public static ushort U16(byte[] b, int i) => (ushort)((b[i] << 8) | b[i + 1]);

    public static uint U32(byte[] b, int i) => ((uint)b[i] << 24) | ((uint)b[i + 1] << 16) | ((uint)b[i + 2] << 8) | b[i + 3];

    public static ulong U64(byte[] b, int i) => ((ulong)U32(b, i) << 32) | U32(b, i + 4);

    public static void Put16(List<byte> to, int value)
    {
        to.Add((byte)(value >> 8));
        to.Add((byte)value);
    }

    public static void Put32(List<byte> to, uint value)
    {
        Put16(to, (int)(value >> 16));
        Put16(to, (int)(value & 0xFFFF));
    }

    public static void Put64(List<byte> to, ulong value)
    {
        Put32(to, (uint)(value >> 32));
        Put32(to, (uint)value);
    }
}

/// <summary>One received frame; Error is non-zero when the frame cannot be used (bad CRC, too long).</summary>
readonly record struct Received(ushort Type, byte[] Payload, byte Error);

/// <summary>Collects bytes as they arrive and hands out whole frames; bytes before AA AB are skipped.</summary>
sealed class FrameReader
{
    private readonly List<byte> buffer = new();

    public IEnumerable<Received> Feed(byte[] data, int count)
    {
        for (int i = 0; i < count; i++)
        {
            buffer.Add(data[i]);
        }
        var frames = new List<Received>();
        while (true)
        {
            int start = FindStart();
            if (start < 0)
            {
                // Keep a trailing AA: it may be the first half of the next start.
                bool keep = buffer.Count > 0 && buffer[^1] == 0xAA;
                buffer.Clear();
                if (keep)
                {
                    buffer.Add(0xAA);
                }
                break;
            }
            buffer.RemoveRange(0, start);
            if (buffer.Count < 6)
            {
                break;
            }
            ushort type = (ushort)((buffer[2] << 8) | buffer[3]);
            int length = (buffer[4] << 8) | buffer[5];
            if (length > Wire.MaxPayload)
            {
                frames.Add(new Received(type, Array.Empty<byte>(), Wire.BadLength));
                buffer.RemoveRange(0, 2);
                continue;
            }
            if (buffer.Count < 8 + length)
            {
                break;
            }
            byte[] frame = buffer.GetRange(0, 8 + length).ToArray();
            buffer.RemoveRange(0, 8 + length);
            ushort crc = Wire.Crc16(frame, 2, 4 + length);
            byte[] payload = frame.AsSpan(6, length).ToArray();
            frames.Add(new Received(type, payload, crc == Wire.U16(frame, 6 + length) ? Wire.Ok : Wire.BadCrc));
        }
        return frames;
    }

    private int FindStart()
    {
        for (int i = 0; i + 1 < buffer.Count; i++)
        {
            if (buffer[i] == 0xAA && buffer[i + 1] == 0xAB)
            {
                return i;
            }
        }
        return -1;
    }
}
