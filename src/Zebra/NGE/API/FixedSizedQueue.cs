/*
 * A ConcurrentQueue that, after each Enqueue through this type, drops the oldest items until Count
 * is at most Size.
 */
using System.Collections.Concurrent;

namespace Zebra.NGE.API
{
    public class FixedSizedQueue<T> : ConcurrentQueue<T>
    {
        public int Size { get; private set; }

        private readonly object syncObject = new object();

        public FixedSizedQueue(int size)
        {
            Size = size;
        }

        /// <summary>
        /// new hides the base method rather than overriding it, so enqueuing through a
        /// ConcurrentQueue&lt;T&gt; reference skips the trimming; the lock makes trims run one at a
        /// time.
        /// </summary>
        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            lock (syncObject)
            {
                while (base.Count > Size)
                {
                    T outObj;
                    base.TryDequeue(out outObj);
                }
            }
        }
    }
}
