/*
 * Checks how EnqueueEvent treats a full queue: after 501 tag reads, another tag read and a null
 * event are both left out, while a GPI event is still added and raises the count to 502.
 */
using System.Collections.Concurrent;
using Zebra.NGE.API;
using Xunit;

public class EventQueueTests
{
    [Fact]
    public void FullQueueDropsTagReadsButKeepsOtherEvents()
    {
        var queue = new ConcurrentQueue<ReaderEvent>();
        for (int i = 0; i < 501; i++)
            queue.EnqueueEvent(new ReaderEvent { EventType = NGE_EVENT_TYPE.TAG_READ_EVENT });
        queue.EnqueueEvent(new ReaderEvent { EventType = NGE_EVENT_TYPE.TAG_READ_EVENT });
        queue.EnqueueEvent(null);
        Assert.Equal(501, queue.Count);
        queue.EnqueueEvent(new ReaderEvent { EventType = NGE_EVENT_TYPE.GPI_EVENT });
        Assert.Equal(502, queue.Count);
    }
}
