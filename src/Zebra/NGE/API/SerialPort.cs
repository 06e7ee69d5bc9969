using System;
using System.Threading;

namespace Zebra.NGE.API
{
    /// <summary>
    /// IPort over a serial line (8 data bits, no parity, one stop bit) through System.IO.Ports. A
    /// background thread moves received bytes into a buffer that Read() takes from; the link
    /// counts as dropped when the line reports an I/O error.
    /// </summary>
    public class SerialPort : IPort
    {
        private const int DefaultTimeout = 500;
        private const int PollMs = 100;

        private readonly string portName;
        private int baudRate;
        private readonly ReceiveBuffer received = new ReceiveBuffer();
        private readonly object stateLock = new object();
        private System.IO.Ports.SerialPort serial;
        private volatile bool connected;
        private volatile int generation;

        public event EventHandler<DataEventArgs> DataReceived;

        public SerialPort(string comport, int baud)
        {
            portName = comport;
            baudRate = baud;
            ReadTimeOut = DefaultTimeout;
            WriteTimeOut = DefaultTimeout;
        }

        /// <summary>
        /// The serial ports the system lists (ports such as ptys that it does not list are not
        /// included).
        /// </summary>
        public static string[] GetAvailableCOMPorts()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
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
                if (connected)
                {
                    return;
                }
                // A line that dropped is still held open.
                if (serial != null)
                {
                    try { serial.Close(); } catch { }
                    serial.Dispose();
                    serial = null;
                }
                System.IO.Ports.SerialPort newSerial = new System.IO.Ports.SerialPort(portName, baudRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                newSerial.Handshake = System.IO.Ports.Handshake.None;
                newSerial.ReadTimeout = PollMs;
                newSerial.WriteTimeout = WriteTimeOut > 0 ? WriteTimeOut : System.IO.Ports.SerialPort.InfiniteTimeout;
                try
                {
                    newSerial.Open();
                }
                catch
                {
                    newSerial.Dispose();
                    throw;
                }
                serial = newSerial;
                received.Clear();
                connected = true;
                int myGeneration = ++generation;
                System.IO.Stream myStream = newSerial.BaseStream;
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
                generation++;
                if (serial != null)
                {
                    try { serial.Close(); } catch { }
                    serial.Dispose();
                    serial = null;
                }
                received.Clear();
            }
        }

        /// <summary>
        /// Sends the bytes before returning. On a port that is not connected nothing is sent; a
        /// write failure marks the link dropped.
        /// </summary>
        public void Write(byte[] data, int offset, int datalength)
        {
            System.IO.Ports.SerialPort s = serial;
            if (!connected || s == null)
            {
                return;
            }
            try
            {
                s.Write(data, offset, datalength);
            }
            catch (Exception)
            {
                connected = false;
            }
        }

        public void Write(string txt)
        {
            System.IO.Ports.SerialPort s = serial;
            if (!connected || s == null)
            {
                return;
            }
            try
            {
                s.Write(txt);
            }
            catch (Exception)
            {
                connected = false;
            }
        }

        public byte[] Read()
        {
            return received.Take(ReadTimeOut > 0 ? ReadTimeOut : DefaultTimeout);
        }

        public byte[] Read(int numOfBytesTORead)
        {
            return received.Take(numOfBytesTORead, ReadTimeOut > 0 ? ReadTimeOut : DefaultTimeout);
        }

        /// <summary>
        /// Changes the line speed; an open port switches at once, a closed one opens at the new
        /// speed.
        /// </summary>
        public void ProgramPort(int baudrate)
        {
            lock (stateLock)
            {
                baudRate = baudrate;
                if (serial != null && serial.IsOpen)
                {
                    serial.BaudRate = baudrate;
                }
            }
        }

        public void ClearQueue()
        {
            received.Clear();
        }

        private void ReceiveLoop(System.IO.Stream s, int myGeneration)
        {
            byte[] chunk = new byte[4096];
            while (myGeneration == generation)
            {
                int n;
                try
                {
                    n = s.Read(chunk, 0, chunk.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    break;
                }
                if (n <= 0)
                {
                    break;
                }
                received.Add(chunk, n);
                DataReceived?.Invoke(this, new DataEventArgs());
            }
            if (myGeneration == generation)
            {
                connected = false;
            }
        }
    }
}
