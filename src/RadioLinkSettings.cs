using rfid.api;

/// <summary>
/// Every field starts at zero; the constructor assigns nothing.
/// </summary>
internal class RadioLinkSettings
{
    #region internal members

    internal uint linkFrequency;
    internal byte encoding;
    internal byte pilotTone;
    internal byte dividerRatio;
    internal byte searchMode;
    internal byte session;
    internal uint minDwell;
    internal uint maxDwell;
    internal uint threshold;
    internal uint gain;
    internal uint timeout;

    #endregion
    public RadioLinkSettings()
    {
    }
}
