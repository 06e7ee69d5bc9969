using System.Collections.Concurrent;
using rfid.api;
using Xunit;

/// <summary>The stand-in's field (one tag per job that changes tags) and one reader connected to it.</summary>
public sealed class SerialReaderField : IDisposable
{
    /// <summary>
    /// A, B and C are the inventory tags, each placed on its own set of antennas so tests can check
    /// which antenna reports which tag.
    /// </summary>
    public const string A = "300833B2DDD9014000000001", B = "300833B2DDD9014000000002", C = "300833B2DDD9014000000003";
    /// <summary>
    /// W, P, K, I, L, N and Q each serve one test: write, passwords, kill, tag ID, permalock, read
    /// protect with brand check, and quiet-tag control. A tag changed by one test stays changed for
    /// the rest of the class.
    /// </summary>
    public const string W = "E20000000000000000000001", P = "E20000000000000000000002", K = "E20000000000000000000003",
        I = "E20000000000000000000004", L = "E20000000000000000000005", N = "E20000000000000000000006", Q = "E20000000000000000000007";

    /// <summary>
    /// The field initializer runs before the constructor, so the module is listening before the
    /// reader opens its pty. "ant=" lists the antennas that see a tag, and user=, access=, kill=
    /// and brand= set the memory and passwords the tests rely on. For example, B's user bank
    /// starting 11112222 is read back by the sequence test.
    /// </summary>
    public readonly RadioModule Module = new RadioModule(
        "--tag", A + " ant=1,2", "--tag", B + " ant=1 user=11112222", "--tag", C + " ant=2",
        "--tag", W + " user=00010002000300040005000600070008", "--tag", P + " access=11112222 kill=33334444",
        "--tag", K + " kill=0BAD0BAD", "--tag", I, "--tag", L + " access=99990000",
        "--tag", N + " access=55556666 brand=0ABC", "--tag", Q + " access=77778888");
    public readonly RFIDReader Reader;

    public SerialReaderField()
    {
        Reader = new RFIDReader(Module.Pty, SUPPORTED_BAUDRATE._921600);
        try
        {
            Reader.Connect();
            // A notification on from the start keeps the event thread running, so events nobody
            // listens to are dropped as they come and none wait for a later listener.
            Reader.Events.NotifyAccessStopEvent = true;
        }
        catch
        {
            // A fixture whose constructor throws is never created, so its Dispose is never called.
            // The module and socat must be stopped here before rethrowing.
            Module.Dispose();
            throw;
        }
    }

    public void Dispose()
    {
        try
        {
            Reader.Disconnect();
        }
        finally
        {
            Module.Dispose();
        }
    }
}

/// <summary>These tests run alone: they drive outside processes and wait on them.</summary>
[CollectionDefinition(nameof(SerialReaderJobTests), DisableParallelization = true)]
public class SerialReaderJobsRunAlone
{
}

/// <summary>
/// Each serial-reader job once, end to end: RFIDReader on a pty that socat joins to the radio
/// module stand-in. Each test also makes one mistake the library's code checks for.
/// </summary>
[Collection(nameof(SerialReaderJobTests))]
public class SerialReaderJobTests : IClassFixture<SerialReaderField>
{
    private readonly RadioModule module;
    private readonly RFIDReader reader;

    public SerialReaderJobTests(SerialReaderField field)
    {
        module = field.Module;
        reader = field.Reader;
    }

    private TagAccess Access => reader.Actions.TagAccess;

    /// <summary>
    /// AccessPassword defaults to 0, which the tests pass for tags created without an access=
    /// option.
    /// </summary>
    private static TagAccess.ReadAccessParams Read(MEMORY_BANK bank, uint offset, uint count, uint password = 0) =>
        new TagAccess.ReadAccessParams { MemoryBank = bank, ByteOffset = offset, ByteCount = count, AccessPassword = password };

