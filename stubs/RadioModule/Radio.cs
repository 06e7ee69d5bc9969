// Stand-in for the radio module behind a serial reader's port (test and development use only).
// This file: the command side. Every command gets an ACK (type 0x0801: 0x08, the command's low
// byte, status). SET/GET (0x0801/0x0802) and NVM SET/GET (0x0803/0x0804) keep the value bytes a
// SET carried and return them on GET (type 0x0811: param id + value, then the ACK); the fixed
// values (version, model, serial, antennas, region word, GPIO, sensors, statistics) are answered
// from the module's own state. START/STOP/PAUSE/RESUME drive an inventory run (Inventory.cs).
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;

namespace RadioModule;

/// <summary>One host connection; writes are whole frames, one at a time.</summary>
sealed class Link
{
    private readonly TcpClient client;
    private readonly object writeLock = new();

    public Link(TcpClient client)
    {
        this.client = client;
    }

    public void Send(byte[] data)
    {
        lock (writeLock)
        {
            try
            {
                client.GetStream().Write(data);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The host went away; the read side notices and detaches the link.
            }
        }
    }

    public void Close() => client.Close();
}

sealed class Radio
{
    public const string ModelInfo = "RM-1 radio module stand-in";
    public const string ModelName = "RM-1";
    public static readonly byte[] Release = { 2, 1, 5, 0 };
    public const string SerialNumber = "RM1000001";
    public const int GpiPins = 2;   // pins 1-2 are inputs, 3-4 outputs

    public readonly object Gate = new();
    public readonly List<Tag> Tags;
    public readonly int AntennaCount;
    private readonly bool[] antennaConnected;
    private readonly Stopwatch clock = Stopwatch.StartNew();
    private readonly Dictionary<ushort, byte[]> values = new();
    private readonly Dictionary<ushort, byte[]> nvm = new();
    private readonly Dictionary<ushort, uint> statistics = new();
    private readonly HashSet<int> disabledPacketTypes = new();
    private byte gpioDirection;
    private byte gpioLevels;
    private Link? link;
    private Run? run;

    public Radio(List<Tag> tags, int antennaCount, uint regionWord)
    {
        Tags = tags;
        AntennaCount = antennaCount;
        antennaConnected = Enumerable.Repeat(true, antennaCount + 1).ToArray();
        var word = new List<byte>();
        Wire.Put32(word, regionWord);
        nvm[0x040C] = word.ToArray();
        // Region index 0x0400: the regulatory domain held in bits 21-23 of the region word.
        nvm[0x0400] = new byte[] { 0, (byte)((regionWord >> 21) & 7) };
    }

    public long Microseconds => clock.ElapsedTicks * 1_000_000 / Stopwatch.Frequency;

    public bool Connected(int antenna) => antenna >= 1 && antenna <= AntennaCount && antennaConnected[antenna];

    // ---- connections ----

    public void Attach(Link newLink)
    {
        lock (Gate)
        {
            link?.Close();
            run?.End();
            link = newLink;
        }
    }

    public void Detach(Link oldLink)
    {
        lock (Gate)
        {
            if (link == oldLink)
            {
                run?.End();
                link = null;
            }
        }
    }

    /// <summary>Sends an unsolicited frame unless the host switched its packet type off (SET 0x0004).</summary>
    public void SendAsync(ushort type, IReadOnlyList<byte> payload)
    {
        if (!disabledPacketTypes.Contains(type & 0x07FF))
        {
            link?.Send(Wire.Frame(type, payload));
        }
    }

    public void Count(int statistic)
    {
        statistics[(ushort)statistic] = statistics.GetValueOrDefault((ushort)statistic) + 1;
    }

    // ---- commands ----

