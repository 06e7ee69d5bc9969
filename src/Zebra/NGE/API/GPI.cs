using System;
namespace Zebra.NGE.API
{
    /// <summary>
    /// Holds the index, enabled flag and state of one general-purpose input. All values are set by
    /// the caller, with no range checks.
    /// </summary>
    internal class GPI
    {
        internal GPI(int m_nIndex, bool m_bIsEnabled, PORT_STATE m_ePortState)
        {
            PortState = m_ePortState;
            Index = m_nIndex;
            IsEnabled = m_bIsEnabled;
        }
        internal int Index { get; set; }
        internal bool IsEnabled { get; set; }
        internal PORT_STATE PortState { get; set; }
    }
}
