/*
 * Holds one port's index, enabled flag and state. The only constructor overwrites all three field
 * defaults through the properties, which store values unchanged and unvalidated.
 */
using Zebra.NGE.API;
internal class PortInfo
{
    private int index = 0;

    private bool isEnabled = false;

    private PORT_STATE portState = PORT_STATE.PORT_STATE_NOCHANGE;

    internal int Index
    {
        get { return index; }
        set { index = value; }
    }

    internal bool IsEnabled
    {
        get { return isEnabled; }
        set { isEnabled = value; }
    }

    internal PORT_STATE PortState
    {
        get { return portState; }
        set { portState = value; }
    }

    internal PortInfo(int m_nIndex,
        bool m_bIsEnabled,
        PORT_STATE m_ePortState)
    {
        this.PortState = m_ePortState;
        this.Index = m_nIndex;
        this.IsEnabled = m_bIsEnabled;
    }
}
