/*
 * Drives the library's NGE layer over a loopback TCP connection on which the test plays the radio:
 * Radio listens on a free port, and Link reads whole frames by their length field and writes raw
 * bytes. Most tests start a background task that reads what the library sends and answers with
 * prepared reply and ACK frames, then check what the library parsed, queued or threw. Framed
 * builds further frames with NGEUtil's own CRC, so the library's check accepts them.
 * CheckAckOutcomes tests ACK checking on packets built in memory, with no socket.
 */
using System.Net;
using System.Net.Sockets;
using Zebra.NGE.API;
using Xunit;

/// <summary>
/// The NGE layer (Commands, BinaryTX/BinaryRX, PacketProcessor, SocketPort) against a socket the
/// test plays the radio on. Frames are written out byte for byte: AA AB, type, length, payload,
/// CRC-16/CCITT-FALSE over type+length+payload.
/// </summary>
public class NgeLayerTests
{
    /// <summary>
    /// These frames are sent or compared exactly as written, so changing any byte also means
    /// recomputing the two CRC bytes at the end, or the receiver rejects the frame.
    /// </summary>
    static readonly byte[] Get17 = { 0xAA, 0xAB, 0x08, 0x02, 0x00, 0x02, 0x00, 0x11, 0x2B, 0xA1 };
    static readonly byte[] Reply17 = { 0xAA, 0xAB, 0x08, 0x11, 0x00, 0x06, 0x00, 0x11, 0x00, 0x00, 0x00, 0x04, 0x5C, 0x05 };
    static readonly byte[] AckGet = { 0xAA, 0xAB, 0x08, 0x01, 0x00, 0x03, 0x08, 0x02, 0x00, 0x73, 0xDC };
    static readonly byte[] AckSetRefused = { 0xAA, 0xAB, 0x08, 0x01, 0x00, 0x03, 0x08, 0x01, 0xF8, 0x48, 0x98 };
    static readonly byte[] Stop = { 0xAA, 0xAB, 0x08, 0x08, 0x00, 0x00, 0xA8, 0xA2 };
    static readonly byte[] Get1 = { 0xAA, 0xAB, 0x08, 0x02, 0x00, 0x02, 0x00, 0x01, 0x39, 0x90 };
    static readonly byte[] Reply1 = { 0xAA, 0xAB, 0x08, 0x11, 0x00, 0x06, 0x00, 0x01, 0x02, 0x02, 0x08, 0x0C, 0xD3, 0xF6 };
    static readonly byte[] Reply8 = { 0xAA, 0xAB, 0x08, 0x11, 0x00, 0x04, 0x00, 0x08, 0x12, 0x34, 0x93, 0x9F };
    static readonly byte[] ReplyBoardType = { 0xAA, 0xAB, 0x08, 0x11, 0x00, 0x04, 0x04, 0x1C, 0x00, 0x06, 0xB5, 0xCD };
    static readonly byte[] AckGetNvm = { 0xAA, 0xAB, 0x08, 0x01, 0x00, 0x03, 0x08, 0x04, 0x00, 0xD9, 0x7A };

    [Fact]
    public void GetParamGoesOutFramedAndTheReplyIsParsed_RefusedSetThrowsRadioStatus()
    {
        using var radio = new Radio();
        var port = new SocketPort("127.0.0.1", radio.Port, 1000);
        port.Connect();
        using var link = radio.Accept();
        var rx = new BinaryRX(port);
        var commands = new Commands(rx, new BinaryTX(port));
        try
        {
            // The radio side must already be reading before NGE_getParam writes its request; the
            // task hands back the captured frame so the exact bytes sent can be compared with
            // Get17.
            var sent = Task.Run(() => { var f = link.ReadFrame(); link.Write(Reply17); link.Write(AckGet); return f; });
            var info = new PixieModelInfo();
            commands.NGE_getParam(17, info);
            Assert.Equal(Get17, sent.Result);
            Assert.Equal(4u, info.NumOfAntennas);

            Task.Run(() => { link.ReadFrame(); link.Write(Reply8); link.Write(AckGet); });
            var fpgaVersion = new ValueObject();
            commands.NGE_getParam(8, fpgaVersion);
            Assert.Equal(0x1234u, fpgaVersion.Uint32Value);
            Task.Run(() => { link.ReadFrame(); link.Write(ReplyBoardType); link.Write(AckGetNvm); });
            var boardType = new ValueObject();
            commands.NGE_getNVMParam(CMDNVMParams.HAMXP_BOARD_TYPE, boardType);
            Assert.Equal(6u, boardType.Uint32Value);
            Task.Run(() => { link.ReadFrame(); link.Write(Framed(0x0811, 0x21, 0x10, 0x00, 0x05, 0xFF, 0xFD)); link.Write(AckGet); });
            var accelerometer = new SensorAcc();
            commands.NGE_getParam(8464, accelerometer);
            Assert.Equal((5, -3), (accelerometer.roll_measurement, accelerometer.pitch_measurement));
            Task.Run(() => { link.ReadFrame(); link.Write(Framed(0x0811, 0xE5, 0x00, 0x00, 0x01, 0x02, 0x03)); link.Write(AckGet); });
            var tagsRead = new ValueObject();
            commands.NGE_getParam(58624, tagsRead);
            Assert.Equal(0x10203u, tagsRead.Uint32Value);

            // Only an ACK is written here, with no reply frame; its refusing status must make
            // NGE_setParam throw, with the matching NGE_API_STATUS in ex.Result.
            Task.Run(() => { link.ReadFrame(); link.Write(AckSetRefused); });
            var ex = Assert.Throws<OperationFailureException>(() => commands.NGE_setParam(0x0885, new HopLogic { Hoplogic = 1 }));
            Assert.Equal(NGE_API_STATUS.NGE_RADIO_ERROR_ILLEGAL_SET_VALUE, ex.Result);
        }
        finally
        {
            // rx is disposed in finally so it is released even when an assertion fails first.
            rx.Dispose();
        }
    }

