/*
 * Holds the index, enabled flag and PORT_STATE of one general-purpose input, all settable after
 * construction.
 */
using System;
namespace Zebra.NGE.API
{
    internal class GPI
    {
        internal GPI(int index, bool isEnabled, PORT_STATE portState)
        {
            PortState = portState;
            Index = index;
            IsEnabled = isEnabled;
        }
        internal int Index { get; set; }
        internal bool IsEnabled { get; set; }
        internal PORT_STATE PortState { get; set; }
    }
}
