/*
 * Read-only typed access to an untyped ArrayList of FrequencyHopTable objects, giving its count
 * and a cast-on-read indexer.
 */
using System.Collections;
using rfid.api;

internal class FrequencyHopTableCollection
{
    internal ArrayList hopTables;

    internal FrequencyHopTableCollection()
    {
        this.hopTables = new ArrayList();
    }

    internal int Count
    {
        get
        {
            return this.hopTables.Count;
        }
    }

    internal FrequencyHopTable this[int i]
    {
        get
        {
            // The cast throws InvalidCastException if any other kind of object was put in the
            // internal list, and a bad index throws ArgumentOutOfRangeException.
            return (FrequencyHopTable)this.hopTables[i];
        }
    }
}