    public void Handle(Link from, Received frame)
    {
        lock (Gate)
        {
            if (from != link)
            {
                return;
            }
            byte command = (byte)frame.Type;
            byte[] p = frame.Payload;
            if (frame.Error != Wire.Ok)
            {
                from.Send(Wire.Ack(command, frame.Error));
                return;
            }
            if ((frame.Type & 0xFF00) != 0x0800)
            {
                from.Send(Wire.Ack(command, Wire.UnknownPacketType));
                return;
            }
            switch (command)
            {
                case 0x01: // SET
                    from.Send(Wire.Ack(command, p.Length < 2 ? Wire.TooShort : Set(Wire.U16(p, 0), p[2..])));
                    break;
                case 0x02: // GET
                case 0x04: // NVM GET
                    if (p.Length != 2)
                    {
                        from.Send(Wire.Ack(command, p.Length < 2 ? Wire.TooShort : Wire.LengthMismatch));
                        break;
                    }
                    ushort id = Wire.U16(p, 0);
                    byte[]? value = command == 0x02 ? Get(id) : nvm.GetValueOrDefault(id);
                    if (value == null)
                    {
                        from.Send(Wire.Ack(command, Wire.CannotGet));
                        break;
                    }
                    // The reply and its ACK go out in one write, as the host may read them together.
                    from.Send(Wire.Frame(0x0811, p.Concat(value).ToArray()).Concat(Wire.Ack(command, Wire.Ok)).ToArray());
                    break;
                case 0x03: // NVM SET
                    from.Send(Wire.Ack(command, p.Length < 2 ? Wire.TooShort : SetNvm(Wire.U16(p, 0), p[2..])));
                    break;
                case 0x06: // PAUSE
                    from.Send(Wire.Ack(command, run != null && !run.Ended && !run.Paused ? Wire.Ok : Wire.NotOngoing));
                    if (run != null && !run.Ended)
                    {
                        run.Paused = true;
                    }
                    break;
                case 0x07: // RESUME
                    from.Send(Wire.Ack(command, run != null && !run.Ended && run.Paused ? Wire.Ok : Wire.NotPaused));
                    if (run != null)
                    {
                        run.Paused = false;
                    }
                    break;
                case 0x08: // STOP: the ACK first, then the stop report of a run that was going
                    from.Send(Wire.Ack(command, Wire.Ok));
                    run?.Finish(StopCause.Host);
                    break;
                case 0x09: // START
                    if (run != null && !run.Ended)
                    {
                        from.Send(Wire.Ack(command, Wire.CmdOngoing));
                        break;
                    }
                    from.Send(Wire.Ack(command, Wire.Ok));
                    StartRun(Plan());
                    break;
                case 0x0B: // RESET_DB: forget which tags were reported when
                    from.Send(Wire.Ack(command, Wire.Ok));
                    run?.ForgetReports();
                    break;
                case 0xD5: // REBOOT: settings that are not in NVM go back to power-on state
                    from.Send(Wire.Ack(command, Wire.Ok));
                    run?.End();
                    values.Clear();
                    disabledPacketTypes.Clear();
                    gpioDirection = 0;
                    gpioLevels &= (1 << GpiPins) - 1;
                    break;
                default: // includes firmware loading (0x10), which this stand-in does not take
                    from.Send(Wire.Ack(command, Wire.UnknownPacketType));
                    break;
            }
        }
    }

    public void StartRun(Plan plan)
    {
        run = new Run(this, plan);
        run.Begin();
    }

    private static bool In(ushort id, int first, int last) => id >= first && id <= last;

    private byte Set(ushort id, byte[] v)
    {
        // Index 0 of a table (select, inventory, access, criteria, olio, report filter) written
        // with enable 0 switches every entry of that table off.
        int span = id switch { 0x0100 => 0x20, 0x0200 => 0x20, 0x0300 => 0x40, 0x0380 => 0x20, 0x0400 => 0x3FF, 0x1000 => 0x0A, _ => 0 };
        if (span > 0)
        {
            if (v.Length == 0 || v[0] != 0)
            {
                return Wire.IllegalSetValue;
            }
            for (int i = id + 1; i <= id + span; i++)
            {
                values.Remove((ushort)i);
            }
            return Wire.Ok;
        }
        byte status = Check(id, v);
        if (status != Wire.Ok)
        {
            return status;
        }
        values[id] = v;
        switch (id)
        {
            case 0x0004: // packet type enable: enable, type (type 0 names none)
                int type = Wire.U16(v, 1) & 0x07FF;
                if (type != 0 && v[0] != 0)
                {
                    disabledPacketTypes.Remove(type);
                }
                else if (type != 0)
                {
                    disabledPacketTypes.Add(type);
                }
                break;
            case 0xD001:
                gpioDirection = v[0];
                break;
            case 0xD002: // value bit (pin-1) is taken where the write-enable bit (pin+3) is set; outputs only
                for (int pin = GpiPins + 1; pin <= 4; pin++)
                {
                    if ((v[0] & (1 << (pin + 3))) != 0)
                    {
                        gpioLevels = (byte)((gpioLevels & ~(1 << (pin - 1))) | (v[0] & (1 << (pin - 1))));
                    }
                }
                break;
            case 0xC000: // statistics: cleared
                statistics.Clear();
                break;
        }
        return Wire.Ok;
    }

