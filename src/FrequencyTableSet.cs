/*
 * Plain holders for hop tables and fixed frequency lists; each count field is stored apart from
 * its list and nothing here keeps them equal.
 */
using System.Collections.Generic;

internal class FrequencyTableSet
{
    public ushort numTables;
    public List<FreqHopTable> pFreqTables = new List<FreqHopTable>();
}

internal class FreqHopTable
{
    public ushort hopTableID;
    public ushort numFreq;
    /// <summary>
    /// Unlike pFreqTables, this list is not created here and stays null until assigned; pFreqList
    /// below behaves the same way.
    /// </summary>
    public List<uint> FreqList;
}

internal class FixedFrequencyList
{
    public ushort numFreq;
    public List<uint> pFreqList;
}
