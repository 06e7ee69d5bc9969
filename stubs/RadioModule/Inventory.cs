// Stand-in for the radio module behind a serial reader's port (test and development use only).
// This file: one inventory run, from START to its stop report. The enabled olios take turns, one
// round each: the olio's Select operations set the tags' flags, its inventory operation picks the
// tags that answer, each one is reported (0x0805) and the olio's access operations run on it, one
// result frame (0x0B0C: operation index, result, data) per step. The run ends on the host's STOP or
// on the per-radio stop condition (time, olio loops, tag count, GPI) with the stop report 0x0A91.
namespace RadioModule;

/// <summary>Stop causes as the stop report carries them.</summary>
static class StopCause
{
    public const int Host = 0x01;
    public const int OlioLoops = 0x02;
    public const int Time = 0x04;
    public const int TagCount = 0x08;
    public const int Gpi = 0x10;
}

/// <summary>The settings a run uses, taken when it starts. Table keys are entry numbers (1 = first).</summary>
sealed class Plan
{
    public List<KeyValuePair<int, Olio>> Olios = new();
    public Dictionary<int, InventoryOp> Queries = new();
    public Dictionary<int, SelectOp> Selects = new();
    public Dictionary<int, AccessOp> Operations = new();
    public Dictionary<int, Criteria> Criteria = new();
    public List<int> Channels = new();
    public StopCondition Stop = new(0, 0, 0, 0);
    public byte GpiStartMask;
    public bool RestartAutomatically;
    public uint Details;
    public (sbyte Lower, sbyte Upper)? RssiFilter;
    public (bool PerOlio, uint Milliseconds)? LastReport;
}

sealed class Run
{
    private const int RoundMilliseconds = 20;

    private readonly Radio radio;
    private readonly Plan plan;
    private readonly HashSet<Tag> distinct = new();
    private readonly Dictionary<(Tag, int), long> lastReported = new();
    private readonly Dictionary<(Tag, int), int> seenSinceReport = new();
    private bool waitingForGpi;
    private long startedAt;
    private uint reports;
    private int loops;
    private int hop;

    public Run(Radio radio, Plan plan)
    {
        this.radio = radio;
        this.plan = plan;
    }

    public bool Ended { get; private set; }
    public bool Paused { get; set; }

    /// <summary>GPI start mask: bit pin+3 enables a pin, bit pin-1 is the level it waits for.</summary>
    private static bool Triggered(byte mask, int pin, bool high) =>
        (mask & (1 << (pin + 3))) != 0 && ((mask >> (pin - 1)) & 1) == (high ? 1 : 0);

    private static bool UsesGpi(byte mask) => (mask & 0xF0) != 0;

    public void Begin()
    {
        waitingForGpi = UsesGpi(plan.GpiStartMask);
        startedAt = radio.Microseconds;
        new Thread(Loop) { IsBackground = true, Name = "inventory" }.Start();
    }

    /// <summary>Ends the run without a stop report (host gone, new host, reboot).</summary>
    public void End() => Ended = true;

    public void ForgetReports()
    {
        lastReported.Clear();
        seenSinceReport.Clear();
    }

    /// <summary>Called under the radio's gate.</summary>
    public void OnGpi(int pin, bool high)
    {
        if (Ended)
        {
            return;
        }
        if (waitingForGpi)
        {
            if (Triggered(plan.GpiStartMask, pin, high))
            {
                waitingForGpi = false;
                startedAt = radio.Microseconds;
            }
        }
        else if (Triggered(plan.Stop.GpiMask, pin, high))
        {
            Finish(StopCause.Gpi);
        }
    }

    /// <summary>Called under the radio's gate: sends the stop report (0x0A91) once.</summary>
    public void Finish(int cause)
    {
        if (Ended)
        {
            return;
        }
        Ended = true;
        var p = new List<byte>();
        Wire.Put64(p, (ulong)(waitingForGpi ? 0 : radio.Microseconds - startedAt));
        Wire.Put32(p, reports);
        Wire.Put16(p, loops);
        Wire.Put16(p, cause);
        radio.SendAsync(0x0A91, p);
        // With automatic restart a GPI-started run waits for its trigger again.
        if (cause != StopCause.Host && plan.RestartAutomatically && UsesGpi(plan.GpiStartMask))
        {
            radio.StartRun(plan);
        }
    }

    private void Loop()
    {
        while (true)
        {
            if (plan.Olios.Count == 0)
            {
                Thread.Sleep(RoundMilliseconds);
            }
            foreach (KeyValuePair<int, Olio> olio in plan.Olios)
            {
                Thread.Sleep(RoundMilliseconds);
                lock (radio.Gate)
                {
                    if (Ended)
                    {
                        return;
                    }
                    if (!waitingForGpi && !Paused)
                    {
                        Round(olio.Key, olio.Value);
                    }
                }
            }
            lock (radio.Gate)
            {
                if (Ended)
                {
                    return;
                }
                if (waitingForGpi || Paused)
                {
                    continue;
                }
                loops++;
                if (plan.Stop.OlioLoops > 0 && loops >= plan.Stop.OlioLoops)
                {
                    Finish(StopCause.OlioLoops);
                }
                else if (plan.Stop.TimeMs > 0 && radio.Microseconds - startedAt >= plan.Stop.TimeMs * 1000L)
                {
                    Finish(StopCause.Time);
                }
            }
        }
    }

