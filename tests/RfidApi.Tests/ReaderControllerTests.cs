/*
 * Checks rules of ReaderController that the tests expect to hold without any device answering. The
 * region-standard lookup returns one CommunicationStandardInfo per matching region and lists
 * channels only when hopping is configurable. Event registration decides what
 * RFID_IsAnyEventExists reports.
 */
using rfid.api;
using Xunit;

/// <summary>
/// Rules of the serial reader's controller that hold before any device answers. The port name
/// exists nowhere, so nothing here reaches a device.
/// </summary>
public class ReaderControllerTests
{
    private const string NoSuchPort = "/tmp/rfid-tests-no-such-port";

    [Fact]
    public void RegionStandardsListChannelsOnlyWhereHoppingIsConfigurable()
    {
        var controller = new ReaderController(NoSuchPort, 115200);
        ReaderRegion.CommunicationStandardInfo[] standards = null;

        // The region is given as "GERMANY" but comes back as "Germany", so the lookup is expected
        // to ignore case. Germany's four channel indexes pair one-to-one with four frequencies.
        Assert.Equal(RFIDResults.RFID_API_SUCCESS, controller.RFID_GetRegionStandardList("GERMANY", ref standards));
        var germany = Assert.Single(standards);
        Assert.Equal("Germany", germany.RegionName);
        Assert.True(germany.IsHoppingConfigurable);
        Assert.Equal(new[] { 1, 2, 3, 4 }, germany.ChannelIndexList);
        Assert.Equal(new[] { 865700, 866300, 866900, 867500 }, germany.ChannelFrequencyValueList);

        Assert.Equal(RFIDResults.RFID_API_SUCCESS, controller.RFID_GetRegionStandardList("Canada", ref standards));
        var canada = Assert.Single(standards);
        // A standard whose hopping is not configurable is expected to give an empty channel list,
        // not null.
        Assert.False(canada.IsHoppingConfigurable);
        Assert.Empty(canada.ChannelIndexList);
        Assert.Equal(REG_REGION_DOMAIN.REG_REGION_US_FCC_Part_15_STD, RegionConfig.GetRegulatoryConfig(COMMUNICATION_STANDARDS.CommunicationsStandard_DOMINICAN_REPUBLIC).regulatoryDomain);

        // An unknown region name gives RFID_READER_REGION_NOT_CONFIGURED, while a known region
        // with an unknown standard, or an empty region name, gives RFID_API_PARAM_ERROR.
        Assert.Equal(RFIDResults.RFID_READER_REGION_NOT_CONFIGURED, controller.RFID_GetRegionStandardList("Atlantis", ref standards));
        Assert.Equal(RFIDResults.RFID_API_PARAM_ERROR, controller.RFID_SetActiveRegion("Germany", "no such standard"));
        Assert.Equal(RFIDResults.RFID_API_PARAM_ERROR, controller.RFID_SetActiveRegion("", "Germany"));
    }

    [Fact]
    public void RegistrationAddsTagReadButOnlyReEnablesBufferFull()
    {
        var controller = new ReaderController(NoSuchPort, 115200);

        // Registering BUFFER_FULL_EVENT alone leaves RFID_IsAnyEventExists false. Only
        // TAG_READ_EVENT turns it on, and deregistering that event turns it off again.
        controller.RegisterEventNotification(RFID_EVENT_TYPE.BUFFER_FULL_EVENT);
        Assert.False(controller.RFID_IsAnyEventExists());

        controller.RegisterEventNotification(RFID_EVENT_TYPE.TAG_READ_EVENT);
        Assert.True(controller.RFID_IsAnyEventExists());

        controller.DeregisterEventNotification(RFID_EVENT_TYPE.TAG_READ_EVENT);
        Assert.False(controller.RFID_IsAnyEventExists());
    }
}
