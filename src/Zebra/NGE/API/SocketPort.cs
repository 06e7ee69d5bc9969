/*
 * Connects to a TCP host and port and moves bytes both ways. Write sends on the caller's thread,
 * while a background reader thread copies incoming bytes into a ReceiveBuffer that Read takes
 * from. A generation counter, raised on every Connect and Disconnect, lets an old reader tell that
 * its socket has been replaced, so it stops without marking the newer link dropped.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Zebra.NGE.API
{
    /// <summary>
    /// IPort over a TCP connection to host:port. A background thread moves received bytes into a
    /// buffer that Read() takes from; the link counts as dropped when the peer closes it or a
    /// socket error occurs.
    /// </summary>
    public class SocketPort : IPort
    {
        private const int DefaultTimeout = 500;

        private readonly string host;
        private readonly int portNumber;
        private readonly int connectTimeout;
        private readonly ReceiveBuffer received = new ReceiveBuffer();
        private readonly object stateLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private volatile bool connected;
        /// <summary>
        /// Each reader keeps the value current at its Connect; a mismatch means its socket is no
        /// longer the live one.
        /// </summary>
        private volatile int generation;

        public event EventHandler<DataEventArgs> DataReceived;

        /// <param name="timeout">Milliseconds Connect waits for the connection; 0 or less waits
        /// as long as the system does.</param>
        public SocketPort(string host, int port, int timeout)
        {
            this.host = host;
            this.portNumber = port;
            this.connectTimeout = timeout;
            ReadTimeOut = DefaultTimeout;
            WriteTimeOut = DefaultTimeout;
        }

        public int ReadTimeOut { get; set; }

        public int WriteTimeOut { get; set; }

        public bool IsConnected
        {
            get { return connected; }
        }

        public void Connect()
        {
            lock (stateLock)
            {
                // Calling Connect while connected does nothing, so no second socket or reader
                // thread is started.
                if (connected)
                {
                    return;
                }
                // A link that dropped still holds its old socket.
                if (client != null)
                {
                    client.Dispose();
                    client = null;
                    stream = null;
                }
                TcpClient newClient = new TcpClient();
                try
                {
                    if (connectTimeout > 0)
                    {
                        // A connection error during the wait surfaces as an AggregateException
                        // wrapping the socket error, while the untimed path throws the
                        // SocketException itself.
                        if (!newClient.ConnectAsync(host, portNumber).Wait(connectTimeout))
                        {
                            throw new TimeoutException("No connection to " + host + ":" + portNumber + " within " + connectTimeout + " ms");
                        }
                    }
                    else
                    {
                        newClient.Connect(host, portNumber);
                    }
                }
                catch
                {
                    // The half-made client is disposed before the exception passes on, leaving
                    // client null and connected false.
                    newClient.Dispose();
                    throw;
                }
                // Disabling Nagle's algorithm sends each small command frame at once instead of
                // holding it to batch with later data.
                newClient.NoDelay = true;
                client = newClient;
                stream = newClient.GetStream();
                // Clearing before connected is set keeps stale bytes from an earlier link from
                // being read as replies on this one.
                received.Clear();
                connected = true;
                // Generation and stream are captured in locals so the reader keeps working on this
                // socket even after the fields change.
                int myGeneration = ++generation;
                NetworkStream myStream = stream;
                Thread reader = new Thread(() => ReceiveLoop(myStream, myGeneration));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        public void Disconnect()
        {
            lock (stateLock)
            {
                connected = false;
                // Raising generation before closing makes the old reader, whose blocked Read fails
                // once the socket closes, leave connected alone if a new Connect has already
                // happened.
                generation++;
                if (client != null)
                {
                    try { client.Client.Shutdown(SocketShutdown.Both); } catch { }
                    client.Dispose();
                    client = null;
                    stream = null;
                }
                received.Clear();
            }
        }

        /// <summary>
        /// Sends the bytes before returning. On a port that is not connected nothing is sent; a
        /// send failure marks the link dropped.
        /// </summary>
        public void Write(byte[] data, int offset, int datalength)
        {
            NetworkStream s = stream;
            if (!connected || s == null)
            {
                return;
            }
            try
            {
                // The timeout is applied on every write, so a change to WriteTimeOut takes effect
                // on the next send; 0 or less means no limit.
                s.WriteTimeout = WriteTimeOut > 0 ? WriteTimeOut : Timeout.Infinite;
                s.Write(data, offset, datalength);
            }
            catch (Exception)
            {
                // A failed send raises nothing to the caller; IsConnected turning false is the
                // only sign.
                connected = false;
            }
        }

        public void Write(string txt)
        {
            // ASCII encoding turns any non-ASCII character into '?'.
            byte[] data = Encoding.ASCII.GetBytes(txt);
            Write(data, 0, data.Length);
        }

        public byte[] Read()
        {
            // Returns an empty array if nothing arrives within ReadTimeOut, 500 ms by default or
            // when the setting is 0 or less.
            return received.Take(ReadTimeOut > 0 ? ReadTimeOut : DefaultTimeout);
        }

        public byte[] Read(int numOfBytesTORead)
        {
            // Returns fewer than the requested count, or none, when the timeout runs out first.
            return received.Take(numOfBytesTORead, ReadTimeOut > 0 ? ReadTimeOut : DefaultTimeout);
        }

        /// <summary>
        /// A TCP link has no line speed, so there is nothing to change.
        /// </summary>
        public void ProgramPort(int baudrate)
        {
        }

        public void ClearQueue()
        {
            received.Clear();
        }

        private void ReceiveLoop(NetworkStream s, int myGeneration)
        {
            byte[] chunk = new byte[4096];
            while (true)
            {
                int n;
                try
                {
                    n = s.Read(chunk, 0, chunk.Length);
                }
                catch (Exception)
                {
                    n = 0;
                }
                // A zero-byte read means the peer closed the connection. A generation mismatch
                // means Disconnect or a new Connect came in, so these bytes are dropped rather
                // than mixed into the new link's buffer.
                if (n <= 0 || myGeneration != generation)
                {
                    break;
                }
                received.Add(chunk, n);
                DataReceived?.Invoke(this, new DataEventArgs());
            }
            // Only the reader of the current connection marks the link dropped.
            if (myGeneration == generation)
            {
                connected = false;
            }
        }
    }
}