    /// <summary>Checks value bytes against the layout the parameter has; anything else is refused.</summary>
    private static byte Check(ushort id, byte[] v)
    {
        // Fixed lengths, as formatParamToPayload lays them out (ids in hex).
        int length = id switch
        {
            0 => 0,
            0x0004 => 3,                                    // packet type enable: enable, type
            0x0009 or 0x0011 or 0x0883 or 0x10F6 or 0xF002 => 4,
            0x0884 or 0xD003 => 5,                          // LBT; GPI start mask and hold times
            0x10FD or 0x10FA => 3,                          // RSSI report filter: enable, upper, lower
            0x10FF => 6,                                    // last-report filter: enable, per olio, duration
            0x10F3 or 0x10F4 or 0x10F9 => 2,
            0x000A or 0x0885 or 0x0886 or 0x0887 or 0x10EB or 0x10EC or 0x10ED or 0x10F0 or 0x10F7 or 0x10F8
                or 0x10FB or 0x10FC or 0x2002 or 0xD001 or 0xD002 or 0xE000 => 1,
            _ => -1,
        };
        if (length >= 0)
        {
            return v.Length == length ? Wire.Ok : Wire.LengthMismatch;
        }
        if (id == 0x0005)
        {
            return StopCondition.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0401, 0x07FF))
        {
            return Olio.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0201, 0x0220))
        {
            return InventoryOp.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0101, 0x0120))
        {
            return SelectOp.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0301, 0x0340))
        {
            AccessOp? op = AccessOp.Parse(v);
            return op == null ? Wire.LengthMismatch : AccessOp.Implemented.Contains(op.Type) ? Wire.Ok : Wire.AccessTypeNotSupported;
        }
        if (In(id, 0x0381, 0x03A0))
        {
            return Criteria.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0801, 0x087F))
        {
            return ChannelEntry.Parse(v) != null ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x0020, 0x005F) || In(id, 0xC000, 0xC09F))
        {
            return v.Length == 4 ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x1001, 0x100A))
        {
            return v.Length >= 5 && v.Length == 5 + (Wire.U16(v, 3) + 7) / 8 ? Wire.Ok : Wire.LengthMismatch;
        }
        if (In(id, 0x1100, 0x11FF))
        {
            return v.Length >= 2 && v.Length == 2 + 2 * Wire.U16(v, 0) ? Wire.Ok : Wire.LengthMismatch;
        }
        return Wire.IllegalSetParam;
    }

    private byte SetNvm(ushort id, byte[] v)
    {
        if (!In(id, 0x0400, 0x041F) && !In(id, 0x0500, 0x0503))
        {
            return Wire.IllegalSetParam;
        }
        int length = id switch { 0x0400 => 2, 0x040C => 4, _ => v.Length };
        if (v.Length != length || length < 1 || length > 4)
        {
            return Wire.LengthMismatch;
        }
        nvm[id] = v;
        return Wire.Ok;
    }

    private byte[]? Get(ushort id)
    {
        var b = new List<byte>();
        switch (id)
        {
            case 0x0001:
                return Release;
            case 0x0003:
                Wire.Put64(b, (ulong)Microseconds);
                return b.ToArray();
            case 0x000D:
                return Encoding.ASCII.GetBytes(ModelInfo);
            case 0x000E:
                return Encoding.ASCII.GetBytes(ModelName);
            case 0x000F:
                return Encoding.ASCII.GetBytes(string.Join('.', Release));
            case 0x0013:
                return Encoding.ASCII.GetBytes(SerialNumber);
            case 0x0011:
                Wire.Put32(b, (uint)AntennaCount);
                return values.GetValueOrDefault(id) ?? b.ToArray();
            case 0xD001:
                return new[] { gpioDirection };
            case 0xD002:
                return new[] { gpioLevels };
            case 0x2002:
                return values.GetValueOrDefault(id) ?? new byte[] { 100 };
            case 0x2100: // power amplifier temperature, °C
                Wire.Put16(b, 38);
                return b.ToArray();
            case 0x2101: // ambient temperature, °C
                Wire.Put16(b, 27);
                return b.ToArray();
        }
        if (In(id, 0xC010, 0xC09F) || In(id, 0xC801, 0xC80F))
        {
            // Statistics are cleared when read.
            Wire.Put32(b, statistics.GetValueOrDefault(id));
            statistics.Remove(id);
            return b.ToArray();
        }
        if (In(id, 0x0801, 0x087F))
        {
            return values.GetValueOrDefault(id) ?? new byte[7];
        }
        return values.GetValueOrDefault(id);
    }

    /// <summary>What START runs: the enabled olios and every table they use, as set right now.</summary>
    private Plan Plan()
    {
        T? Parsed<T>(ushort id, Func<byte[], T?> parse) where T : class => values.TryGetValue(id, out byte[]? v) ? parse(v) : null;
        Dictionary<int, T> Table<T>(int first, int last, Func<byte[], T?> parse) where T : class
        {
            var table = new Dictionary<int, T>();
            for (int i = first; i <= last; i++)
            {
                T? entry = Parsed((ushort)i, parse);
                if (entry != null)
                {
                    table[i - (first - 1)] = entry;
                }
            }
            return table;
        }
        byte[] rssi = values.GetValueOrDefault((ushort)0x10FD) ?? new byte[3];
        byte[] last = values.GetValueOrDefault((ushort)0x10FF) ?? new byte[6];
        return new Plan
        {
            Olios = Table(0x0401, 0x07FF, Olio.Parse).Where(e => e.Value.Enabled).OrderBy(e => e.Key).ToList(),
            Queries = Table(0x0201, 0x0220, InventoryOp.Parse),
            Selects = Table(0x0101, 0x0120, SelectOp.Parse),
            Operations = Table(0x0301, 0x0340, AccessOp.Parse),
            Criteria = Table(0x0381, 0x03A0, Criteria.Parse),
            Channels = Table(0x0801, 0x087F, ChannelEntry.Parse).Where(e => e.Value.Enabled).Select(e => e.Key - 1).OrderBy(i => i).ToList(),
            Stop = Parsed(0x0005, StopCondition.Parse) ?? new StopCondition(0, 0, 0, 0),
            GpiStartMask = values.GetValueOrDefault((ushort)0xD003)?[0] ?? 0,
            RestartAutomatically = (values.GetValueOrDefault((ushort)0x10EB)?[0] ?? 0) != 0,
            Details = values.TryGetValue(0x0009, out byte[]? details) ? Wire.U32(details, 0) : 0,
            RssiFilter = rssi[0] != 0 ? ((sbyte)rssi[2], (sbyte)rssi[1]) : null,
            LastReport = last[0] != 0 ? (last[1] != 0, Wire.U32(last, 2)) : null,
        };
    }

    // ---- inputs from the console (Program.cs) ----

    /// <summary>A GPI pin changes level: event 0x0B08 (pin, 1 = high), then start/stop triggers that wait for it.</summary>
    public string Gpi(int pin, bool high)
    {
        lock (Gate)
        {
            if (pin < 1 || pin > GpiPins)
            {
                return $"no GPI pin {pin}";
            }
            if (((gpioLevels >> (pin - 1)) & 1) == (high ? 1 : 0))
            {
                return "unchanged";
            }
            gpioLevels ^= (byte)(1 << (pin - 1));
            SendAsync(0x0B08, new byte[] { (byte)pin, (byte)(high ? 1 : 0) });
            run?.OnGpi(pin, high);
            return "ok";
        }
    }

    /// <summary>An antenna is plugged in (event 0x0B91) or pulled out (0x0C08); port number big-endian.</summary>
    public string Antenna(int port, bool connected)
    {
        lock (Gate)
        {
            if (port < 1 || port > AntennaCount)
            {
                return $"no antenna {port}";
            }
            if (antennaConnected[port] == connected)
            {
                return "unchanged";
            }
            antennaConnected[port] = connected;
            SendAsync(connected ? (ushort)0x0B91 : (ushort)0x0C08, new byte[] { (byte)(port >> 8), (byte)port });
            return "ok";
        }
    }
}
