namespace Zebra.NGE.API
{
    /// <summary>
    /// The buffer-full warning carries no data beyond its event type.
    /// </summary>
    public class BufferFullWarningEventData
    {
        internal BufferFullWarningEventData() { }
    }
}
