/*
 * Holds one RF mode entry's parameters in internal fields set directly, with zero defaults and no
 * validation.
 */
using rfid.api;

internal class UhfC1G2RfModeEntry
{
    #region internal members

    internal uint modeId;
    internal byte drValue;
    internal byte epcHagConformance;
    internal byte spectralMaskIndicator;
    internal byte forwardLinkModulation;
    internal byte mValue;
    internal uint bdr;
    internal uint pie;
    internal uint minTari;
    internal uint maxTari;
    internal uint stepTari;

    #endregion
    public UhfC1G2RfModeEntry()
    {
    }
}
