/*
 * Runs setup against the ngeApi object and converts its connection statuses into RFID result
 * codes. PostConnectInitialize rewires update handlers, rebuilds a disabled registration entry for
 * every NGE event type and loads the region configuration. Only on success does it go on to
 * initialize the reader, push capabilities and reset global data. Region and debounce settings
 * live in the shared globalData object. The regulatory helpers read its active region, so one must
 * be loaded before they are called.
 */
using Zebra.NGE.API;
using rfid.api;
using rfid.api.NGEAPIAdapter;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32;


partial class ReaderController
{
    /// <summary>
    /// A single static logger is shared by every ReaderController instance.
    /// </summary>
    private static readonly ILogger logger = LogManager.GetLogger(typeof(ReaderController));

    /// <summary>
    /// Accepts 0 to 60000 ms. For example, 60000 is stored while 60001 is logged and rejected,
    /// leaving the stored value unchanged. The value only goes into globalData; no reader call
    /// happens here.
    /// </summary>
    internal RFIDResults SetGpiDebounceTime(uint debounceTime)
    {
        if (debounceTime < 0 || debounceTime > 60000)
        {
            logger.Error("RFID_GetGPIDebounceTime:Allowed range for debounceTimeMilliseconds is 0 - 60000 Ms", null, null);
            return RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }
        this.globalData.GpiDebounceTime = debounceTime;
        return RFIDResults.RFID_API_SUCCESS;
    }

    private RFIDResults PostConnectInitialize()
    {
        logger.Info("PostConnectInitialize", null, null);
        // Removing each handler before adding it keeps one subscription per handler if this method
        // runs more than once.
        this.ngeApi.Commands.UpdateProgressNotify -= new EventHandler<double>(this.OnUpdateProgress);
        this.ngeApi.Commands.UpdateMessagesNotify -= new EventHandler<string>(this.OnUpdateMessage);
        this.ngeApi.Commands.UpdateStatusNotify -= new EventHandler<byte>(this.OnUpdateCompleted);
        this.ngeApi.Commands.UpdateProgressNotify += new EventHandler<double>(this.OnUpdateProgress);
        this.ngeApi.Commands.UpdateMessagesNotify += new EventHandler<string>(this.OnUpdateMessage);
        this.ngeApi.Commands.UpdateStatusNotify += new EventHandler<byte>(this.OnUpdateCompleted);
        // The list is replaced, not cleared, so any earlier enabled states are discarded and every
        // event type starts disabled.
        this.eventRegistrations = new List<EventSetting>();
        foreach (NGE_EVENT_TYPE eventType in Enum.GetValues(typeof(NGE_EVENT_TYPE)))
        {
            this.eventRegistrations.Add(new EventSetting()
            {
                EventType = eventType,
                IsEnabled = false
            });
        }
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            result = LoadRegionConfig();
        }
        catch (Exception ex)
        {
            // An exception while loading is treated like any other load failure, so callers see
            // only the not-configured result.
            result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
            logger.Error(ex.Message, null, null);
        }
        // With a failed region load and no region code set yet, this returns before any reader
        // initialization runs.
        if (result != RFIDResults.RFID_API_SUCCESS && this.globalData.activeRegionInfo != null && this.globalData.activeRegionInfo.RegionCode == REGION_CODE.NO_REGION_SET) {
            return RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
        }

        // The order matters: InitializeReader, then PushCapabilities, then ResetGlobalData. On
        // failure none of them run, and any non-success code from LoadRegionConfig is replaced by
        // RFID_READER_REGION_NOT_CONFIGURED.
        if (result == RFIDResults.RFID_API_SUCCESS)
        {
            this.InitializeReader();
            this.PushCapabilities();
            this.ResetGlobalData();
        }
        else
        {
            result = RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
        }

        return result;
    }

    /// <summary>
    /// Several distinct statuses, such as no-ack and recovery mode, collapse into
    /// RFID_API_UNKNOWN_ERROR, and unlisted ones fall to the default.
    /// </summary>
    private RFIDResults MapConnectionStatus(NGE_API_STATUS status)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        switch (status)
        {
            case NGE_API_STATUS.NGE_API_ERROR_ALREADY_CONNECTED:
                result = RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS;
                break;

            case NGE_API_STATUS.NGE_API_ERROR_RX_THREAD_LOCKED:
                result = RFIDResults.RFID_API_UNKNOWN_ERROR;
                break;

            case NGE_API_STATUS.NGE_API_ERROR_NO_ACK:
                result = RFIDResults.RFID_API_UNKNOWN_ERROR;
                break;

            case NGE_API_STATUS.NGE_API_ERROR_CONNECTION_FAILURE:
                result = RFIDResults.RFID_COMM_OPEN_ERROR;
                break;

            case NGE_API_STATUS.NGE_API_ERROR_GET_ERROR:
                result = RFIDResults.RFID_API_UNKNOWN_ERROR;
                break;

            case NGE_API_STATUS.NGE_RADIO_ERROR_RECOVERY_MODE:
                result = RFIDResults.RFID_API_UNKNOWN_ERROR;
                break;

            case NGE_API_STATUS.NGE_BAUDRATE_UNSUPPORTED:
                result = RFIDResults.RFID_INVALID_BAUDRATE;
                break;

            // Only success changes state, setting both the internal and the public connection
            // state to connected.
            case NGE_API_STATUS.NGE_API_STATUS_SUCCESS:
                result = RFIDResults.RFID_API_SUCCESS;
                this.connectionState = CONNECTION_STATE.CONNECTED;
                ConnectionState = RfidConnectionState.CONNECTED;
                break;

            default:
                result = RFIDResults.RFID_API_UNKNOWN_ERROR;
                break;
        }

        return result;
    }

    /// <summary>
    /// Reads globalData.ActiveRegionInfo directly, so an active region must already be set.
    /// </summary>
    private bool MatchesActiveRegulatoryCode(REGULATORY_CONFIG_DATA configData)
    {
        return (configData.regulatoryCode == this.globalData.ActiveRegionInfo.RegulatoryCode);
    }

    private bool IsActiveRegulatoryCode(REGULATORY_CONFIG_DATA configData)
    {
        return (configData.regulatoryCode == this.globalData.ActiveRegionInfo.RegulatoryCode);
    }

    /// <summary>
    /// Compares the region's communication standard with the active region's StandardCode and has
    /// the same active-region precondition.
    /// </summary>
    private bool MatchesActiveCommunicationStandard(REGION_CONFIG_DATA regionData)
    {
        return (regionData.commStnds == this.globalData.ActiveRegionInfo.StandardCode);

    }
}
