// Stand-in for the radio module behind a serial reader's port (test and development use only).
// This file: the simulated Gen2 tags in the field: their four memory banks (reserved with the kill
// and access passwords, EPC with StoredCRC and PC, TID, USER), lock state, session and SL flags,
// and what each access operation does to them. Tags are described one per line:
//   EPC [tid=HEX] [user=HEX] [access=HEX8] [kill=HEX8] [ant=1,2] [rssi=-55] [brand=HEX4]
namespace RadioModule;

sealed class Tag
{
    // Lock state per field (0 kill password, 1 access password, 2 EPC, 3 TID, 4 USER):
    // bit 1 = password-locked, bit 0 = permanent, the same pair the Gen2 Lock payload carries.
    private const int Locked = 2;
    private const int Perma = 1;

    public readonly ushort[][] Banks = new ushort[4][];
    public readonly byte[] Locks = new byte[5];
    public bool[] PermalockedBlocks = Array.Empty<bool>();
    public HashSet<int> Antennas = new();
    public sbyte Rssi = -50;
    public ushort? BrandId;
    public bool Killed;
    public ushort ConfigWord;
    public bool ReadProtected;
    public bool ArticleSurveillance;
    public ushort QuietControl;

    // Gen2 inventory flags, set fresh for every round by the olio's Select operations.
    public bool SL;
    public readonly bool[] InventoriedB = new bool[4];

    public uint KillPassword => ((uint)Banks[0][0] << 16) | Banks[0][1];
    public uint AccessPassword => ((uint)Banks[0][2] << 16) | Banks[0][3];
    public ushort Pc => Banks[1][1];
    public ushort StoredCrc => Banks[1][0];

    public byte[] EpcBytes
    {
        get
        {
            int words = Math.Min(Pc >> 11, Banks[1].Length - 2);
            var bytes = new byte[2 * words];
            for (int i = 0; i < words; i++)
            {
                bytes[2 * i] = (byte)(Banks[1][2 + i] >> 8);
                bytes[2 * i + 1] = (byte)Banks[1][2 + i];
            }
            return bytes;
        }
    }

    public string EpcHex => Convert.ToHexString(EpcBytes);

    public bool SeenOn(int antenna) => !Killed && (Antennas.Count == 0 || Antennas.Contains(antenna));

    /// <summary>Parses one tag line (see the file header); index numbers the default TID.</summary>
    public static Tag Parse(string line, int index)
    {
        string[] parts = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
        ushort[] epc = Words(parts[0], "EPC");
        var tag = new Tag();
        ushort[] tid = { 0xE200, 0x0000, 0x0000, 0x0000, 0x0000, (ushort)index };
        ushort[] user = new ushort[32];
        uint access = 0, kill = 0;
        foreach (string part in parts.Skip(1))
        {
            int eq = part.IndexOf('=');
            string key = eq > 0 ? part[..eq].ToLowerInvariant() : part;
            string value = eq > 0 ? part[(eq + 1)..] : "";
            switch (key)
            {
                case "tid": tid = Words(value, key); break;
                case "user": user = Words(value, key); break;
                case "access": access = Convert.ToUInt32(value, 16); break;
                case "kill": kill = Convert.ToUInt32(value, 16); break;
                case "ant": tag.Antennas = value.Split(',').Select(int.Parse).ToHashSet(); break;
                case "rssi": tag.Rssi = sbyte.Parse(value); break;
                case "brand": tag.BrandId = Convert.ToUInt16(value, 16); break;
                default: throw new FormatException($"unknown tag field '{part}'");
            }
        }
        tag.Banks[0] = new[] { (ushort)(kill >> 16), (ushort)kill, (ushort)(access >> 16), (ushort)access };
        // EPC bank: StoredCRC, PC, then room for at least 128 bits of EPC.
        tag.Banks[1] = new ushort[2 + Math.Max(epc.Length, 8)];
        tag.Banks[1][1] = (ushort)(epc.Length << 11);
        Array.Copy(epc, 0, tag.Banks[1], 2, epc.Length);
        tag.Banks[2] = tid;
        tag.Banks[3] = user;
        tag.PermalockedBlocks = new bool[user.Length];
        // The TID is written and permalocked when the chip is made.
        tag.Locks[3] = Locked | Perma;
        tag.UpdateCrc();
        return tag;
    }

