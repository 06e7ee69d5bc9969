using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// A port emulator should implement this interface for the NGE APIs to invoke.
    /// </summary>
    public interface IPort
    {
        /// <summary>
        /// A port emulator must have this property to indicate how long the NGE APIs must wait to declare a timeout.
        /// </summary>
        int ReadTimeOut { get; set; }

        /// <summary>
        /// A port emulator can have this property to indicate how long the NGE APIs must wait to declare a timeout.
        /// Currently the NGE APIs doesn't use this.
        /// </summary>
        int WriteTimeOut { get; set; }

        /// <summary>
        /// Reports whether Connect has succeeded and Disconnect has not yet been called.
        /// </summary>
        bool IsConnected { get; }

        void Connect();

        void Disconnect();

        /// <summary>
        /// Only datalength bytes starting at offset are sent, so offset plus datalength must not
        /// exceed the array length.
        /// </summary>
        void Write(
            byte[] data,
            int offset,
            int datalength);

        void Write(string txt);

        /// <summary>
        /// Returns whatever data is currently available, which may be fewer bytes than a full
        /// packet.
        /// </summary>
        byte[] Read();

        /// <summary>
        /// Asks for exactly numOfBytesTORead bytes, with ReadTimeOut bounding how long the caller
        /// waits.
        /// </summary>
        byte[] Read(int numOfBytesTORead);

        /// <summary>
        /// A port emulator can have a DataReceivedevent if it has a thread (or another kind of process)
        /// waiting for data from the stream (or another kind of communication media)
        /// and if it is triggered by the data, use it to notify the NGE APIs and give the APIs the data.
        /// If the port emulator doesn't have DataReceivedevent, please disable the interrupt mode of the NGE APIs
        /// by a call of "NGE_setParam(const_paramID.NGE_API_PARAMID_INTERRUPT, const_setValues.NGE_API_INTERRUPT_DISABLE)"
        /// before "NGE_initExt()" is called.
        /// </summary>
        event EventHandler<DataEventArgs> DataReceived;

        /// <summary>
        /// A port emulator can only support a certain set of baudrates.
        /// These baudrates will be specified by the NGE APIs to read/write data.
        /// After a certain baudrate is specified, the port emulator should use this new baudrate to send/receive data.
        /// </summary>
        /// <param name="baudrate">Baudrate to read/write.</param>
        void ProgramPort(int baudrate);

        /// <summary>
        /// A port emulator may have a buffer for the RX data.
        /// It may also have another buffer for the TX data.
        /// Every time when the NGE APIs call this API, it means the communication is broken or reestablished.
        /// So it is better to clear all the buffers after this API is invoked.
        /// </summary>
        void ClearQueue();
    }
}
