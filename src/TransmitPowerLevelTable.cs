/*
 * Holds a ushort power value count and a list of power values.
 */
using System.Collections.Generic;

internal class TransmitPowerLevelTable
{
    #region internal members

    public TransmitPowerLevelTable()
    {

    }

    ushort numValues;
    List<ushort> powerValues = new List<ushort>();
    #endregion
}
