using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Raised by a port when received bytes have been buffered; the bytes themselves are taken
    /// with IPort.Read().
    /// </summary>
    public class DataEventArgs : EventArgs
    {
    }
}
