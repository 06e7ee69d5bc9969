using System.IO.Ports;
using System.Collections.Concurrent;

namespace Zebra.NGE.API
{
    internal static class ConcurrentQueueExtensions
    {
        /// <summary>
        /// Empties the queue by dequeuing until it is empty. Items added at the same time may
        /// remain.
        /// </summary>
        public static void Clear<T>(this ConcurrentQueue<T> queue)
        {
            T item;
            while (queue.TryDequeue(out item)) { }

        }
    }
}
