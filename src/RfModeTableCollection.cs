/*
 * Wraps an untyped ArrayList; the indexer casts on read, so a non-RFModeTable element fails only
 * when fetched.
 */
using System.Collections;
using rfid.api;

internal class RfModeTableCollection
{
    #region internals

    internal RfModeTableCollection()
    {
        modeTables = new ArrayList();
    }

    internal ArrayList modeTables;

    internal int Count
    {
        get { return modeTables.Count; }
    }

    internal RFModeTable this[int index]
    {
        get { return (RFModeTable)modeTables[index]; }
    }

    #endregion
}
