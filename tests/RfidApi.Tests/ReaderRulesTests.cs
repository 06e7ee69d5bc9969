/*
 * Checks RFIDReader rules that need no live reader: refusing a serial reader type without a port,
 * checking baud rates at Connect and in port listing, and which error an unconnected reader gives
 * from its subsystems. Each test builds a fresh reader and compares message or Info text with
 * ResourceStrings lookups. Readers made from a port or a host report themselves disposed until a
 * connect succeeds, while one made from a ReaderType reports not connected.
 */
using rfid.api;
using Xunit;

/// <summary>
/// RFIDReader's own rules, which hold before any reader answers: what a serial reader needs to be
/// made, which baud rates pass, and what an unconnected reader hands out. The serial port named
/// here exists nowhere, so no device is reached.
/// </summary>
public class ReaderRulesTests
{
    private const string NoSuchPort = "/tmp/rfid-tests-no-such-port";

    /// <summary>
    /// Expected text comes from the resources, so the assertions follow any change in wording
    /// there.
    /// </summary>
    private static string Text(string key) => ResourceStrings.GetString(key);

    [Fact]
    public void SerialReaderWithoutComPortIsRefusedAtCreation()
    {
        var e = Assert.Throws<InvalidUsageException>(() => new RFIDReader(ReaderType.RE));

        Assert.Equal(Text("ERROR_COMPORT_INVALID"), e.Message);
    }

    [Fact]
    public void UndefinedBaudRateIsRefusedAtConnectAndByPortListing()
    {
        // 12345 is not a SUPPORTED_BAUDRATE value, yet the constructor accepts it and the refusal
        // waits for Connect.
        var reader = new RFIDReader(NoSuchPort, 12345);

        var atConnect = Assert.Throws<InvalidUsageException>(() => reader.Connect());
        Assert.Equal(Text("ERROR_BAUDRATE_UNSUPPORTED"), atConnect.Message);
        // The refusal comes before Init clears the disposed mark.
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Config).Info);

        var byInt = Assert.Throws<InvalidUsageException>(() => RFIDReader.GetAvailableCOMPorts(12345));
        // Casting 12345 to the enum tests that the enum overload also checks its value; both
        // overloads give the same prefixed message.
        var byEnum = Assert.Throws<InvalidUsageException>(() => RFIDReader.GetAvailableCOMPorts((SUPPORTED_BAUDRATE)12345));
        Assert.Equal("GetAvailableComports : " + Text("ERROR_BAUDRATE_UNSUPPORTED"), byInt.Message);
        Assert.Equal(byInt.Message, byEnum.Message);
    }

    [Fact]
    public void ReaderNotYetConnectedReportsItselfDisposed()
    {
        var reader = new RFIDReader("localhost", 5084, 0);

        Assert.False(reader.IsConnected);
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Config).Info);
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Actions).Info);
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Events).Info);
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Disconnect()).Info);
        // Assert.Throws needs the exact type, so Dispose must throw a plain Exception whose
        // Message carries the prefix, unlike the Info checks above.
        Assert.Equal("Dispose : " + Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<Exception>(() => reader.Dispose()).Message);
    }

    [Fact]
    public void InitialisedReaderRefusesSubsystemsAndReconnectUntilConnected()
    {
        var reader = new RFIDReader(ReaderType.FX);

        Assert.False(reader.IsConnected);
        Assert.Contains(Text("ERROR_READER_NOTCONNECTED"), Assert.Throws<InvalidUsageException>(() => reader.Config).Info);
        Assert.Contains(Text("ERROR_READER_NOTCONNECTED"), Assert.Throws<InvalidUsageException>(() => reader.Actions).Info);
        Assert.Contains(Text("ERROR_READER_NOTCONNECTED"), Assert.Throws<InvalidUsageException>(() => reader.Events).Info);
        // Reconnect gives the idle reconnection error rather than the not-connected one.
        Assert.Contains(Text("ERROR_RECONNECTION_STATE_IDLE"), Assert.Throws<InvalidUsageException>(() => reader.Reconnect()).Info);
    }

    [Fact]
    public void FailedSerialConnectLeavesReaderDisposed()
    {
        var reader = new RFIDReader(NoSuchPort, SUPPORTED_BAUDRATE._115200);

        var e = Assert.Throws<OperationFailureException>(() => reader.Connect());

        // The missing port gives RFID_COMM_OPEN_ERROR; Events then reports disposed, not
        // not-connected.
        Assert.Equal(RFIDResults.RFID_COMM_OPEN_ERROR, e.Result);
        Assert.False(reader.IsConnected);
        Assert.Contains(Text("ERROR_DISPOSEDOBJECTACCESS"), Assert.Throws<InvalidUsageException>(() => reader.Events).Info);
    }
}
