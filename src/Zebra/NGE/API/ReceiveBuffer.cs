using System;
using System.Collections.Generic;
using System.Threading;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Bytes a port's receive thread has read and IPort.Read() has not taken yet. Adding, taking
    /// and clearing may happen on different threads at the same time.
    /// </summary>
    internal class ReceiveBuffer
    {
        /// <summary>
        /// Once data is there, Take waits while more keeps coming in gaps shorter than this (at
        /// most MaxGatherMs in all), so a reply and the ACK right behind it come out of one read.
        /// </summary>
        private const int GapMs = 10;
        private const int MaxGatherMs = 50;

        private readonly object sync = new object();
        private readonly List<byte> bytes = new List<byte>();

        public void Add(byte[] data, int count)
        {
            lock (sync)
            {
                for (int i = 0; i < count; i++)
                {
                    bytes.Add(data[i]);
                }
                Monitor.PulseAll(sync);
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                bytes.Clear();
            }
        }

        /// <summary>
        /// Waits up to timeoutMs for the first byte, then returns everything buffered; an empty
        /// array when nothing came.
        /// </summary>
        public byte[] Take(int timeoutMs)
        {
            lock (sync)
            {
                if (bytes.Count == 0)
                {
                    Monitor.Wait(sync, timeoutMs);
                    if (bytes.Count == 0)
                    {
                        return new byte[0];
                    }
                }
                DateTime gatherEnd = DateTime.Now.AddMilliseconds(MaxGatherMs);
                int seen;
                do
                {
                    seen = bytes.Count;
                    Monitor.Wait(sync, GapMs);
                }
                while (bytes.Count != seen && DateTime.Now < gatherEnd);
                byte[] result = bytes.ToArray();
                bytes.Clear();
                return result;
            }
        }

        /// <summary>
        /// Waits up to timeoutMs until count bytes are buffered and returns at most count of them;
        /// fewer (or none) when the time runs out.
        /// </summary>
        public byte[] Take(int count, int timeoutMs)
        {
            lock (sync)
            {
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                while (bytes.Count < count)
                {
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0)
                    {
                        break;
                    }
                    Monitor.Wait(sync, left);
                }
                int n = Math.Min(count, bytes.Count);
                byte[] result = bytes.GetRange(0, n).ToArray();
                bytes.RemoveRange(0, n);
                return result;
            }
        }
    }
}
