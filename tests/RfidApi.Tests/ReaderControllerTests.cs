using System.Collections.Concurrent;
using System.Reflection;
using rfid.api;
using Xunit;
using NgeTagData = Zebra.NGE.API.TagData;

/// <summary>
/// Rules of the serial reader's controller that hold before any device answers. The port name
/// exists nowhere, so nothing here reaches a device.
/// </summary>
public class ReaderControllerTests
{
    private const string NoSuchPort = "/tmp/rfid-tests-no-such-port";

    [Fact]
    public void ConnectToMissingPortFailsAndSharesNoController()
    {
        var api = new NgeRfidApi(NoSuchPort, 115200);
        IntPtr handle = IntPtr.Zero;
        SecureConnectionInfo secure = null;

        RFIDResults result = api.Connect(ref handle, NoSuchPort, 0, 0, IntPtr.Zero, ref secure);

        Assert.Equal(RFIDResults.RFID_COMM_OPEN_ERROR, result);
        Assert.Equal(RfidConnectionState.CONNECTION_IDLE, api.nGEAdapter.ConnectionState);
        Assert.False(NgeRfidApi.RFIDHandler.ContainsKey(NoSuchPort));
    }

    [Fact]
    public void RegionStandardsListChannelsOnlyWhereHoppingIsConfigurable()
    {
        var controller = new ReaderController(NoSuchPort, 115200);
        ReaderRegion.CommunicationStandardInfo[] standards = null;

        Assert.Equal(RFIDResults.RFID_API_SUCCESS, controller.RFID_GetRegionStandardList("GERMANY", ref standards));
        var germany = Assert.Single(standards);
        Assert.Equal("Germany", germany.RegionName);
        Assert.True(germany.IsHoppingConfigurable);
        Assert.Equal(new[] { 1, 2, 3, 4 }, germany.ChannelIndexList);
        Assert.Equal(new[] { 865700, 866300, 866900, 867500 }, germany.ChannelFrequencyValueList);

        Assert.Equal(RFIDResults.RFID_API_SUCCESS, controller.RFID_GetRegionStandardList("Canada", ref standards));
        var canada = Assert.Single(standards);
        Assert.False(canada.IsHoppingConfigurable);
        Assert.Empty(canada.ChannelIndexList);

        Assert.Equal(RFIDResults.RFID_READER_REGION_NOT_CONFIGURED, controller.RFID_GetRegionStandardList("Atlantis", ref standards));
        Assert.Equal(RFIDResults.RFID_API_PARAM_ERROR, controller.RFID_SetActiveRegion("Germany", "no such standard"));
        Assert.Equal(RFIDResults.RFID_API_PARAM_ERROR, controller.RFID_SetActiveRegion("", "Germany"));
    }

    [Fact]
    public void ReadTagBecomesApiTagDataWithoutOptionalFieldsWhenNoneAreStored()
    {
        var controller = new ReaderController(NoSuchPort, 115200);
        Deliver(controller, new NgeTagData
        {
            TagID = "E20034120000000000000001",
            PC = 0x3000,
            PeakRSSI = -40,
            OlioID = 2,
            MemoryBank = Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_TID,
            MemoryBankData = "E280",
            OpCode = Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ,
            ACCESS_OPERATION_STATUS = Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR,
            AuxiliaryWord = 0x4000,
        });

        TagData tag = Assert.Single(controller.RFID_GetReadTags(10, false));

        Assert.Equal("E20034120000000000000001", tag.TagID);
        Assert.Equal(MEMORY_BANK.MEMORY_BANK_TID, tag.MemoryBank);
        Assert.Equal("E280", tag.MemoryBankData);
        Assert.Equal(ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ, tag.OpCode);
        Assert.Equal(ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR, tag.OpStatus);
        Assert.Equal(0x4000, tag.AccessOperationResult.ImpinjQTData.ControlData);
        // No tag storage settings are stored before a connect, so antenna, PC and RSSI stay unset.
        Assert.Equal(0, tag.AntennaID);
        Assert.Equal(0, tag.PC);
        Assert.Equal(0, tag.PeakRSSI);
        Assert.Null(controller.RFID_GetReadTags(10, false));
    }

    [Fact]
    public void RegistrationAddsTagReadButOnlyReEnablesBufferFull()
    {
        var controller = new ReaderController(NoSuchPort, 115200);

        controller.RegisterEventNotification(RFID_EVENT_TYPE.BUFFER_FULL_EVENT);
        Assert.False(controller.RFID_IsAnyEventExists());

        controller.RegisterEventNotification(RFID_EVENT_TYPE.TAG_READ_EVENT);
        Assert.True(controller.RFID_IsAnyEventExists());

        controller.DeregisterEventNotification(RFID_EVENT_TYPE.TAG_READ_EVENT);
        Assert.False(controller.RFID_IsAnyEventExists());
    }

    /// <summary>
    /// Puts a tag report where the packet thread would, in the controller's NGE tag queue.
    /// </summary>
    private static void Deliver(ReaderController controller, NgeTagData report)
    {
        object ngeApi = typeof(ReaderController).GetField("ngeApi", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
        var queue = (ConcurrentQueue<NgeTagData>)ngeApi.GetType().GetField("tagQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ngeApi);
        queue.Enqueue(report);
    }
}
