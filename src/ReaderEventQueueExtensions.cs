/*
 * Bounds the backlog: once the queue holds over 500 events, for example 501, tag reads and null
 * entries are dropped, while other events still enqueue.
 */
using Zebra.NGE.API;
using System.Collections.Concurrent;

internal static class ReaderEventQueueExtensions
{
    public static void EnqueueEvent(this ConcurrentQueue<ReaderEvent> queue, ReaderEvent data)
    {
        if (queue != null && queue.Count > 500)
        {
            if ((data != null) && (data.EventType != NGE_EVENT_TYPE.TAG_READ_EVENT))
                queue.Enqueue(data);
        }
        else
            queue.Enqueue(data);
    }
}