    private static ushort[] Words(string hex, string what)
    {
        if (hex.Length == 0 || hex.Length % 4 != 0)
        {
            throw new FormatException($"{what} '{hex}' must be whole 16-bit words of hex");
        }
        byte[] bytes = Convert.FromHexString(hex);
        return Enumerable.Range(0, bytes.Length / 2).Select(i => (ushort)((bytes[2 * i] << 8) | bytes[2 * i + 1])).ToArray();
    }

    /// <summary>StoredCRC: the Gen2 CRC-16 (CCITT, preset 0xFFFF, complemented) over PC and EPC.</summary>
    private void UpdateCrc()
    {
        int words = Math.Min(Pc >> 11, Banks[1].Length - 2);
        var bytes = new byte[2 + 2 * words];
        for (int i = 0; i <= words; i++)
        {
            bytes[2 * i] = (byte)(Banks[1][1 + i] >> 8);
            bytes[2 * i + 1] = (byte)Banks[1][1 + i];
        }
        Banks[1][0] = (ushort)~Wire.Crc16(bytes, 0, bytes.Length);
    }

    // ---- Select and access criteria ----

    public void ResetFlags()
    {
        SL = false;
        Array.Clear(InventoriedB);
    }

    /// <summary>Compares length bits of a bank from bit pointer on with the mask (MSB first).</summary>
    public bool MatchesBits(byte bank, int pointer, int length, byte[] mask)
    {
        if (bank < 1 || bank > 3 || pointer + length > 16 * Banks[bank].Length || mask.Length * 8 < length)
        {
            return false;
        }
        for (int j = 0; j < length; j++)
        {
            int bit = pointer + j;
            int tagBit = (Banks[bank][bit / 16] >> (15 - bit % 16)) & 1;
            int maskBit = (mask[j / 8] >> (7 - j % 8)) & 1;
            if (tagBit != maskBit)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Gen2 Select: target 0-3 = session flag (A/B), 4 = SL; action 0-7 as in the air protocol table.</summary>
    public void ApplySelect(SelectOp select)
    {
        bool matching = MatchesBits(select.Bank, select.Pointer, select.Length, select.Mask);
        // Per action: what happens to matching and to non-matching tags (0 nothing, 1 assert/A, 2 deassert/B, 3 negate).
        int[,] table = { { 1, 2 }, { 1, 0 }, { 0, 2 }, { 3, 0 }, { 2, 1 }, { 2, 0 }, { 0, 1 }, { 0, 3 } };
        int effect = table[select.Action & 7, matching ? 0 : 1];
        if (effect == 0 || select.Target > 4)
        {
            return;
        }
        if (select.Target == 4)
        {
            SL = effect == 3 ? !SL : effect == 1;
        }
        else
        {
            InventoriedB[select.Target] = effect == 3 ? !InventoriedB[select.Target] : effect == 2;
        }
    }

    /// <summary>Query: sel 2 = SL off, 3 = SL on, else all; target 0 = A, 1 = B, 2 = both.</summary>
    public bool TakesPart(InventoryOp query)
    {
        if ((query.Sel == 2 && SL) || (query.Sel == 3 && !SL))
        {
            return false;
        }
        bool b = InventoriedB[query.Session & 3];
        return query.Target == 2 || (query.Target == 1) == b;
    }

    public bool Passes(Criteria criteria)
    {
        foreach (CriteriaFilter filter in criteria.Filters.Where(f => f.Mask.Length > 0))
        {
            bool matching = filter.Bank <= 3;
            for (int w = 0; matching && w < filter.Mask.Length; w++)
            {
                int at = filter.WordPointer + w;
                matching = at < Banks[filter.Bank].Length && (Banks[filter.Bank][at] & filter.Mask[w]) == (filter.Pattern[w] & filter.Mask[w]);
            }
            if (matching != filter.Match)
            {
                return false;
            }
        }
        return true;
    }

    // ---- Access operations ----

    /// <summary>State of one tag while the access operations of one olio run on it.</summary>
    public sealed class Session
    {
        public bool Secured;
        public bool Silent;
    }

    public Session Open() => new() { Secured = AccessPassword == 0 };

    private static int Field(int bank, int word) => bank == 0 ? (word < 2 ? 0 : 1) : bank + 1;

    /// <summary>Tag error code for reading count words from pointer (0 = all): 0 ok, 3 overrun, 4 locked.</summary>
    private byte CanRead(int bank, int pointer, ref int count, Session s)
    {
        if (bank > 3)
        {
            return 0x03;
        }
        if (count == 0)
        {
            count = Banks[bank].Length - pointer;
        }
        if (count <= 0 || pointer + count > Banks[bank].Length)
        {
            return 0x03;
        }
        if (ReadProtected && !s.Secured)
        {
            return 0x04;
        }
        for (int w = pointer; bank == 0 && w < pointer + count; w++)
        {
            int locks = Locks[Field(0, w)];
            if ((locks & Locked) != 0 && ((locks & Perma) != 0 || !s.Secured))
            {
                return 0x04;
            }
        }
        return 0;
    }

    private byte CanWrite(int bank, int pointer, int count, Session s)
    {
        if (bank > 3 || pointer + count > Banks[bank].Length)
        {
            return 0x03;
        }
        for (int w = pointer; w < pointer + count; w++)
        {
            int locks = Locks[Field(bank, w)];
            if ((locks & Locked) != 0 && ((locks & Perma) != 0 || !s.Secured))
            {
                return 0x04;
            }
            if (bank == 3 && PermalockedBlocks[w])
            {
                return 0x04;
            }
        }
        return 0;
    }

    private void Store(int bank, int pointer, IReadOnlyList<ushort> words)
    {
        for (int i = 0; i < words.Count; i++)
        {
            Banks[bank][pointer + i] = words[i];
        }
        if (bank == 1)
        {
            UpdateCrc();
        }
    }

    /// <summary>
    /// Runs one access operation and returns the result frames it produces, each the bytes after
    /// the sequence id: result 0 = done (plus any data), 1 = tag error (+ code), 2 = no reply.
    /// </summary>
    public List<byte[]> Run(AccessOp op, Session s)
    {
        var results = new List<byte[]>();
        byte[] b = op.Body;
        if (s.Silent)
        {
            results.Add(new byte[] { 0x02 });
            return results;
        }
        switch (op.Type)
        {
            case 1: // read: bank, pointer, count (0 = to the end of the bank)
            {
                int count = b[3];
                byte error = CanRead(b[0], Wire.U16(b, 1), ref count, s);
                if (error != 0)
                {
                    results.Add(new byte[] { 0x01, 0x00, error });
                    break;
                }
                var data = new List<byte> { 0x00 };
                for (int w = 0; w < count; w++)
                {
                    Wire.Put16(data, Banks[b[0]][Wire.U16(b, 1) + w]);
                }
                results.Add(data.ToArray());
                break;
            }
            case 2: // one word
                WriteWords(b[0], Wire.U16(b, 1), new[] { Wire.U16(b, 3) }, 1, s, results);
                break;
            case 11: // one result per word
                WriteWords(b[0], Wire.U16(b, 1), Enumerable.Range(0, b[3]).Select(i => Wire.U16(b, 4 + 2 * i)).ToArray(), 1, s, results);
                break;
            case 6: // block write: one result per block of up to four words
                WriteWords(b[0], Wire.U16(b, 1), Enumerable.Range(0, b[3]).Select(i => Wire.U16(b, 4 + 2 * i)).ToArray(), 4, s, results);
                break;
            case 7: // block erase: zeros, one result per block of up to four words
                WriteWords(b[0], Wire.U16(b, 1), new ushort[b[3]], 4, s, results);
                break;
            case 3: // kill: password
                if (KillPassword == 0)
                {
                    results.Add(new byte[] { 0x01, 0x00 });
                }
                else if (Wire.U32(b, 0) != KillPassword)
                {
                    s.Silent = true;
                    results.Add(new byte[] { 0x02 });
                }
                else
                {
                    Killed = true;
                    results.Add(new byte[] { 0x00 });
                }
                break;
            case 4: // lock: 10 mask bits then 10 action bits
                results.Add(s.Secured ? Lock(Wire.U32(b, 0)) : new byte[] { 0x02 });
                break;
            case 5: // access: password
                if (Wire.U32(b, 0) == AccessPassword)
                {
                    s.Secured = true;
                    results.Add(new byte[] { 0x00 });
                }
                else
                {
                    s.Silent = true;
                    results.Add(new byte[] { 0x02 });
                }
                break;
            case 8: // block permalock: read/lock, bank, block pointer, range, masks (one block = one word)
                results.Add(Permalock(b, s));
                break;
            case 49: // change config: toggles the given bits, replies the new word
                if (!s.Secured) { results.Add(new byte[] { 0x02 }); break; }
                ConfigWord ^= Wire.U16(b, 0);
                results.Add(new byte[] { 0x00, (byte)(ConfigWord >> 8), (byte)ConfigWord });
                break;
            case 50: // read protect
                if (!s.Secured) { results.Add(new byte[] { 0x02 }); break; }
                ReadProtected = true;
                results.Add(new byte[] { 0x00 });
                break;
            case 51: // reset read protect: password
                if (Wire.U32(b, 0) != AccessPassword) { s.Silent = true; results.Add(new byte[] { 0x02 }); break; }
                ReadProtected = false;
                results.Add(new byte[] { 0x00 });
                break;
            case 52: // article surveillance bit
                if (!s.Secured) { results.Add(new byte[] { 0x02 }); break; }
                ArticleSurveillance = b[0] != 0;
                results.Add(new byte[] { 0x00 });
                break;
            case 65: // quiet control: read (0) replies the control word, write (1) stores it
                if (b[0] == 0)
                {
                    results.Add(new byte[] { 0x00, (byte)(QuietControl >> 8), (byte)QuietControl });
                }
                else if (!s.Secured)
                {
                    results.Add(new byte[] { 0x02 });
                }
                else
                {
                    QuietControl = Wire.U16(b, 2);
                    results.Add(new byte[] { 0x00 });
                }
                break;
        }
        return results;
    }

    private void WriteWords(int bank, int pointer, ushort[] words, int perResult, Session s, List<byte[]> results)
    {
        for (int done = 0; done < words.Length; done += perResult)
        {
            int n = Math.Min(perResult, words.Length - done);
            byte error = CanWrite(bank, pointer + done, n, s);
            if (error != 0)
            {
                results.Add(new byte[] { 0x01, error });
                return;
            }
            Store(bank, pointer + done, words.Skip(done).Take(n).ToArray());
            results.Add(new byte[] { 0x00 });
        }
    }

    private byte[] Lock(uint maskAction)
    {
        var next = new byte[5];
        for (int f = 0; f < 5; f++)
        {
            int mask = (int)(maskAction >> (18 - 2 * f)) & 3;
            int action = (int)(maskAction >> (8 - 2 * f)) & 3;
            next[f] = (byte)((Locks[f] & ~mask) | (action & mask));
            // A permanent setting cannot be changed any more.
            if ((Locks[f] & Perma) != 0 && next[f] != Locks[f])
            {
                return new byte[] { 0x01, 0x04 };
            }
        }
        Array.Copy(next, Locks, 5);
        return new byte[] { 0x00 };
    }

    private byte[] Permalock(byte[] b, Session s)
    {
        bool lockThem = b[0] != 0;
        int first = Wire.U16(b, 2) * 16;
        int range = b[4];
        if (b[1] != 3)
        {
            return new byte[] { 0x01, 0x00 };
        }
        if (lockThem && !s.Secured)
        {
            return new byte[] { 0x02 };
        }
        var reply = new List<byte> { 0x00 };
        for (int k = 0; k < range; k++)
        {
            ushort mask = Wire.U16(b, 5 + 2 * k);
            ushort state = 0;
            for (int j = 0; j < 16; j++)
            {
                int block = first + 16 * k + j;
                if (block >= PermalockedBlocks.Length)
                {
                    continue;
                }
                if (lockThem && (mask & (0x8000 >> j)) != 0)
                {
                    PermalockedBlocks[block] = true;
                }
                if (PermalockedBlocks[block])
                {
                    state |= (ushort)(0x8000 >> j);
                }
            }
            if (!lockThem)
            {
                Wire.Put16(reply, state);
            }
        }
        return reply.ToArray();
    }
}