    /// <summary>
    /// Always targets the user bank. WriteDataLength is the byte count of the hex string:
    /// "ABCD1234" has 8 characters, so 4 bytes.
    /// </summary>
    private static TagAccess.WriteAccessParams Write(uint offset, string hex, uint password = 0) =>
        new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = offset, WriteData = Convert.FromHexString(hex), WriteDataLength = (uint)hex.Length / 2, AccessPassword = password };

    private static TagAccess.WriteSpecificFieldAccessParams Field(string hex, uint password = 0) =>
        new TagAccess.WriteSpecificFieldAccessParams { WriteData = Convert.FromHexString(hex), WriteDataLength = (uint)hex.Length / 2, AccessPassword = password };

    /// <summary>
    /// Assert.Throws matches the exact type, so the test fails unless OperationFailureException
    /// itself is thrown. Its Result is returned so the caller can compare codes.
    /// </summary>
    private static RFIDResults Failure(Action action) => Assert.Throws<OperationFailureException>(action).Result;

    /// <summary>
    /// Polls at most 150 times, 20 ms apart, which is about 3 seconds. The final assert fails the
    /// test if the condition never became true.
    /// </summary>
    private static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 150 && !condition(); i++)
            Thread.Sleep(20);
        Assert.True(condition());
    }

    /// <summary>Inventories briefly and returns every report.</summary>
    private TagData[] Inventory()
    {
        reader.Actions.Inventory.Perform();
        Thread.Sleep(200);
        reader.Actions.Inventory.Stop();
        // GetReadTags returns null when the tag store is empty, as the inventory test asserts
        // after PurgeTags. The coalesce lets callers run LINQ on the result either way.
        return reader.Actions.GetReadTags(1000) ?? Array.Empty<TagData>();
    }

    [Fact]
    public void ConnectReadsCapabilitiesAndVersionFromTheModule_DisconnectReleasesIt()
    {
        // A module of its own with two antennas, so its capabilities differ from the shared one.
        // The local reader hides the shared field.
        using var twoAntennas = new RadioModule("--antennas", "2", "--tag", SerialReaderField.A);
        var reader = new RFIDReader(twoAntennas.Pty, SUPPORTED_BAUDRATE._921600);

        reader.Connect();
        ReaderCapabilities caps = reader.ReaderCapabilities;
        string version = reader.VersionInfo.Version;
        reader.Disconnect();

        Assert.Equal(("RM-1", "2.1.5.0", 2, 2), (caps.ModelName, caps.FirwareVersion, caps.NumAntennaSupported, caps.NumGPIPorts));
        Assert.Equal((840, COMMUNICATION_STANDARD.US_FCC_PART_15), (caps.CountryCode, caps.CommunicationStandard));
        Assert.Matches(@"^\d+\.\d+\.\d+\.\d+, \.NET DLL: ", version);
        Assert.False(reader.IsConnected);
        // After Disconnect, reading capabilities throws InvalidUsageException instead of returning
        // the values read at Connect.
        Assert.Throws<InvalidUsageException>(() => reader.ReaderCapabilities);
        // The lower-level NGEApi opens and closes the same pty. After PurgeQueue, GetNGEEvent is
        // expected to report NO_EVENT_SET.
        var api = new Zebra.NGE.API.NGEApi(twoAntennas.Pty, 921600);
        api.NGE_Connect();
        api.NGE_Disconnect();
        api.PurgeQueue();
        Assert.Equal(Zebra.NGE.API.NGE_EVENT_TYPE.NO_EVENT_SET, api.GetNGEEvent());
    }

    [Fact]
    public void AntennaSettingsRoundTrip_UnpluggedAntennaShowsDisconnected_FactoryResetRestoresDefaults()
    {
        Antennas.AntennaProperties antenna = reader.Config.Antennas[2];
        // The second Config argument is the transmit power index, as the next assert shows by
        // reading back 5.
        antenna.SetConfig(new Antennas.Config(0, 5, 1));
        Antennas.AntennaRfConfig rf = antenna.GetRfConfig();
        Assert.Equal(5, rf.TransmitPowerIndex);
        rf.TransmitPowerIndex = 7;
        rf.RfModeTableIndex = 1;
        // Power and RF mode table are set through the RF config and read back through GetConfig
        // and GetRFMode, so both views show one setting.
        antenna.SetRfConfig(rf);
        Assert.Equal((7, 1u), (antenna.GetConfig().TransmitPowerIndex, antenna.GetRFMode().TableIndex));
        rf.AntennaStopTriggerConfig.StopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS;
        rf.AntennaStopTriggerConfig.AntennaStopConditionValue = 66;
        // A duration stop trigger of 66 seconds is refused with InvalidUsageException.
        Assert.Throws<InvalidUsageException>(() => antenna.SetRfConfig(rf));
        antenna.SetRFMode(new Antennas.RFMode(2, 0));
        Assert.Equal(2u, antenna.GetRfConfig().RfModeTableIndex);
        // SetRFMode on the collection sets table 1 for antenna 2 as well. Antenna 2 keeps power 7
        // and leaves table 2.
        reader.Config.Antennas.SetRFMode(new Antennas.RFMode(1, 0));
        Assert.Equal((7, 1u), (antenna.GetConfig().TransmitPowerIndex, antenna.GetRFMode().TableIndex));
        Antennas.SingulationControl singulation = antenna.GetSingulationControl();
        singulation.Session = SESSION.SESSION_S2;
        singulation.TagPopulation = 30;
        antenna.SetSingulationControl(singulation);
        Assert.Equal((SESSION.SESSION_S2, (ushort)30), (antenna.GetSingulationControl().Session, antenna.GetSingulationControl().TagPopulation));

        reader.Events.NotifyAntennaEvent = true;
        // The console answers "ok". The finally block reconnects port 3 even if a wait fails, and
        // the wait after it keeps later tests from starting before port 3 is seen again.
        Assert.Equal("ok", module.Send("antenna 3 0"));
        try
        {
            WaitFor(() => !reader.Config.Antennas[3].GetPhysicalProperties().IsConnected);
            Assert.True(reader.Config.Antennas[2].GetPhysicalProperties().IsConnected);
        }
        finally
        {
            module.Send("antenna 3 1");
        }
        WaitFor(() => reader.Config.Antennas[3].GetPhysicalProperties().IsConnected);

        // After the reset, the test expects the highest power index
        // (TransmitPowerLevelValues.Length - 1), RF mode table 0 and session S0.
        reader.Config.ResetFactoryDefaults();
        Assert.Equal(reader.ReaderCapabilities.TransmitPowerLevelValues.Length - 1, antenna.GetConfig().TransmitPowerIndex);
        Assert.Equal((0u, SESSION.SESSION_S0), (antenna.GetRFMode().TableIndex, antenna.GetSingulationControl().Session));
        // Port 5 is refused with InvalidUsageException.
        Assert.Throws<InvalidUsageException>(() => reader.Config.Antennas[5]);
    }

    [Fact]
    public void GpiFollowsTheModulesInputPin_GpoSetReadsBack()
    {
        reader.Config.GPI[1].Enable = true;
        Assert.True(reader.Config.GPI[1].IsEnabled);
        // Each console change of pin 1 must show in PortState at once, with no wait in between.
        Assert.Equal("ok", module.Send("gpi 1 1"));
        Assert.Equal(GPIs.GPI_PORT_STATE.GPI_PORT_STATE_HIGH, reader.Config.GPI[1].PortState);
        Assert.Equal("ok", module.Send("gpi 1 0"));
        Assert.Equal(GPIs.GPI_PORT_STATE.GPI_PORT_STATE_LOW, reader.Config.GPI[1].PortState);

        reader.Config.GPO[1].PortState = GPOs.GPO_PORT_STATE.TRUE;
        // GPO 1 and GPO 2 are set to opposite states, so the read-back shows the ports are kept
        // apart.
        reader.Config.GPO[2].PortState = GPOs.GPO_PORT_STATE.FALSE;
        Assert.Equal((GPOs.GPO_PORT_STATE.TRUE, GPOs.GPO_PORT_STATE.FALSE), (reader.Config.GPO[1].PortState, reader.Config.GPO[2].PortState));
        Assert.Throws<InvalidUsageException>(() => reader.Config.GPI[3]);
    }

    [Fact]
    public void DutyCycleIsSetAsAnIndexIntoItsValues_TemperatureIsRead()
    {
        reader.Config.DutyCycleIndex = 3;
        Assert.Equal(3, reader.Config.DutyCycleIndex);
        Assert.Equal(38, reader.Config.TemperatureStatus.PATemperature);
        ushort beyond = (ushort)reader.ReaderCapabilities.DutyCycleValues.Length;
        // The index must stay below DutyCycleValues.Length. With four values, for example, index 4
        // is refused.
        Assert.Throws<InvalidUsageException>(() => reader.Config.DutyCycleIndex = beyond);
    }

    [Fact]
    public void InventoryReportsEachTagOnItsAntennas_AccessWaitsForIt_PurgeEmptiesTheStore()
    {
        TagStorageSettings storage = reader.Config.GetTagStorageSettings();
        // All tag fields are stored so the reports carry AntennaID and PeakRSSI for the asserts
        // below.
        storage.TagFields = TAG_FIELD.ALL_TAG_FIELDS;
        reader.Config.SetTagStorageSettings(storage);
        Assert.Equal(TAG_FIELD.ALL_TAG_FIELDS, reader.Config.GetTagStorageSettings().TagFields);

        reader.Actions.Inventory.Perform();
        Thread.Sleep(200);
        // Tag access is refused with RFID_INVENTORY_IN_PROGRESS while the inventory is still
        // running.
        Assert.Equal(RFIDResults.RFID_INVENTORY_IN_PROGRESS, Failure(() => Access.ReadWait(SerialReaderField.A, Read(MEMORY_BANK.MEMORY_BANK_TID, 0, 4), null)));
        reader.Actions.Inventory.Stop();
        TagData[] tags = reader.Actions.GetReadTags(1000);

        // Only IDs starting 300833 are kept, which leaves A, B and C. The (ID, antenna) pairs must
        // match their ant= options exactly, with A seen on both antennas.
        var seen = tags.Where(t => t.TagID.StartsWith("300833")).Select(t => (t.TagID, t.AntennaID)).ToHashSet();
        Assert.Equal(new HashSet<(string, ushort)> { (SerialReaderField.A, 1), (SerialReaderField.A, 2), (SerialReaderField.B, 1), (SerialReaderField.C, 2) }, seen);
        Assert.All(tags.Where(t => t.TagID == SerialReaderField.B), t => Assert.Equal(-50, t.PeakRSSI));

        reader.Actions.Inventory.Perform();
        Thread.Sleep(100);
        reader.Actions.Inventory.Stop();
        // GetReadTags(1) returns a single report although the run read several tags, so its
        // argument caps the count. PurgeTags drops the rest, and the next call returns null.
        Assert.Single(reader.Actions.GetReadTags(1));
        Assert.True(reader.Actions.PurgeTags());
        Assert.Null(reader.Actions.GetReadTags(1000));
    }

    [Fact]
    public void PreFilterLeavesOnlyMatchingTagsOnItsAntennaUntilDeleted()
    {
        // The filter compares 96 bits of the EPC bank, starting at bit 32, with B's 12-byte ID (12
        // × 8 = 96). With SELECT_NOT_UNSELECT, only B answers on antenna 1.
        var filter = new PreFilters.PreFilter { AntennaID = 1, MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC, TagPattern = Convert.FromHexString(SerialReaderField.B), TagPatternBitCount = 96, BitOffset = 32, FilterAction = FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE };
        filter.StateUnawareAction.Action = STATE_UNAWARE_ACTION.STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT;
        reader.Actions.PreFilters.Add(filter);
        TagData[] filtered;
        try
        {
            filtered = Inventory();
        }
        finally
        {
            // Deleting in finally keeps a failed inventory from leaving the filter on the shared
            // reader.
            reader.Actions.PreFilters.Delete(filter);
        }

        Assert.Equal(new[] { SerialReaderField.B }, filtered.Where(t => t.AntennaID == 1).Select(t => t.TagID).Distinct());
        // A is still reported on antenna 2, because the filter applies only to antenna 1.
        Assert.Contains(filtered, t => t.AntennaID == 2 && t.TagID == SerialReaderField.A);
        Assert.Equal(0, reader.Actions.PreFilters.Length);
        Assert.Contains(Inventory(), t => t.AntennaID == 1 && t.TagID == SerialReaderField.A);
        reader.Actions.PreFilters.Add(filter);
        // Delete(null) is expected not to throw. DeleteAll then removes the filter added again
        // above, which the next inventory proves by showing A on antenna 1.
        reader.Actions.PreFilters.Delete(null);
        reader.Actions.PreFilters.DeleteAll();
        Assert.Contains(Inventory(), t => t.AntennaID == 1 && t.TagID == SerialReaderField.A);
    }

    [Fact]
    public void EventsCarryTagsInventoryStartStopAndGpiChanges_AThrowingHandlerDoesNotStopThem()
    {
        // A ConcurrentQueue because the handlers run on the reader's event thread while the test
        // thread reads the queue.
        var events = new ConcurrentQueue<string>();
        int reads = 0;
        Events.ReadNotifyHandler onRead = (sender, e) =>
        {
            events.Enqueue("read " + e.ReadEventData.TagData?.TagID);
            // Only the first read handler call throws. The later check reads > 1 proves that read
            // events kept coming after it.
            if (Interlocked.Increment(ref reads) == 1)
                throw new InvalidOperationException("a handler's own fault");
        };
        // A GPI event is recorded as "gpi PORT True|False", and any other status event by its type
        // name.
        Events.StatusNotifyHandler onStatus = (sender, e) => events.Enqueue(e.StatusEventData.StatusEventType == Events.STATUS_EVENT_TYPE.GPI_EVENT
            ? $"gpi {e.StatusEventData.GPIEventData.PortNumber} {e.StatusEventData.GPIEventData.GPIEvent}" : e.StatusEventData.StatusEventType.ToString());
        reader.Events.AttachTagDataWithReadEvent = true;
        reader.Events.NotifyInventoryStartEvent = true;
        reader.Events.NotifyInventoryStopEvent = true;
        reader.Events.NotifyGPIEvent = true;
        reader.Events.ReadNotify += onRead;
        reader.Events.StatusNotify += onStatus;
        try
        {
            reader.Actions.Inventory.Perform();
            Thread.Sleep(200);
            reader.Actions.Inventory.Stop();
            module.Send("gpi 2 1");
            // The test waits for the high level to arrive, then sets pin 2 low again for later
            // tests.
            WaitFor(() => events.Contains("gpi 2 True"));
            module.Send("gpi 2 0");
        }
        finally
        {
            // The handlers are removed in finally so they cannot record events from later tests on
            // the shared reader.
            reader.Events.ReadNotify -= onRead;
            reader.Events.StatusNotify -= onStatus;
        }

        string[] run = events.ToArray();
        // The start event must come first, and the stop event must come after the last read of A.
        Assert.Equal("INVENTORY_START_EVENT", run[0]);
        Assert.True(reads > 1);
        // Subset checks that the recorded set contains a read event for each of A, B and C.
        Assert.Subset(run.ToHashSet(), new[] { "read " + SerialReaderField.A, "read " + SerialReaderField.B, "read " + SerialReaderField.C }.ToHashSet());
        Assert.True(Array.IndexOf(run, "INVENTORY_STOP_EVENT") > Array.LastIndexOf(run, "read " + SerialReaderField.A));
    }

    [Fact]
    public void WriteBlockWriteAndBlockEraseShowInReads_ReadPastTheBankFails()
    {
        string tag = SerialReaderField.W;
        // An ID no tag carries gives RFID_ACCESS_TAG_NOT_FOUND.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_NOT_FOUND, Failure(() => Access.ReadWait("E200000000000000000000FF", Read(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null)));
        // The write replaces user bytes 2–5. W's 0001000200030004… becomes 0001 ABCD1234 0004 in
        // the first 8 bytes.
        Access.WriteWait(tag, Write(2, "ABCD1234"), null);
        Assert.Equal("0001ABCD12340004", Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_USER, 0, 8), null).MemoryBankData);
        // Bytes 8–15 become 01…08, then bytes 0–3 are erased to zero, which gives the 16-byte
        // result asserted below.
        Access.BlockWriteWait(tag, Write(8, "0102030405060708"), null);
        Access.BlockEraseWait(tag, new TagAccess.BlockEraseAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = 0, ByteCount = 4 }, null);
        TagData read = Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_USER, 0, 16), null);

        Assert.Equal(("00000000123400040102030405060708", ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, MEMORY_BANK.MEMORY_BANK_USER), (read.MemoryBankData, read.OpCode, read.MemoryBank));
        // W's user bank holds 16 bytes, so reading 18 bytes overruns it.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR, Failure(() => Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_USER, 0, 18), null)));
        // Both counters start at 9 so the assert proves the call overwrote them. The last access,
        // the failed read, counts 0 succeeded and 1 failed.
        uint succeeded = 9, failed = 9;
        Access.GetLastAccessResult(ref succeeded, ref failed);
        Assert.Equal((0u, 1u), (succeeded, failed));
    }

    [Fact]
    public void PasswordsAreWrittenAndUsedToLock_AWrongPasswordIsRefused()
    {
        string tag = SerialReaderField.P;
        // The access password write is authorised by P's old password. The kill password write
        // already needs the new one, so this order is required.
        Access.WriteAccessPasswordWait(tag, Field("A1A2A3A4", 0x11112222), null);
        Access.WriteKillPasswordWait(tag, Field("B1B2B3B4", 0xA1A2A3A4), null);
        // Reserved bytes 0–7 hold the kill password and then the access password.
        Assert.Equal("B1B2B3B4A1A2A3A4", Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_RESERVED, 0, 8, 0xA1A2A3A4), null).MemoryBankData);

        var lockUser = new TagAccess.LockAccessParams { AccessPassword = 0xA1A2A3A4 };
        lockUser.LockPrivilege[lockUser.UserMemory] = LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE;
        Access.LockWait(tag, lockUser, null);
        // Once user memory is locked, a write with no password gives
        // RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR. The same write with the access password succeeds.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Failure(() => Access.WriteWait(tag, Write(0, "0102"), null)));
        Access.WriteWait(tag, Write(0, "0102", 0xA1A2A3A4), null);

        lockUser.AccessPassword = 0x11112222;
        // The old password no longer matches, and the refusal shows as
        // RFID_ACCESS_NO_RESPONSE_FROM_TAG.
        Assert.Equal(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, Failure(() => Access.LockWait(tag, lockUser, null)));
    }

    [Fact]
    public void KillWithTheKillPasswordRemovesTheTag_AWrongOneIsRefused()
    {
        string tag = SerialReaderField.K;
        Assert.Equal(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, Failure(() => Access.KillWait(tag, new TagAccess.KillAccessParams { KillPassword = 0x12345678 }, null)));
        Access.KillWait(tag, new TagAccess.KillAccessParams { KillPassword = 0x0BAD0BAD }, null);

        TagData[] tags = Inventory();
        // A still being found shows the inventory ran, so K's absence comes from the kill and not
        // from an empty result.
        Assert.Contains(tags, t => t.TagID == SerialReaderField.A);
        Assert.DoesNotContain(tags, t => t.TagID == tag);
    }

    [Fact]
    public void WriteTagIdGivesTheTagANewEpcAndPc()
    {
        const string newId = "ABCDEF000000000000000099";
        // An empty target ID is refused with InvalidUsageException.
        Assert.Throws<InvalidUsageException>(() => Access.WriteTagIDWait("", Field(newId), null));
        TagAccess.WriteSpecificFieldAccessParams field = Field(newId);
        Access.WriteTagIDWait(SerialReaderField.I, field, null);
        // The second write addresses the tag by its new ID, so the first write must have taken
        // effect.
        Access.WriteTagIDWait(newId, field, null);

        // Reading 14 bytes from byte 2 gives 2 bytes before the 12-byte ID, which is 28 hex
        // characters: "3000" and then the 24 of newId.
        Assert.Equal("3000" + newId, Access.ReadWait(newId, Read(MEMORY_BANK.MEMORY_BANK_EPC, 2, 14), null).MemoryBankData);
    }

    [Fact]
    public void BlockPermalockLocksUserBlocksAndReadsTheirState_AMaskIsRequired()
    {
        string tag = SerialReaderField.L;
        // Mask C0 00 is MaskLength 2 bytes long. The query with ReadLock false and a zero mask
        // returns the lock state, which must read back as C000.
        var permalock = new TagAccess.BlockPermalockAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ReadLock = true, ByteCount = 1, AccessPassword = 0x99990000, Mask = new byte[] { 0xC0, 0x00 }, MaskLength = 2 };
        Assert.Equal(ACCESS_OPERATION_STATUS.ACCESS_SUCCESS, Access.BlockPermalockWait(tag, permalock, null).OpStatus);
        var query = new TagAccess.BlockPermalockAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ReadLock = false, ByteCount = 1, Mask = new byte[2], MaskLength = 2 };

        Assert.Equal("C000", Access.BlockPermalockWait(tag, query, null).MemoryBankData);
        // A write inside the locked range fails even with the right password.
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Failure(() => Access.WriteWait(tag, Write(2, "0102", 0x99990000), null)));
        query.Mask = null;
        // A null mask is refused with InvalidUsageException.
        Assert.Throws<InvalidUsageException>(() => Access.BlockPermalockWait(tag, query, null));
    }

    [Fact]
    public void AccessSequenceRunsItsOperationsOnEveryTag_AnEmptyOneIsRefused()
    {
        TagAccess.Sequence sequence = Access.OperationSequence;
        var readTid = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ };
        readTid.ReadAccessParams = Read(MEMORY_BANK.MEMORY_BANK_TID, 0, 4);
        var readUser = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ };
        readUser.ReadAccessParams = Read(MEMORY_BANK.MEMORY_BANK_USER, 0, 4);
        // A lock operation with default parameters, there only so B's reports include a LOCK op
        // code.
        var lockNothing = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK };
        sequence.Add(readTid);
        sequence.Add(readUser);
        sequence.Add(lockNothing);
        sequence.PerformSequence();
        Thread.Sleep(200);
        sequence.StopSequence();
        TagData[] tagB = reader.Actions.GetReadTags(1000).Where(t => t.TagID == SerialReaderField.B).ToArray();
        var results = tagB.Select(t => (t.MemoryBank, t.MemoryBankData, t.OpStatus)).ToHashSet();

        Assert.Equal(new HashSet<(MEMORY_BANK, string, ACCESS_OPERATION_STATUS)> {
            (MEMORY_BANK.MEMORY_BANK_TID, "E2000000", ACCESS_OPERATION_STATUS.ACCESS_SUCCESS),
            (MEMORY_BANK.MEMORY_BANK_USER, "11112222", ACCESS_OPERATION_STATUS.ACCESS_SUCCESS) }, results);
        // The distinct op codes of B's reports are sorted by enum value before being compared.
        Assert.Equal(new[] { ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK }, tagB.Select(t => t.OpCode).Distinct().Order());
        sequence.Delete(readTid);
        sequence.Delete(lockNothing);
        // Operations are deleted by reference, and the one left must be the same readUser
        // instance.
        Assert.Same(readUser, Assert.Single(Enumerable.Range(0, sequence.Length).Select(i => sequence[i])));
        sequence.DeleteAll();
        // DeleteAll also leaves the shared reader's sequence empty, and running an empty sequence
        // gives RFID_ACCESS_SEQUENCE_EMPTY.
        Assert.Equal(RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY, Failure(() => sequence.PerformSequence()));
    }

    [Fact]
    public void NxpReadProtectResetChangeConfigAndBrandCheck_AWrongPasswordIsRefused()
    {
        string tag = SerialReaderField.N;
        NXP nxp = Access.NXP;
        using var stopped = new ManualResetEventSlim();
        Events.StatusNotifyHandler onStop = (sender, e) => { if (e.StatusEventData.StatusEventType == Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT) stopped.Set(); };
        reader.Events.StatusNotify += onStop;
        // A wrong password is refused. The right one read-protects N, after which reading its TID
        // gives the locked error.
        Assert.Equal(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, Failure(() => nxp.ReadProtectWait(tag, new NXP.ReadProtectParams { AccessPassword = 0x11111111 }, null)));
        nxp.ReadProtectWait(tag, new NXP.ReadProtectParams { AccessPassword = 0x55556666 }, null);
        Assert.Equal(RFIDResults.RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR, Failure(() => Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_TID, 0, 4), null)));
        nxp.SetEASWait(tag, new NXP.SetEASParams { AccessPassword = 0x55556666, SetEAS = true }, null);
        Assert.Equal(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, Failure(() => nxp.SetEASWait(tag, new NXP.SetEASParams { AccessPassword = 0x11111111, SetEAS = true }, null)));

        // The reset runs in the background on every tag; its end comes as an access stop event.
        stopped.Reset();
        nxp.ResetReadProtectEvent(new NXP.ResetReadProtectParams { AccessPassword = 0x55556666 }, null);
        // The test waits up to 3 seconds for the access stop event that the handler turns into
        // stopped.Set().
        Assert.True(stopped.Wait(3000));
        reader.Events.StatusNotify -= onStop;
        var reset = reader.Actions.GetReadTags(1000).Where(t => t.TagID == tag).Select(t => (t.OpCode, t.OpStatus)).Distinct();
        // N's reports must show exactly one distinct pair: reset read protect, succeeded.
        Assert.Equal((ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT, ACCESS_OPERATION_STATUS.ACCESS_SUCCESS), Assert.Single(reset));
        Assert.Equal("E2000000", Access.ReadWait(tag, Read(MEMORY_BANK.MEMORY_BANK_TID, 0, 4), null).MemoryBankData);

        TagData changed = nxp.ChangeConfigWait(tag, new NXP.ChangeConfigParams { AccessPassword = 0x55556666, NXPChangeConfigWord = 0x0012 }, null);
        // The config word sent, 0x0012, is expected back in the operation result.
        Assert.Equal(0x0012, changed.AccessOperationResult.NXPChangeConfigResult.ConfigWord);

        reader.Actions.BrandIdChk.Perform(null, null, null, 0x0ABC);
        Thread.Sleep(200);
        reader.Actions.BrandIdChk.Stop();
        // Only N was created with brand=0ABC, so it alone must report BrandValid 1.
        Assert.Equal(new[] { tag }, reader.Actions.GetReadTags(1000).Where(t => t.BrandValid == 1).Select(t => t.TagID).Distinct());
    }

    [Fact]
    public void ImpinjQuietTagControlIsWrittenAndReadBack_AWrongPasswordIsRefused()
    {
        string tag = SerialReaderField.Q;
        Access.Impinj.QTWriteWait(tag, new Impinj.QTWriteAccessParams { AccessPassword = 0x77778888, QTPersist = true, QTControlData = 0x4000 }, null);
        // With no password, the background read runs its QT operation alone, on every tag, and
        // not the QT write that the call above left in the next slot.
        using var stopped = new ManualResetEventSlim();
        Events.StatusNotifyHandler onStop = (sender, e) => { if (e.StatusEventData.StatusEventType == Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT) stopped.Set(); };
        reader.Events.StatusNotify += onStop;
        Access.Impinj.QTReadEvent(new Impinj.QTReadAccessParams(), null, null);
        // The QT read has no end of its own, so the test waits for the access stop event.
        Assert.True(stopped.Wait(3000));
        reader.Events.StatusNotify -= onStop;
        // B never had a QT write and reads control data 0.
        Assert.Equal(0, Access.Impinj.QTReadWait(SerialReaderField.B, new Impinj.QTReadAccessParams(), null).AccessOperationResult.ImpinjQTData.ControlData);

        TagData read = Access.Impinj.QTReadWait(tag, new Impinj.QTReadAccessParams { AccessPassword = 0x77778888 }, null);

        Assert.Equal((ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ, (ushort)0x4000), (read.OpCode, read.AccessOperationResult.ImpinjQTData.ControlData));
        // A wrong password is refused with RFID_ACCESS_NO_RESPONSE_FROM_TAG.
        Assert.Equal(RFIDResults.RFID_ACCESS_NO_RESPONSE_FROM_TAG, Failure(() => Access.Impinj.QTReadWait(tag, new Impinj.QTReadAccessParams { AccessPassword = 0x1234 }, null)));
    }

    [Fact]
    public void GetAvailableComPortsProbesTheListedPorts_NoneAnswersSoItThrows()
    {
        // The OS lists no ptys and no radio module is attached, so no listed port answers.
        var error = Assert.Throws<Exception>(() => RFIDReader.GetAvailableCOMPorts(SUPPORTED_BAUDRATE._921600));
        // The failure is a plain Exception whose message names the method and the result.
        Assert.Equal("GetAvailableCOMPorts : RFID_NO_COM_PORT_AVAILABLE", error.Message);
        // The probe it runs on each listed port does answer on a port a module is behind.
        using var probed = new RadioModule();
        Assert.Equal(Zebra.NGE.API.NGE_API_STATUS.NGE_API_STATUS_SUCCESS, new Zebra.NGE.API.NGEApi(probed.Pty, 921600).GetFirmwareVersion());
    }
}
