/*
 * Each test opens its own connection, runs one job through the public RFIDReader API and checks
 * results, events or buffered tags. It also checks how bad input is refused. Refusals come in two
 * kinds. InvalidUsageException is for bad arguments. OperationFailureException carries an
 * RFIDResults code, which Refusal extracts for comparison. Events arrive on other threads, so they
 * are gathered in concurrent queues and waited for with Until. Handlers must be attached before
 * the job starts, or early events are lost.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using rfid.api;
using Xunit;

/// <summary>
/// Every network-reader job once, end to end: RFIDReader("localhost", …) → RfidReaderApi →
/// RfidNativeMethods → the native library stand-in (stubs/rfidapi32pc), which simulates a fresh
/// 4-port reader per connect (antennas 1–3 attached, port 4 empty, GPO n wired to GPI n) with six
/// tags. Each test also makes one mistake the job's code checks for.
/// </summary>
public class NetworkReaderJobTests
{
    /// <summary>
    /// Per the prefilter test, T1 to T5 share a prefix whose first two bytes are 30 08; T6 starts
    /// with E2 00.
    /// </summary>
    private const string T1 = "300833B2DDD9014000000001", T2 = "300833B2DDD9014000000002", T3 = "300833B2DDD9014000000003",
        T4 = "300833B2DDD9014000000004", T5 = "300833B2DDD9014000000005", T6 = "E20047153960642110902718";

    private static RFIDReader Open()
    {
        // Every test gets a new connection, so settings changed in one test do not carry into the
        // next.
        var reader = new RFIDReader("localhost", 5084, 2000);
        reader.Connect();
        return reader;
    }

    /// <summary>
    /// The reader is disconnected only when it is still connected, so a job that disconnects itself
    /// or loses the link does not cause a second Disconnect.
    /// </summary>
    private static void Job(Action<RFIDReader> job)
    {
        var reader = Open();
        try { job(reader); }
        finally { if (reader.IsConnected) reader.Disconnect(); }
    }

    /// <summary>
    /// After 5000 ms the assertion fails, so a missing event fails the test instead of hanging it.
    /// </summary>
    private static void Until(Func<bool> done) => Assert.True(SpinWait.SpinUntil(done, 5000));

    private static RFIDResults Refusal(Action call) => Assert.Throws<OperationFailureException>(call).Result;

    /// <summary>
    /// AttachTagDataWithReadEvent is set so that ReadNotify carries TagData. Events without tag
    /// data are skipped, so the queue holds only tags.
    /// </summary>
    private static ConcurrentQueue<TagData> Reads(RFIDReader reader)
    {
        var reads = new ConcurrentQueue<TagData>();
        reader.Events.AttachTagDataWithReadEvent = true;
        reader.Events.ReadNotify += (s, e) => { if (e.ReadEventData.TagData != null) reads.Enqueue(e.ReadEventData.TagData); };
        return reads;
    }

    private static ConcurrentQueue<Events.StatusEventData> Statuses(RFIDReader reader)
    {
        var statuses = new ConcurrentQueue<Events.StatusEventData>();
        reader.Events.StatusNotify += (s, e) => statuses.Enqueue(e.StatusEventData);
        return statuses;
    }

    private static bool Has(ConcurrentQueue<Events.StatusEventData> statuses, Events.STATUS_EVENT_TYPE type) =>
        statuses.Any(s => s.StatusEventType == type);

    private static Events.StatusEventData First(ConcurrentQueue<Events.StatusEventData> statuses, Events.STATUS_EVENT_TYPE type) =>
        statuses.First(s => s.StatusEventType == type);

    /// <summary>
    /// Limits an operation to the listed antenna ports. Ports are numbered from 1, so On(5) names a
    /// port that this 4-port reader lacks.
    /// </summary>
    private static AntennaInfo On(params ushort[] antennas) => new AntennaInfo(antennas);

    [Fact]
    public void ConnectReconnectAndDisconnect()
    {
        // The .invalid top-level domain is reserved and never resolves, so Connect fails with a
        // resolve error and the reader stays disconnected.
        var unknown = new RFIDReader("no-such-host.invalid", 5084, 1000);
        Assert.Equal(RFIDResults.RFID_COMM_RESOLVE_ERROR, Refusal(unknown.Connect));
        Assert.False(unknown.IsConnected);

        var reader = Open();
        Assert.True(reader.IsConnected);
        // A second Connect on a connected reader is refused with InvalidUsageException, and the
        // existing link stays up.
        Assert.Throws<InvalidUsageException>(reader.Connect);
        Assert.True(reader.IsConnected);
        reader.Reconnect();
        Assert.True(reader.IsConnected);
        reader.Disconnect();
        Assert.False(reader.IsConnected);
    }

    [Fact]
    public void AcceptedConnectionWorksAndReportsTheLostLink()
    {
        // Port 0 lets the system pick a free port. The TcpClient plays the device end and the
        // accepted socket goes to RFIDReader. The listener stops after the one accept because no
        // other connection is needed.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using var readerSide = new TcpClient();
        readerSide.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        using var socket = listener.AcceptSocket();
        listener.Stop();
        // A null socket is refused with RFID_INVALID_SOCKET.
        Assert.Equal(RFIDResults.RFID_INVALID_SOCKET, Refusal(() => new RFIDReader().AcceptConnection(null)));

        var reader = new RFIDReader();
        reader.AcceptConnection(socket);
        var statuses = Statuses(reader);
        // Disconnect events are enabled after the status handler is attached. Closing the device
        // end then shows up as a DISCONNECTION_EVENT of type CONNECTION_LOST, and IsConnected
        // turns false.
        reader.Events.NotifyReaderDisconnectEvent = true;
        Assert.True(reader.IsConnected);
        // HostName comes from the accepted socket's remote end, the loopback address. The
        // capabilities arrive over that same socket.
        Assert.Equal("127.0.0.1", reader.HostName);
        Assert.Equal(4, reader.ReaderCapabilities.NumAntennaSupported);

        readerSide.Close();
        Until(() => Has(statuses, Events.STATUS_EVENT_TYPE.DISCONNECTION_EVENT));
        Assert.Equal(DISCONNECTION_EVENT_TYPE.CONNECTION_LOST, First(statuses, Events.STATUS_EVENT_TYPE.DISCONNECTION_EVENT).DisconnectionEventData.DisconnectEventInfo);
        Assert.False(reader.IsConnected);
    }

    [Fact]
    public void CapabilitiesAndVersionDescribeTheReader() => Job(reader =>
    {
        var caps = reader.ReaderCapabilities;
        Assert.Equal("Simulated fixed reader, 4 ports", caps.ModelName);
        Assert.Equal((4, 4, 4), (caps.NumAntennaSupported, caps.NumGPIPorts, caps.NumGPOPorts));
        Assert.Equal(216, caps.TransmitPowerLevelValues.Length);
        Assert.Equal(7, caps.ReceiveSensitivityValues.Length);
        Assert.Equal(50, caps.FrequencyHopInfo[0].FrequencyHopValues.Length);
        Assert.True(caps.RFModes[0].Length > 1);
        Assert.True(caps.IsTagLocationingSupported && caps.IsNXPCommandSupported && caps.IsFujitsuCommandSupported && caps.IsZoneSuppported && caps.IsTagMovingStationarySupported);
        // Only the prefix of the version string is fixed; the rest follows the .NET DLL label.
        Assert.StartsWith("5.5.0.0, .NET DLL: ", reader.VersionInfo.Version);

        Assert.Equal(4, reader.Config.Antennas.Length);
    });

    [Fact]
    public void AntennaSettingsAreKeptPerPort() => Job(reader =>
    {
        // Antennas is indexed by port number, so Antennas[2] is port 2 and Antennas[4] is the last
        // of the four ports.
        var antenna = reader.Config.Antennas[2];
        // The Config arguments are, in order, receive sensitivity index, transmit power index and
        // transmit frequency index, as the assertion reads them back.
        antenna.SetConfig(new Antennas.Config(1, 150, 1));
        var config = antenna.GetConfig();
        Assert.Equal((1, 150, 1), (config.ReceiveSensitivityIndex, config.TransmitPowerIndex, config.TransmitFrequencyIndex));

        var rf = antenna.GetRfConfig();
        rf.TransmitPowerIndex = 100;
        antenna.SetRfConfig(rf);
        Assert.Equal(100, antenna.GetRfConfig().TransmitPowerIndex);

        antenna.SetRFMode(new Antennas.RFMode(1, 12500));
        Assert.Equal((1u, 12500u), (antenna.GetRFMode().TableIndex, antenna.GetRFMode().Tari));

        var singulation = antenna.GetSingulationControl();
        singulation.Session = SESSION.SESSION_S2;
        singulation.TagPopulation = 64;
        antenna.SetSingulationControl(singulation);
        Assert.Equal((SESSION.SESSION_S2, (ushort)64), (antenna.GetSingulationControl().Session, antenna.GetSingulationControl().TagPopulation));
        // Port 1 still reports session S0, which shows that the S2 set on port 2 is stored for
        // that port only.
        Assert.Equal(SESSION.SESSION_S0, reader.Config.Antennas[1].GetSingulationControl().Session);

        Assert.True(reader.Config.Antennas[1].GetPhysicalProperties().IsConnected);
        Assert.False(reader.Config.Antennas[4].GetPhysicalProperties().IsConnected);

        // Setters called on the whole collection apply to every port. Ports 1 and 4 are checked,
        // so the port without an antenna is updated too.
        reader.Config.Antennas.SetConfig(new Antennas.Config(2, 120, 1));
        reader.Config.Antennas.SetRFMode(new Antennas.RFMode(2, 0));
        Assert.All(new[] { 1, 4 }, i => Assert.Equal((120, 2u), (reader.Config.Antennas[i].GetConfig().TransmitPowerIndex, reader.Config.Antennas[i].GetRFMode().TableIndex)));

        // A null config is refused with InvalidUsageException, not with an
        // OperationFailureException carrying a result code.
        Assert.Throws<InvalidUsageException>(() => antenna.SetRfConfig(null));
    });

    [Fact]
    public void GpoDrivesTheWiredGpiAndRaisesAGpiEvent() => Job(reader =>
    {
        var statuses = Statuses(reader);
        // Both the event flag and GPI 2's Enable must be set before GPO 2 is driven, or the GPI
        // event raised by that change is not seen.
        reader.Events.NotifyGPIEvent = true;
        reader.Config.GPI[2].Enable = true;
        Assert.True(reader.Config.GPI[2].IsEnabled);

        // GPO 2 is wired to GPI 2, so setting it TRUE makes GPI 2 read HIGH and raises a GPI event
        // with port 2 and value true.
        reader.Config.GPO[2].PortState = GPOs.GPO_PORT_STATE.TRUE;
        Assert.Equal(GPOs.GPO_PORT_STATE.TRUE, reader.Config.GPO[2].PortState);
        Assert.Equal(GPIs.GPI_PORT_STATE.GPI_PORT_STATE_HIGH, reader.Config.GPI[2].PortState);
        Until(() => Has(statuses, Events.STATUS_EVENT_TYPE.GPI_EVENT));
        var gpi = First(statuses, Events.STATUS_EVENT_TYPE.GPI_EVENT).GPIEventData;
        Assert.Equal((2, true), (gpi.PortNumber, gpi.GPIEvent));

        // A disabled GPI reads UNKNOWN. GPO[5] is refused because the reader has four GPO ports.
        reader.Config.GPI[3].Enable = false;
        Assert.Equal(GPIs.GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN, reader.Config.GPI[3].PortState);
        Assert.Throws<InvalidUsageException>(() => reader.Config.GPO[5]);
    });

    [Fact]
    public void ReaderWideSettings() => Job(reader =>
    {
        var config = reader.Config;
        config.DutyCycleIndex = 2;
        Assert.Equal(2, config.DutyCycleIndex);
        // Index 40 is refused with InvalidUsageException, and the stored value stays 2.
        Assert.Throws<InvalidUsageException>(() => config.DutyCycleIndex = 40);

        config.RadioPowerState = RADIO_POWER_STATE.OFF;
        Assert.Equal(RADIO_POWER_STATE.OFF, config.RadioPowerState);
        config.RadioPowerState = RADIO_POWER_STATE.ON;

        var temperature = config.TemperatureStatus;
        Assert.True(temperature.PATemperature > temperature.AmbientTemperature && temperature.AmbientTemperature > 0);
        // The fixed reader has no sled battery, so reading SledBatteryLevel fails with
        // RFID_READER_FUNCTION_UNSUPPORTED.
        Assert.Equal(RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED, Refusal(() => _ = config.SledBatteryLevel));

        config.TraceLevel = TRACE_LEVEL.TRACE_LEVEL_ERROR;
        Assert.Equal(TRACE_LEVEL.TRACE_LEVEL_ERROR, config.TraceLevel);
        config.SetDebugMask("FF", 0);
        // The two-digit mask "FF" is accepted; the three-digit mask "FFF" is refused.
        Assert.Throws<InvalidUsageException>(() => config.SetDebugMask("FFF", 0));
    });

    [Fact]
    public void TagStorageFactoryResetAndSavedConfig() => Job(reader =>
    {
        var config = reader.Config;
        // The assertion reads the first argument back as MaxTagCount, the second as
        // MaxSizeMemoryBank and the last as EnableAccessReports.
        config.SetTagStorageSettings(new TagStorageSettings(1000, 32, 12, TAG_FIELD.ALL_TAG_FIELDS, true));
        var stored = config.GetTagStorageSettings();
        Assert.Equal((1000u, 32u, true), (stored.MaxTagCount, stored.MaxSizeMemoryBank, stored.EnableAccessReports));
        Assert.Throws<InvalidUsageException>(() => config.SetTagStorageSettings(null));

        config.DutyCycleIndex = 3;
        // The reset returns DutyCycleIndex from 3 to 0, which shows that earlier settings do not
        // survive a reset.
        config.ResetFactoryDefaults();
        Assert.Equal(0, config.DutyCycleIndex);
        config.SaveLlrpConfig();
        Assert.True(config.GetSaveLlrpConfigStatus());
    });

    [Fact]
    public void PreFilterSelectsTagsOnItsAntenna() => Job(reader =>
    {
        var reads = Reads(reader);
        // BitOffset 32 skips the CRC and PC words of the EPC bank, so the 16-bit pattern 30 08 is
        // compared with the first two EPC bytes. T1 to T5 start with 3008 and T6 with E200, so
        // SELECT_NOT_UNSELECT keeps T6 out of the inventory on antenna 3.
        var filter = new PreFilters.PreFilter
        {
            AntennaID = 3, MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC, BitOffset = 32,
            TagPattern = new byte[] { 0x30, 0x08 }, TagPatternBitCount = 16, FilterAction = FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE,
        };
        filter.StateUnawareAction.Action = STATE_UNAWARE_ACTION.STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT;
        reader.Actions.PreFilters.Add(filter);
        Assert.Equal(1, reader.Actions.PreFilters.Length);

        reader.Actions.Inventory.Perform(null, null, On(3));
        // The test waits for three reads of T5 so that several inventory rounds have passed before
        // it checks that T6 was never reported.
        Until(() => reads.Count(t => t.TagID == T5) >= 3);
        reader.Actions.Inventory.Stop();
        Assert.DoesNotContain(reads, t => t.TagID == T6);

        reader.Actions.PreFilters.DeleteAll();
        Assert.Equal(0, reader.Actions.PreFilters.Length);
        // A zero-bit pattern is refused with InvalidUsageException when the filter is added.
        filter.TagPatternBitCount = 0;
        Assert.Throws<InvalidUsageException>(() => reader.Actions.PreFilters.Add(filter));
    });

    [Fact]
    public void ZoneInventoryNamesTheZoneOfEachTag() => Job(reader =>
    {
        var reads = Reads(reader);
        // Zone 7 is named "dock" and covers antenna 2 only. The sequence then runs a C1G2
        // inventory in that zone.
        reader.Config.Zones.Add(7, "dock", new[] { new rfid.api.AntennaConfig(2) });
        var sequence = new ZoneSequence();
        sequence.ZoneInfoList.Add(new ZoneSequence.ZoneInfo(7, null, OPERATION_QUALIFER.C1G2_OPERATION));

        reader.Actions.Inventory.Perform(sequence);
        Until(() => reads.Any(t => t.TagID == T3));
        reader.Actions.Inventory.Stop();
        // Every tag read in the zone carries the zone's name and was seen on antenna 2.
        Assert.All(reads, t => Assert.Equal(("dock", (ushort)2), (t.TagZoneInfo.ZoneName, t.AntennaID)));

        reader.Config.Zones.Delete(7);
        // After the zone is deleted, running the same sequence fails with
        // RFID_API_ZONE_ID_NOT_FOUND.
        Assert.Equal(RFIDResults.RFID_API_ZONE_ID_NOT_FOUND, Refusal(() => reader.Actions.Inventory.Perform(sequence)));
    });

    [Fact]
    public void InventoryFillsTheTagBufferAndReportsStatusEvents() => Job(reader =>
    {
        var statuses = Statuses(reader);
        reader.Events.NotifyInventoryStartEvent = reader.Events.NotifyInventoryStopEvent = reader.Events.NotifyAntennaEvent = true;

        reader.Actions.Inventory.Perform();
        var tags = new List<TagData>();
        Until(() =>
        {
            // GetReadTags returns null when the buffer is empty, hence the fallback to an empty
            // list. Tags are read more than once, so completion is judged by six distinct IDs.
            tags.AddRange(reader.Actions.GetReadTags(100) ?? []);
            return tags.Select(t => t.TagID).Distinct().Count() == 6;
        });
        reader.Actions.Inventory.Stop();
        // Stop events are checked only after Stop. The antenna event reports port 4, where no
        // antenna is attached, as disconnected.
        Until(() => Has(statuses, Events.STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT) && Has(statuses, Events.STATUS_EVENT_TYPE.ANTENNA_EVENT));
        Assert.True(Has(statuses, Events.STATUS_EVENT_TYPE.INVENTORY_START_EVENT));
        var antenna = First(statuses, Events.STATUS_EVENT_TYPE.ANTENNA_EVENT).AntennaEventData;
        Assert.Equal((4, ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED), (antenna.AntennaID, antenna.AntennaEvent));
        // The sorted distinct IDs must be exactly the six known tags, with the 30-prefixed IDs
        // ordered before T6.
        Assert.Equal(new[] { T1, T2, T3, T4, T5, T6 }, tags.Select(t => t.TagID).Distinct().Order());

        // A short second inventory refills the buffer. PurgeTags then empties it, so GetReadTags
        // returns null.
        reader.Actions.Inventory.Perform();
        Thread.Sleep(150);
        reader.Actions.Inventory.Stop();
        Assert.True(reader.Actions.PurgeTags());
        Assert.Null(reader.Actions.GetReadTags(100));

        var reads = Reads(reader);
        // Each of the six tags is reported through ReadNotify as TAG_STATIONARY.
        reader.Actions.GetstationaryTags();
        Until(() => reads.Count >= 6);
        Assert.All(reads, t => Assert.Equal(TAG_EVENT.TAG_STATIONARY, t.TagEvent));
        reader.Actions.Inventory.Stop();    // nothing running: no error
        // Port 5 does not exist on this reader, so the inventory is refused before it starts.
        Assert.Throws<InvalidUsageException>(() => reader.Actions.Inventory.Perform(null, null, On(5)));
    });

    [Fact]
    public void TagAccessCommandsWorkOnTheTagsMemory() => Job(reader =>
    {
        var access = reader.Actions.TagAccess;
        // This window covers user-memory bytes 4 to 7. Writing 01020304 at byte 4 fills it;
        // writing 0909 at byte 6 gives 01020909; erasing 2 bytes at byte 4 gives 00000909.
        var user = new TagAccess.ReadAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 4, ByteCount = 4 };
        access.WriteWait(T1, new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 4, WriteData = new byte[] { 1, 2, 3, 4 }, WriteDataLength = 4 }, null);
        Assert.Equal("01020304", access.ReadWait(T1, user, null).MemoryBankData);
        access.BlockWriteWait(T1, new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 6, WriteData = new byte[] { 9, 9 }, WriteDataLength = 2 }, null);
        Assert.Equal("01020909", access.ReadWait(T1, user, null).MemoryBankData);
        access.BlockEraseWait(T1, new TagAccess.BlockEraseAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 4, ByteCount = 2 }, null);
        Assert.Equal("00000909", access.ReadWait(T1, user, null).MemoryBankData);

        // access password, then lock user memory: writable only with the password
        access.WriteAccessPasswordWait(T1, new TagAccess.WriteSpecificFieldAccessParams { WriteData = new byte[] { 0, 0, 0, 0x42 }, WriteDataLength = 4 }, null);
        // The password 0x42 was written above as the big-endian bytes 00 00 00 42. LockPrivilege
        // is indexed by LOCK_DATA_FIELD, and only the user-memory entry is set.
        var lockUser = new TagAccess.LockAccessParams { AccessPassword = 0x42 };
        lockUser.LockPrivilege[(int)LOCK_DATA_FIELD.LOCK_USER_MEMORY] = LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE;
        access.LockWait(T1, lockUser, null);
        var write = new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, WriteData = new byte[] { 7, 7 }, WriteDataLength = 2 };
        // The write has no ByteOffset, so it goes to byte 0. It fails while no access password is
        // given and succeeds once 0x42 is set.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Refusal(() => access.WriteWait(T1, write, null)));
        write.AccessPassword = 0x42;
        access.WriteWait(T1, write, null);

        // With ReadLock true, mask C0 is applied. With ReadLock false and ByteCount 2, the same
        // call reads the lock state back as C000.
        var permalock = new TagAccess.BlockPermalockAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, AccessPassword = 0x42, ReadLock = true, Mask = new byte[] { 0xC0 }, MaskLength = 1 };
        access.BlockPermalockWait(T1, permalock, null);
        permalock.ReadLock = false;
        permalock.ByteCount = 2;
        Assert.Equal("C000", access.BlockPermalockWait(T1, permalock, null).MemoryBankData);

        // After the write, T4 must be addressed by its new ID. The EPC-bank read includes the CRC
        // and PC words before the EPC, hence EndsWith.
        access.WriteTagIDWait(T4, new TagAccess.WriteSpecificFieldAccessParams { WriteData = Convert.FromHexString("300833B2DDD9014000000044"), WriteDataLength = 12 }, null);
        Assert.EndsWith("300833B2DDD9014000000044", access.ReadWait("300833B2DDD9014000000044", new TagAccess.ReadAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC }, null).MemoryBankData);

        // The kill password 0x00001001 is written as four big-endian bytes, so KillWait with
        // 0x1001 succeeds. The killed tag can then no longer be found.
        access.WriteKillPasswordWait(T2, new TagAccess.WriteSpecificFieldAccessParams { WriteData = new byte[] { 0, 0, 0x10, 0x01 }, WriteDataLength = 4 }, null);
        access.KillWait(T2, new TagAccess.KillAccessParams { KillPassword = 0x1001 }, null);
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_NOT_FOUND, Refusal(() => access.ReadWait(T2, user, null)));

        // Recommissioning with RECOMMISSION_DISABLE_USER_MEMORY makes the same user-memory read
        // fail with a memory overrun.
        access.RecommisionWait(T5, new TagAccess.RecommisionAccessParams { KillPassword = 0x87654321, OpCode = RECOMMISSION_OPERATION_CODE.RECOMMISSION_DISABLE_USER_MEMORY }, null);
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR, Refusal(() => access.ReadWait(T5, user, null)));

        // no tag named: every tag in the field, each result a read event
        var reads = Reads(reader);
        access.ReadEvent(new TagAccess.ReadAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_TID, ByteCount = 4 }, null, null);
        uint success = 0, failure = 0;
        access.GetLastAccessResult(ref success, ref failure);
        // Six tags less the killed T2 leaves five in the field, so five successes and no failures
        // are expected.
        Assert.Equal((5u, 0u), (success, failure));
        Until(() => reads.Count >= 5);
        // Each result holds the first four TID bytes, E20FF001, with opcode ACCESS_OPERATION_READ.
        Assert.All(reads, t => Assert.Equal(("E20FF001", ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ), (t.MemoryBankData, t.OpCode)));

        Assert.Throws<InvalidUsageException>(() => access.ReadWait("", user, null));
    });

    [Fact]
    public void AccessSequenceRunsItsOperationsOnEveryTag() => Job(reader =>
    {
        var reads = Reads(reader);
        // Two operations are added and then deleted. Adding the read again leaves a sequence of
        // length 1 that holds only that read.
        var sequence = reader.Actions.TagAccess.OperationSequence;
        var read = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ };
        read.ReadAccessParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
        // Offset 4 skips the CRC and PC words, and 12 bytes cover the whole EPC. The data read
        // therefore equals the tag ID, which the assertion after StopSequence checks.
        read.ReadAccessParams.ByteOffset = 4;
        read.ReadAccessParams.ByteCount = 12;
        var tid = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ };
        tid.ReadAccessParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_TID;
        tid.ReadAccessParams.ByteCount = 4;
        sequence.Add(read);
        sequence.Add(tid);
        sequence.DeleteAll();
        sequence.Add(read);
        Assert.Equal(1, sequence.Length);

        sequence.PerformSequence();
        Until(() => reads.Select(t => t.TagID).Distinct().Count() == 6);
        sequence.StopSequence();
        Assert.All(reads, t => Assert.Equal(t.TagID, t.MemoryBankData));
        uint success = 0, failure = 0;
        reader.Actions.TagAccess.GetLastAccessResult(ref success, ref failure);
        // The sequence may run several rounds before StopSequence, so at least six successes are
        // expected rather than exactly six.
        Assert.True(success >= 6 && failure == 0);

        sequence.DeleteAll();
        // Indexing the emptied sequence throws InvalidUsageException.
        Assert.Throws<InvalidUsageException>(() => sequence[0]);
    });

    [Fact]
    public void EasScanAlarmsAndBrandCheckMarksTheBrand() => Job(reader =>
    {
        var statuses = Statuses(reader);
        reader.Events.NotifyEASAlarmEvent = true;
        var nxp = reader.Actions.TagAccess.NXP;
        // EAS is set on T1 only, and the scan is limited to antenna 1, so the alarm event reports
        // antenna 1.
        nxp.SetEASWait(T1, new NXP.SetEASParams { SetEAS = true }, null);
        nxp.PerformEASScan(null, On(1));
        Until(() => Has(statuses, Events.STATUS_EVENT_TYPE.NXP_EAS_ALARM_EVENT));
        nxp.StopEASScan();
        Assert.Equal(1, First(statuses, Events.STATUS_EVENT_TYPE.NXP_EAS_ALARM_EVENT).NXPEASAlarmEventData.AntennaID);
        Assert.Throws<InvalidUsageException>(() => nxp.SetEASWait("", new NXP.SetEASParams(), null));

        var reads = Reads(reader);
        // The brand check covers antennas 1 and 2. The test waits until T1, T2 and T3 have all
        // been reported, so that T1 has been checked, and then expects only T2 and T3 to be marked
        // brand-valid.
        reader.Actions.BrandIdChk.Perform(null, null, On(1, 2), 0x1D42);
        Until(() => reads.Any(t => t.TagID == T3) && reads.Any(t => t.TagID == T1) && reads.Any(t => t.TagID == T2));
        reader.Actions.BrandIdChk.Stop();
        Assert.Equal(new[] { T2, T3 }, reads.Where(t => t.BrandValid == 1).Select(t => t.TagID).Distinct().Order());
    });

    [Fact]
    public void NxpAndImpinjTagCommands() => Job(reader =>
    {
        var nxp = reader.Actions.TagAccess.NXP;
        // The result holds the config word after the change: 0x0012 here, from a change word of
        // 0x0010.
        var changed = nxp.ChangeConfigWait(T3, new NXP.ChangeConfigParams { AccessPassword = 0x12345678, NXPChangeConfigWord = 0x0010 }, null);
        Assert.Equal(0x0012, changed.AccessOperationResult.NXPChangeConfigResult.ConfigWord);
        nxp.ReadProtectWait(T3, new NXP.ReadProtectParams { AccessPassword = 0x12345678 }, null);
        var tid = new TagAccess.ReadAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_TID, ByteCount = 4 };
        // Read protection blocks the TID read. ResetReadProtectEvent names no tag, and afterwards
        // the TID reads E20FF001 again.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Refusal(() => reader.Actions.TagAccess.ReadWait(T3, tid, null)));
        nxp.ResetReadProtectEvent(new NXP.ResetReadProtectParams { AccessPassword = 0x12345678 }, null);
        Assert.Equal("E20FF001", reader.Actions.TagAccess.ReadWait(T3, tid, null).MemoryBankData);

        var impinj = reader.Actions.TagAccess.Impinj;
        // The control data 0x4000 is written with QTPersist and read back with the same password.
        // Password 1 fails with RFID_ACCESS_TAG_PASSWORD_ERROR, and null params are refused.
        impinj.QTWriteWait(T3, new Impinj.QTWriteAccessParams { AccessPassword = 0x12345678, QTControlData = 0x4000, QTPersist = true }, null);
        Assert.Equal(0x4000, impinj.QTReadWait(T3, new Impinj.QTReadAccessParams { AccessPassword = 0x12345678 }, null).AccessOperationResult.ImpinjQTData.ControlData);
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_PASSWORD_ERROR, Refusal(() => impinj.QTReadWait(T3, new Impinj.QTReadAccessParams { AccessPassword = 1 }, null)));
        Assert.Throws<InvalidUsageException>(() => impinj.QTReadWait(T3, null, null));
    });

    [Fact]
    public void FujitsuTagCommands() => Job(reader =>
    {
        var fujitsu = reader.Actions.TagAccess.Fujitsu;
        // The group password changes from 0 to 0x55, and that password is then used to set lock
        // bit 0 through action and mask 0x0001. Reading back gives status 0x0001.
        fujitsu.ChangeBlockOrAreaGroupPasswordWait(T1, new Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams { CurrentPassword = 0, NewPassword = 0x55 }, null);
        fujitsu.ChangeBlockLockWait(T1, new Fujitsu.ChangeBlockLockAccessParams { PayloadAction = 0x0001, PayloadMask = 0x0001, BlockGroupPassword = 0x55 }, null);
        Assert.Equal(0x0001, fujitsu.ReadBlockLockWait(T1, new Fujitsu.ReadBlockLockAccessParams(), null).AccessOperationResult.FujitsuReadBlockLockResult.BlockLockStatus);

        // block 0 (bytes 0-3) is locked now: a burst over bytes 0-7 leaves those four unwritten
        var burst = new Fujitsu.BurstWriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, BurstWriteData = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, BurstWriteDataLength = 8 };
        Assert.Equal(4, fujitsu.BurstWriteWait(T1, burst, null).AccessOperationResult.FujitsuBurstWriteResult.NumberOfBytesNotWritten);
        var erase = new Fujitsu.BurstEraseAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 4, BurstEraseLength = 4 };
        // Bytes 4 to 7 lie outside the locked block 0, so the erase reports no bytes left
        // unerased.
        Assert.Equal(0, fujitsu.BurstEraseWait(T1, erase, null).AccessOperationResult.FujitsuBurstEraseResult.NumberOfBytesNotErased);

        // word 10 write-locked, area 2 read-locked, areas 3 and 4 write-locked (4 without the password)
        fujitsu.ChangeWordLockWait(T1, new Fujitsu.ChangeWordLockAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 20, PayloadAction = 1, PayloadMask = 1, BlockGroupPassword = 0x55 }, null);
        // Payload bit n selects area n: 0x0004 is area 2, 0x0008 area 3 and 0x0010 area 4. These
        // offsets assume four-byte areas, so area 2 is bytes 8 to 11, which the read at byte 8
        // hits.
        fujitsu.AreaReadLockWait(T1, new Fujitsu.AreaReadLockAccessParams { PayloadAction = 0x0004, PayloadMask = 0x0004, AreaGroupPassword = 0x55 }, null);
        fujitsu.AreaWriteLockWait(T1, new Fujitsu.AreaWriteLockAccessParams { PayloadAction = 0x0008, PayloadMask = 0x0008, AreaGroupPassword = 0x55 }, null);
        fujitsu.AreaWriteLockWOPasswordWait(T1, new Fujitsu.AreaWriteLockWOPasswordAccessParams { PayloadAction = 0x0010 }, null);
        var access = reader.Actions.TagAccess;
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Refusal(() => access.ReadWait(T1, new TagAccess.ReadAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 8, ByteCount = 2 }, null)));
        // Byte 12 is in area 3, byte 16 in area 4 and byte 20 is word 10, so all three writes are
        // refused. Byte 24 has none of these locks and is written.
        foreach (uint offset in new uint[] { 12, 16, 20 })
            Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Refusal(() => access.WriteWait(T1, new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = offset, WriteData = new byte[] { 1, 1 }, WriteDataLength = 2 }, null)));
        access.WriteWait(T1, new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 24, WriteData = new byte[] { 1, 1 }, WriteDataLength = 2 }, null);

        // An empty burst is refused with InvalidUsageException.
        burst.BurstWriteData = new byte[0];
        Assert.Throws<InvalidUsageException>(() => fujitsu.BurstWriteWait(T1, burst, null));
    });

    [Fact]
    public void RfSurveyMeasuresTheChannels() => Job(reader =>
    {
        // The survey runs on antenna 1 between the bounds given. Polling continues until data
        // arrives, and each measured frequency must lie within those bounds. Antenna 9 is refused.
        reader.Actions.RFSurvey.Perform(1, null, 902000, 928000);
        RFSurveyData[] survey = null;
        Until(() => (survey = reader.Actions.GetRFSurveyData(100)) != null);
        reader.Actions.RFSurvey.Stop();
        Assert.All(survey, d => Assert.InRange(d.Frequency, 902000u, 928000u));
        Assert.Throws<InvalidUsageException>(() => reader.Actions.RFSurvey.Perform(9, null, 902000, 928000));
    });

    [Fact]
    public void TagLocationingReportsTheDistanceOfOneTag() => Job(reader =>
    {
        var reads = Reads(reader);
        // Only T1 is reported. Each report carries location info with a positive relative
        // distance, and an empty tag ID is refused.
        reader.Actions.TagLocationing.Perform(T1, null);
        Until(() => reads.Count >= 3);
        reader.Actions.TagLocationing.Stop();
        Assert.All(reads, t => Assert.True(t.TagID == T1 && t.ContainsLocationInfo && t.LocationInfo.RelativeDistance > 0));
        Assert.Throws<InvalidUsageException>(() => reader.Actions.TagLocationing.Perform("", null));
    });

    [Fact]
    public void ManagementClassesReachTheNativeLayerWithoutAHandleAndLicencesAreRefused()
    {
        // These classes are built without a connected reader. With no handle, each call reaches
        // the native layer and fails with RFID_API_INVALID_HANDLE.
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => new NetworkConfiguration().GetNetworkInterfaceSettings(NETWORK_INTERFACE.ETH)));
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => new WirelessConfigurations().GetWireLessList()));
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => new SerialPortConfiguration().GetSerialConfig(false)));
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => _ = new ManageFxConnect().Config));
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => new CloudCommunication().IsEnrolledToCloud()));

        var licensing = new Licensing();
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => licensing.ActivateOnline("https://localhost/licence", "activation", false)));
        Assert.Equal(RFIDResults.RFID_API_INVALID_HANDLE, Refusal(() => licensing.Return("https://localhost/licence", "activation")));
        // AvailableLicenses returns null instead of throwing.
        Assert.Null(licensing.AvailableLicenses());
    }
}