    private void Round(int index, Olio olio)
    {
        int antenna = olio.TxAntenna;
        if (!radio.Connected(antenna) || !plan.Queries.TryGetValue(olio.InventoryIndex, out InventoryOp? query) || !query.Enabled || query.Protocol != 1)
        {
            return;
        }
        var selects = Enumerable.Range(0, 32).Where(bit => (olio.SelectMask & (1u << bit)) != 0)
            .Select(bit => plan.Selects.GetValueOrDefault(bit + 1)).OfType<SelectOp>().ToList();
        SelectOp? brandCheck = selects.FirstOrDefault(s => s.Enable == 3);
        int channel = plan.Channels.Count > 0 ? plan.Channels[hop++ % plan.Channels.Count] : 0;
        foreach (Tag tag in radio.Tags.Where(t => t.SeenOn(antenna)))
        {
            tag.ResetFlags();
            foreach (SelectOp select in selects.Where(s => s.Enable == 1))
            {
                tag.ApplySelect(select);
            }
            if (!tag.TakesPart(query))
            {
                continue;
            }
            if (plan.RssiFilter is (sbyte lower, sbyte upper) && (tag.Rssi < lower || tag.Rssi > upper))
            {
                continue;
            }
            var key = (tag, plan.LastReport is { PerOlio: true } ? index : 0);
            int seen = seenSinceReport.GetValueOrDefault(key) + 1;
            long now = radio.Microseconds;
            if (plan.LastReport is (_, uint ms) && lastReported.TryGetValue(key, out long at) && now - at < ms * 1000L)
            {
                seenSinceReport[key] = seen;
                continue;
            }
            lastReported[key] = now;
            seenSinceReport[key] = 0;

            radio.SendAsync(0x0805, Report(tag, index, channel, seen, brandCheck));
            reports++;
            distinct.Add(tag);
            radio.Count(0xC010 + antenna);
            if (olio.AccessMask != 0)
            {
                Access(tag, olio.AccessMask, antenna);
            }
            if (plan.Stop.TagCount > 0 && distinct.Count >= plan.Stop.TagCount)
            {
                Finish(StopCause.TagCount);
                return;
            }
        }
        if (plan.Stop.TimeMs > 0 && radio.Microseconds - startedAt >= plan.Stop.TimeMs * 1000L)
        {
            Finish(StopCause.Time);
        }
    }

    /// <summary>
    /// Tag report: byte 1 = 0xF1, the ID byte count and bit count (2 each), the EPC, then the items
    /// the tag-info mask (parameter 9) asks for: bit n is item 0x81+n, of those the host reads.
    /// </summary>
    private byte[] Report(Tag tag, int olio, int channel, int seen, SelectOp? brandCheck)
    {
        byte[] epc = tag.EpcBytes;
        var p = new List<byte> { 0x00, 0xF1 };
        Wire.Put16(p, epc.Length);
        Wire.Put16(p, epc.Length * 8);
        p.AddRange(epc);
        bool Wants(int bit) => (plan.Details & (1u << bit)) != 0;
        if (Wants(0))
        {
            p.Add(0x81);
            Wire.Put16(p, olio);
        }
        if (Wants(5))
        {
            p.Add(0x86);
            p.Add((byte)tag.Rssi);
        }
        if (Wants(6))
        {
            p.Add(0x87);
            Wire.Put16(p, channel);
        }
        if (Wants(7))
        {
            p.Add(0x88);
            Wire.Put16(p, seen);
        }
        if (Wants(10))
        {
            p.Add(0x8B);
            Wire.Put16(p, tag.StoredCrc);
        }
        if (Wants(11))
        {
            p.Add(0x8C);
            Wire.Put16(p, tag.Pc);
        }
        if (Wants(18))
        {
            p.Add(0x93);
            Wire.Put16(p, 0);   // no XPC words
        }
        if (brandCheck != null)
        {
            // Brand check item: 0x03, length, id 0x12, length, 1 when the tag's brand ID matches.
            p.AddRange(new byte[] { 0x03, 0x03, 0x12, 0x01, (byte)(tag.BrandId == brandCheck.BrandId ? 1 : 0) });
        }
        return p.ToArray();
    }

    /// <summary>Runs the olio's access operations (bit i = operation i+1) in order on one tag.</summary>
    private void Access(Tag tag, ulong mask, int antenna)
    {
        Tag.Session session = tag.Open();
        for (int bit = 0; bit < 64; bit++)
        {
            if ((mask & (1UL << bit)) == 0 || !plan.Operations.TryGetValue(bit + 1, out AccessOp? op) || !op.Enabled || op.Type == 0)
            {
                continue;
            }
            if (op.CriteriaIndex != 0 && plan.Criteria.TryGetValue(op.CriteriaIndex, out Criteria? criteria) && criteria.Enabled && !tag.Passes(criteria))
            {
                continue;
            }
            List<byte[]> results = tag.Run(op, session);
            foreach (byte[] result in results)
            {
                radio.SendAsync(0x0B0C, new[] { (byte)(bit + 1) }.Concat(result).ToArray());
            }
            int statistic = op.Type switch { 1 => 0xC020, 2 or 6 or 7 or 11 => 0xC040, 4 => 0xC060, _ => 0 };
            if (statistic != 0 && results.Count > 0)
            {
                // Success counts at the first of each pair (0xC020 read, 0xC040 write, 0xC060 lock), failure at the next.
                radio.Count(statistic + (results.All(r => r[0] == 0x00) ? 0 : 0x10) + antenna);
            }
            if (tag.Killed)
            {
                break;
            }
        }
    }
}