    [Fact]
    public void FrameSplitAcrossReadsIsJoined_BadCrcAndCutOffFramesAreDropped()
    {
        using var radio = new Radio();
        var port = new SocketPort("127.0.0.1", radio.Port, 1000);
        port.Connect();
        using var link = radio.Accept();
        var rx = new BinaryRX(port);
        try
        {
            byte[] badCrc = (byte[])Reply17.Clone();
            // Flipping the lowest bit of the last CRC byte makes the first frame fail its check.
            badCrc[^1] ^= 0x01;
            link.Write(badCrc);
            // AckGet is cut after five bytes and the rest follows 200 ms later, so its header must
            // be joined across two socket reads; Reply17[..8] is a frame whose declared payload
            // never arrives.
            link.Write(AckGet[..5]);
            Thread.Sleep(200);
            link.Write(AckGet[5..].Concat(Reply17[..8]).ToArray());

            // Only the ACK may come out; the bad-CRC frame before it and the cut-off frame after
            // it must leave both queues empty.
            NGE_packet_s packet = rx.DequeueNextSyncPacket(DateTime.Now);
            Assert.NotNull(packet);
            Assert.Equal(0x0801, packet.type);
            Assert.Equal(new byte[] { 0x08, 0x02, 0x00 }, packet.payload);
            Thread.Sleep(300);
            Assert.True(rx.Processor.SyncQueue.IsEmpty);
            Assert.True(rx.Processor.AsyncQueue.IsEmpty);
        }
        finally
        {
            rx.Dispose();
        }
    }

    [Fact]
    public void CheckAckOutcomes()
    {
        var util = new NGEUtil();
        // Packets are built directly, so no framing or CRC is involved in these checks.
        NGE_packet_s Frame(ushort type, params byte[] payload) => new NGE_packet_s { type = type, length = (ushort)payload.Length, payload = payload };

        Assert.Equal(NGE_API_STATUS.NGE_API_STATUS_SUCCESS, util.checkACK(8, Frame(0x0801, 0x08, 0x08, 0x00)));
        Assert.Equal(NGE_API_STATUS.NGE_API_ERROR_UNEXPECTED_PACKET, util.checkACK(8, Frame(0x0811, 0x08, 0x08, 0x00)));
        // A two-byte payload is too short for an ACK, which needs the answered command and a
        // status.
        Assert.Equal(NGE_API_STATUS.NGE_API_ERROR_RECEIVE_ACK_ERROR, util.checkACK(8, Frame(0x0801, 0x08, 0x08)));
        // The second payload byte must equal the command being checked; 0x02 against command 8 is
        // a mismatch.
        Assert.Equal(NGE_API_STATUS.NGE_API_ERROR_SER_ACK_NO_MATCH_CMD, util.checkACK(8, Frame(0x0801, 0x08, 0x02, 0x00)));
        // A non-zero status byte (0xF5 here) is returned as the matching radio error.
        Assert.Equal(NGE_API_STATUS.NGE_RADIO_ERROR_CMD_ONGOING, util.checkACK(9, Frame(0x0801, 0x08, 0x09, 0xF5)));
    }

    [Fact]
    public void FirmwareVersionProbeTakesReplyAndAckFromOneRead()
    {
        using var radio = new Radio();
        var api = new NGEApi("127.0.0.1", radio.Port, 1000);
        var device = Task.Run(() =>
        {
            using var link = radio.Accept();
            // The device task expects two frames, Stop first and then Get1, before it answers;
            // reply and ACK go out in one write, so the library must take both from one read.
            var frames = new[] { link.ReadFrame(), link.ReadFrame() };
            link.Write(Reply1.Concat(AckGet).ToArray());
            // Drains until the library closes its end or the 5 s read timeout raises IOException.
            link.ReadToEnd();
            return frames;
        });

        api.GetFirmwareVersion();
        Assert.Equal(Stop, device.Result[0]);
        Assert.Equal(Get1, device.Result[1]);
    }

