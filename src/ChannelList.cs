using System.Collections.Generic;

internal class ChannelList
{
    #region internal members

    public ChannelList()
    {

    }

    ushort channel;
    /// <summary>
    /// Starts as an empty list, not null.
    /// </summary>
    List<ushort> channels = new List<ushort>();
    #endregion
}
