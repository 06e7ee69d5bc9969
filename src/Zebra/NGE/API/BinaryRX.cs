/*
 * Owns the receive side of a connection. The constructor wraps the port in a PacketProcessor and,
 * unless told not to, runs its RunFormatLoop on a background thread that fills the processor's
 * SyncQueue and AsyncQueue. Callers take SyncQueue packets with DequeueNextSyncPacket and
 * AsyncQueue packets with GetAsyncPacketFromQueue, both of which poll those concurrent queues.
 * Dispose stops and joins the loop thread before disconnecting the port, and leaves Processor
 * null.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;

using System.Linq;
using System.Threading;



namespace Zebra.NGE.API
{
    public class BinaryRX
    {
        #region Private Members
        private static readonly ILogger logger = LogManager.GetLogger(typeof(NGEApi));
        private BackgroundWorker m_FormatPacketesWorker;
        private BackgroundWorker m_QueuePacketsWorker;
        private IBinaryPacketLogger mBinaryPacketLogger = new BinaryPacketLogger();

        private Queue mAsyncPacketQueue = new Queue();
        private Queue mSyncPacketQueue = new Queue();

        private bool signalStopPktFormat;
        private NGEUtil util = new NGEUtil();
        private static readonly object syncLock = new object();
        private IPort PortHandle;

        public bool isInventoryRunning = false;

        internal PacketProcessor Processor;
        #endregion

        #region thread
        private const int TIMEOUT_FOR_COMPLETE_CMD = 1000;
        private Thread receiveThread;
        #endregion

        #region Constructor

        public BinaryRX(IPort connection, bool startReceiveThread = true)
        {
            PortHandle = connection;
            Processor = new PacketProcessor(connection);
            if (startReceiveThread)
            {
                receiveThread = new Thread(Processor.RunFormatLoop);
                receiveThread.IsBackground = true;
                receiveThread.Start();
            }
        }

        /// <summary>
        /// Restarts the loop only when a thread was started earlier and has since exited.
        /// RequestStart clears the stop flag first, otherwise the new RunFormatLoop would return at
        /// once. When the constructor got startReceiveThread false, receiveThread stays null and
        /// nothing is started.
        /// </summary>
        internal void EnsureFormatThreadRunning()
        {
            if(receiveThread != null && !receiveThread.IsAlive)
            {

                Processor.RequestStart();
                receiveThread = new Thread(Processor.RunFormatLoop);
                receiveThread.IsBackground = true;
                receiveThread.Start();
            }
            
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The 1000 ms limit runs from the caller's startTime, not from this call, so time spent
        /// before calling counts against it. The lock lets one caller poll at a time; polling spins
        /// without sleeping and returns null if nothing arrives in time. Exceptions are swallowed,
        /// and whatever packet was obtained is returned.
        /// </summary>
        public NGE_packet_s DequeueNextSyncPacket(System.DateTime startTime)
        {
            lock (syncLock)
            {
                NGE_packet_s packet = null;
                try
                {
                    while (packet == null)
                    {
                        if (Processor.SyncQueue != null && Processor.SyncQueue.Count > 0)
                        {
                            Processor.SyncQueue.TryDequeue(out packet);
                        }
                        //To avoid infinite dequeue process
                        if (packet == null && IsTimeOut(startTime))
                        {
                            return null;
                        }
                    }
                }
                catch
                {
                    /* Do nothing */
                }
                return packet;
            }
        }

        public void ClearSyncQueue()
        {
            if (Processor.SyncQueue != null)
            {
                Processor.SyncQueue.Clear();
            }
        }

        /// <summary>
        /// Besides dropping parsed async packets, this also calls PortHandle.ClearQueue.
        /// </summary>
        public void ClearASyncQueue()
        {
            if (Processor.AsyncQueue != null)
            {
                Processor.AsyncQueue.Clear();
            }
            PortHandle.ClearQueue();
        }

        private bool IsTimeOut(DateTime startTime)
        {
            if ((int)(DateTime.Now - startTime).TotalMilliseconds > TIMEOUT_FOR_COMPLETE_CMD)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes at most one packet; when AsyncQueue is empty it sleeps 100 ms and returns null,
        /// which paces a caller that polls in a loop.
        /// </summary>
        public NGE_packet_s GetAsyncPacketFromQueue()
        {
            NGE_packet_s packet = null;
            try
            {
                if (Processor.AsyncQueue != null && Processor.AsyncQueue.Count > 0)
                {
                    Processor.AsyncQueue.TryDequeue(out packet);
                }
                else
                {
                    Thread.Sleep(100);
                }
            }
            catch
            {
                /* Do nothing */
            }
            return packet;
        }

        /// <summary>
        /// Spins until numOfPackets packets are taken or 1000 ms pass from this call, so it may
        /// return fewer or none; a numOfPackets of zero or less returns an empty list at once.
        /// </summary>
        public List<NGE_packet_s> GetAsyncPacketFromQueue(int numOfPackets)
        {
            List<NGE_packet_s> packets = new List<NGE_packet_s>();
            NGE_packet_s packet;
            try
            {
                var startTime = DateTime.Now;
                while (packets.Count < numOfPackets)
                {
                    if (Processor.AsyncQueue.TryDequeue(out packet))
                    {
                        packets.Add(packet);
                    }
                    if (IsTimeOut(startTime))
                    {
                        break;
                    }
                }
            }
            catch
            {
                /* Do nothing */
            }
            return packets;
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// RequestStop must come before Join, because Join waits for RunFormatLoop to exit and the
        /// loop exits once it sees the flag. Errors from Join and Disconnect are swallowed so the
        /// remaining steps still run. Processor ends up null, so the queue methods above must not
        /// be called after Dispose.
        /// </summary>
        public void Dispose()
        {
            signalStopPktFormat = true;

            if (Processor != null)
            {
                Processor.RequestStop();
            }
            try
            {
                if (receiveThread != null)
                {
                    receiveThread.Join();
                }
                
            }
            catch
            {
                /*Do Nothing*/
            }



            try
            {
                PortHandle.Disconnect();
            }
            catch {
                /*Do Nothing*/
            }

            if (receiveThread != null)
            {
                receiveThread = null;
            }

            if (Processor != null)
            {
                Processor = null;
            }
        }
        #endregion
    }
}
