// Stand-in for the radio module behind a serial reader's port (test and development use only).
// This file: the parameter records an inventory or access run uses, decoded from the value bytes
// of a SET exactly as the library lays them out (Commands.formatParamToPayload). Each Parse
// returns null when the bytes do not fit the layout, and the SET is then refused.
namespace RadioModule;

/// <summary>Olio 0x401.. (one antenna step): 25 bytes.</summary>
sealed record Olio(bool Enabled, ushort TxAntenna, ushort RxAntenna, byte StopType, ushort StopValue, ushort TxPower,
    uint SelectMask, byte InventoryIndex, ulong AccessMask, ushort LinkProfile)
{
    public static Olio? Parse(byte[] v) => v.Length != 25 ? null : new Olio(v[0] != 0, Wire.U16(v, 1), Wire.U16(v, 3), v[5],
        Wire.U16(v, 6), Wire.U16(v, 8), Wire.U32(v, 10), v[14], Wire.U64(v, 15), Wire.U16(v, 23));
}

/// <summary>Inventory operation 0x201..: enable, protocol, and for protocol 1 sel, session, target, initial Q.</summary>
sealed record InventoryOp(bool Enabled, byte Protocol, byte Sel, byte Session, byte Target, byte InitQ)
{
    public static InventoryOp? Parse(byte[] v)
    {
        if (v.Length < 2)
        {
            return null;
        }
        if (v[1] == 1)
        {
            return v.Length == 6 ? new InventoryOp(v[0] != 0, 1, v[2], v[3], v[4], v[5]) : null;
        }
        if (v[1] == 3)
        {
            // Protocol 3 carries a block-write body: bank, pointer (2), count, count words.
            return v.Length >= 6 && v.Length == 6 + 2 * v[5] ? new InventoryOp(v[0] != 0, 3, 0, 0, 0, 0) : null;
        }
        return v.Length == 2 ? new InventoryOp(v[0] != 0, v[1], 0, 0, 0, 0) : null;
    }
}

/// <summary>
/// Select 0x101..: Enable 0/1 = a Gen2 Select (target, action, bank, bit pointer, bit length,
/// mask, truncate), 2 = a challenge, 3 = a brand-ID check. An empty value is a brand-ID entry
/// sent with Enable other than 3, i.e. off.
/// </summary>
sealed record SelectOp(byte Enable, byte Target, byte Action, byte Bank, ushort Pointer, byte Length, byte[] Mask, ushort BrandId)
{
    public static SelectOp? Parse(byte[] v)
    {
        if (v.Length == 0)
        {
            return new SelectOp(0, 0, 0, 0, 0, 0, Array.Empty<byte>(), 0);
        }
        switch (v[0])
        {
            case 0:
            case 1:
                if (v.Length < 7)
                {
                    return null;
                }
                int maskBytes = (v[6] + 7) / 8;
                return v.Length == 9 + maskBytes ? new SelectOp(v[0], v[1], v[2], v[3], Wire.U16(v, 4), v[6], v.AsSpan(7, maskBytes).ToArray(), 0) : null;
            case 2:
                return v.Length >= 6 && v.Length == 6 + (Wire.U16(v, 4) + 7) / 8 ? new SelectOp(2, 0, 0, 0, 0, 0, Array.Empty<byte>(), 0) : null;
            case 3:
                return v.Length == 3 ? new SelectOp(3, 0, 0, 0, 0, 0, Array.Empty<byte>(), Wire.U16(v, 1)) : null;
            default:
                return null;
        }
    }
}

/// <summary>Access operation 0x301..: enable, type, the type's body, criteria index, stop count.</summary>
sealed record AccessOp(bool Enabled, byte Type, byte[] Body, byte CriteriaIndex, ushort StopCount)
{
    public static readonly byte[] Implemented = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 11, 49, 50, 51, 52, 65 };

    /// <summary>Returns null when the layout is wrong; Type tells the caller whether it is one the stand-in runs.</summary>
    public static AccessOp? Parse(byte[] v)
    {
        if (v.Length < 5)
        {
            return null;
        }
        int bodyLength = BodyLength(v[1], v);
        if (bodyLength < 0 || v.Length != 2 + bodyLength + 3)
        {
            return null;
        }
        return new AccessOp(v[0] != 0, v[1], v.AsSpan(2, bodyLength).ToArray(), v[2 + bodyLength], Wire.U16(v, 3 + bodyLength));
    }

    private static int BodyLength(byte type, byte[] v)
    {
        switch (type)
        {
            case 0: case 9: case 10: case 50: return 0;
            case 1: return 5;                                          // bank, pointer, count, expected count
            case 2: return 5;                                          // bank, pointer, word
            case 3: return 5;                                          // password, recommission bits
            case 4: case 5: case 51: return 4;                         // lock mask+action / password
            case 6: case 11: return v.Length > 5 ? 4 + 2 * v[5] : -1;  // bank, pointer, count, words
            case 7: return 4;                                          // bank, pointer, count
            case 8: return v.Length > 6 ? 5 + 2 * v[6] : -1;           // read/lock, bank, block pointer, range, masks
            case 49: return 2;                                         // config bits
            case 52: return 1;                                         // set/reset
            case 65: return 4;                                         // read/write, persistence, control
            default: return v.Length - 5;                              // other types: taken whole, refused later
        }
    }
}

/// <summary>One filter of an access criteria entry: bank, word pointer, masks and patterns, match (1) or non-match (0).</summary>
sealed record CriteriaFilter(byte Bank, ushort WordPointer, ushort[] Mask, ushort[] Pattern, bool Match);

/// <summary>Access criteria 0x381..: enable, then up to two filters; a tag passes when every filter with words agrees.</summary>
sealed record Criteria(bool Enabled, List<CriteriaFilter> Filters)
{
    public static Criteria? Parse(byte[] v)
    {
        if (v.Length < 1)
        {
            return null;
        }
        var filters = new List<CriteriaFilter>();
        int i = 1;
        while (i < v.Length && filters.Count < 2)
        {
            if (i + 4 > v.Length)
            {
                return null;
            }
            byte bank = v[i];
            ushort pointer = Wire.U16(v, i + 1);
            int words = v[i + 3];
            i += 4;
            if (i + 4 * words + 1 > v.Length)
            {
                return null;
            }
            var mask = new ushort[words];
            var pattern = new ushort[words];
            for (int w = 0; w < words; w++)
            {
                mask[w] = Wire.U16(v, i + 2 * w);
                pattern[w] = Wire.U16(v, i + 2 * (words + w));
            }
            i += 4 * words;
            filters.Add(new CriteriaFilter(bank, pointer, mask, pattern, v[i++] != 0));
        }
        return i == v.Length ? new Criteria(v[0] != 0, filters) : null;
    }
}

/// <summary>Per-radio stop (0x0005): time in ms, olio loops, tag count, GPI stop mask and hold times; 0 = not used.</summary>
sealed record StopCondition(uint TimeMs, ushort OlioLoops, ushort TagCount, byte GpiMask)
{
    public static StopCondition? Parse(byte[] v) => v.Length != 13 ? null : new StopCondition(Wire.U32(v, 0), Wire.U16(v, 4), Wire.U16(v, 6), v[8]);
}

/// <summary>Channel 0x801..: enable, frequency in kHz, maximum power.</summary>
sealed record ChannelEntry(bool Enabled, uint FrequencyKHz, ushort MaxPower)
{
    public static ChannelEntry? Parse(byte[] v) => v.Length != 7 ? null : new ChannelEntry(v[0] != 0, Wire.U32(v, 1), Wire.U16(v, 5));
}