    [Fact]
    public void SocketPortReadNeverThrows_EmptyOnTimeoutClearedOrDropped()
    {
        using var radio = new Radio();
        // A 100 ms read timeout lets each empty Read return quickly.
        var port = new SocketPort("127.0.0.1", radio.Port, 1000) { ReadTimeOut = 100 };
        port.Connect();
        var link = radio.Accept();

        Assert.Empty(port.Read());
        link.Write(AckGet);
        Thread.Sleep(100);
        // ClearQueue discards the ACK already received, so the next Read is empty.
        port.ClearQueue();
        Assert.Empty(port.Read());

        link.Dispose();
        // Waits at most 50 × 20 ms = 1 s for the port to see the closed peer.
        for (int i = 0; i < 50 && port.IsConnected; i++) Thread.Sleep(20);
        Assert.False(port.IsConnected);
        Assert.Empty(port.Read());
        // The test passes only if Write and Disconnect on a dropped port complete without an
        // exception.
        port.Write(Get17, 0, Get17.Length);
        port.Disconnect();
    }

    [Fact]
    public void AccessResultBeforeAnyTagReportIsDropped_ThePacketThreadGoesOn()
    {
        using var radio = new Radio();
        var api = new NGEApi("127.0.0.1", radio.Port, 1000);
        Link link = null;
        var accepted = new ManualResetEventSlim();
        // The radio answers the connect: the version get with its reply, every other command with its ACK.
        _ = Task.Run(() =>
        {
            link = radio.Accept();
            accepted.Set();
            while (true)
            {
                byte[] frame = link.ReadFrame();
                // Frames of type 08 02 with 0x01 at byte 7 get the version reply plus ACK; every
                // other command gets an ACK whose payload echoes the command's two type bytes and
                // a zero status.
                link.Write(frame[2] == 0x08 && frame[3] == 0x02 && frame[7] == 0x01 ? Reply1.Concat(AckGet).ToArray() : Framed(0x0801, frame[2], frame[3], 0x00));
            }
        });
        api.NGE_Connect();
        accepted.Wait();
        api.AccessOperationType = 11;

        // An access result arrives before any tag report and must be dropped; the following frame
        // must still come through as a GPI event, polled for up to 150 × 20 ms = 3 s.
        link.Write(Framed(0x0B0C, 0x01, 0x00));
        link.Write(Framed(0x0B08, 0x01, 0x01));
        NGE_EVENT_TYPE seen = NGE_EVENT_TYPE.NO_EVENT_SET;
        for (int i = 0; i < 150 && seen != NGE_EVENT_TYPE.GPI_EVENT; i++, Thread.Sleep(20))
            seen = api.GetNGEEvent();
        Assert.Equal(NGE_EVENT_TYPE.GPI_EVENT, seen);
        api.NGE_Disconnect();
        link.Dispose();
    }

    /// <summary>A frame written out byte for byte, closed with the CRC that NGEUtil computes.</summary>
    static byte[] Framed(ushort type, params byte[] payload)
    {
        // Two zero bytes hold the place of the CRC, which covers 4 + payload length bytes: type,
        // length and payload.
        byte[] frame = new byte[] { 0xAA, 0xAB, (byte)(type >> 8), (byte)type, (byte)(payload.Length >> 8), (byte)payload.Length }.Concat(payload).Concat(new byte[2]).ToArray();
        ushort crc = new NGEUtil().computeCRC(4 + payload.Length, frame);
        frame[^2] = (byte)(crc >> 8);
        frame[^1] = (byte)crc;
        return frame;
    }

    /// <summary>The test's end of the wire: a listener on a free localhost port.</summary>
    sealed class Radio : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public Radio() { listener.Start(); }
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public Link Accept() => new Link(listener.AcceptTcpClient());
        public void Dispose() => listener.Stop();
    }

    sealed class Link : IDisposable
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        /// <summary>
        /// NoDelay sends small frames at once; the 5000 ms read timeout makes a missing frame fail
        /// the test instead of hanging it.
        /// </summary>
        public Link(TcpClient client) { this.client = client; client.NoDelay = true; stream = client.GetStream(); stream.ReadTimeout = 5000; }

        public byte[] ReadFrame()
        {
            byte[] head = Read(6);
            // Reads the 6-byte head, then the payload length from bytes 4 and 5 plus 2 CRC bytes;
            // a length of 2 reads 4 more bytes, 10 in all.
            return head.Concat(Read(((head[4] << 8) | head[5]) + 2)).ToArray();
        }

        public void ReadToEnd()
        {
            try { while (stream.Read(new byte[64]) > 0) { } } catch (IOException) { }
        }

        public void Write(byte[] bytes) => stream.Write(bytes);

        byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            stream.ReadExactly(buffer);
            return buffer;
        }

        public void Dispose() => client.Dispose();
    }
}
