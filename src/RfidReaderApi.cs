using System;
using System.Runtime.InteropServices;
using rfid.api;

/// <summary>
/// Class which implements the RfidApi4 interface for the ISCL Transport
/// </summary>
/// <seealso cref="RfidApi4Abstract" />
internal class RfidReaderApi : RfidApi4Abstract
{
    /// <summary>
    /// The RFID connection state
    /// </summary>
    RfidConnectionState RfidConnState;

    /// <summary>
    /// The nge adapter
    /// </summary>
    ReaderController nGEAdapterValue;

    /// <summary>
    /// The is connect from
    /// </summary>
    bool IsConnectFrom;

    /// <summary>
    /// Gets or sets the state of the RFID connection.
    /// </summary>
    /// <value>
    /// The state of the RFID connection.
    /// </value>
    internal override RfidConnectionState RfidConnectionState
    {
        get
        {
            return RfidConnState;
        }
        set
        {
            RfidConnState = value;
        }

    }

    /// <summary>
    /// Gets or sets the NGE adapter.
    /// </summary>
    /// <value>
    /// The NGE adapter.
    /// </value>
    internal override ReaderController nGEAdapter
    {
        get
        {
            return this.nGEAdapterValue;
        }
        set
        {
            this.nGEAdapterValue = value;
        }

    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is connect from rm.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is connect from rm; otherwise, <c>false</c>.
    /// </value>
    internal override bool IsConnectFromRM
    {
        get
        {
            return IsConnectFrom;
        }
        set
        {
            IsConnectFrom = value;
        }

    }

    /// <summary>
    /// Adds an operation to the access sequence.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="operation">The operation.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults AddOperationToAccessSequence([In] IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
    {
        return RfidNativeMethods.AddAccessOperation(readerHandle, ref operation);
    }

    /// <summary>
    /// Adds the pre filter.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="preFilter">The pre filter.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults AddPreFilter([In] IntPtr readerHandle, ref PreFilters.PreFilter preFilter)
    {
        return RfidNativeMethods.AddPreFilter(readerHandle, ref preFilter);
    }


    /// <summary>
    /// Allocates the tag.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>.</returns>
    internal override IntPtr AllocateTag([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.AllocateTagHandle(readerHandle);
    }

    /// <summary>
    /// Allocates the rf survey.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>.</returns>
    internal override IntPtr AllocateRFSurvey([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.AllocateRFSurveyHandle(readerHandle);
    }

    /// <summary>
    /// Access operation.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="tagID">The tag identifier.</param>
    /// <param name="accessOperationParams">The access operation parameters.</param>
    /// <param name="accessFilter">The access filter.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="triggerInfo">The trigger information.</param>
    /// <param name="tagData">The tag data.</param>
    /// <param name="lpTagData">The lp tag data.</param>
    /// <param name="isUTCClockSupported">if set to <c>true</c> [is UTC clock supported].</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults C1G2AccessOperation([In] IntPtr readerHandle, string tagID, ref RfidNativeMethods.AccessOperationParams accessOperationParams, AccessFilter accessFilter, AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, ref TagData tagData, [In][Out] IntPtr lpTagData, [In] bool isUTCClockSupported, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.ExecuteAccess(readerHandle, tagID, ref accessOperationParams, accessFilter, antennaInfo, triggerInfo, ref tagData, lpTagData, isUTCClockSupported, rsvd);
    }

    /// <summary>
    /// Cs the1 g2 specific field write access operation.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="tagID">The tag identifier.</param>
    /// <param name="writeSpecificFieldAccessOperationParams">The write specific field access operation parameters.</param>
    /// <param name="writeFieldCode">The write field code.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults C1G2SpecificFieldWriteAccessOperation([In] IntPtr readerHandle, string tagID, ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams, WRITE_FIELD_CODE writeFieldCode, AntennaInfo antennaInfo, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.WriteSpecificField(readerHandle, tagID, ref writeSpecificFieldAccessOperationParams, writeFieldCode, antennaInfo, rsvd);
    }

    /// <summary>
    /// Clears the reader stats.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ClearReaderStats([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.ClearReaderStats(readerHandle);
    }

    /// <summary>
    /// Connects the specified reader handle.
    /// </summary>
    /// <param name="pReaderHandle">The p reader handle.</param>
    /// <param name="pHostName">Name of the p host.</param>
    /// <param name="port">The port.</param>
    /// <param name="timeOut">The time out.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <param name="SecConnInfoObj">The sec conn information object.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Connect([In] ref IntPtr pReaderHandle, [In] string pHostName, [In] uint port, [In] uint timeOut, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
    {
        // The rsvd argument is not forwarded; the native connect always receives IntPtr.Zero in
        // that slot. pReaderHandle is passed by ref so the native call can fill in the new reader
        // handle, and callers must use the updated value for every later call.
        return RfidNativeMethods.Connect(ref pReaderHandle, pHostName, port, timeOut, System.IntPtr.Zero, ref SecConnInfoObj);
    }

    /// <summary>
    /// Accepts a connection that the reader opened to this host.
    /// </summary>
    /// <param name="pReaderHandle">Receives the reader handle.</param>
    /// <param name="readerSocket">The accepted socket.</param>
    /// <param name="timeOut">The time out.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <param name="SecConnInfoObj">The sec conn information object.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults AcceptConnection([In] ref IntPtr pReaderHandle, [In] System.Net.Sockets.Socket readerSocket, [In] uint timeOut, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
    {
        return RfidNativeMethods.AcceptConnection(ref pReaderHandle, readerSocket, timeOut, rsvd, ref SecConnInfoObj);
    }

    /// <summary>
    /// Connects to reader management.
    /// </summary>
    /// <param name="comport">The comport.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ConnectToReaderManagement(string comport)
    {
        // This transport has no reader-management connection over a COM port, so the port name is
        // ignored and callers always get the unsupported code.
        return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
    }

    /// <summary>
    /// Reconnects the specified reader handle.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Reconnect([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.Reconnect(readerHandle);
    }

    /// <summary>
    /// Deallocates the tag.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="lpTagData">The lp rf survey data.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpTagData)
    {
        return RfidNativeMethods.DeallocateTag(readerHandle, lpTagData);
    }

    /// <summary>
    /// Deallocates the rf survey.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="lpRFSurveyData">The lp rf survey data.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
    {
        return RfidNativeMethods.DeallocateRFSurvey(readerHandle, lpRFSurveyData);
    }

    /// <summary>
    /// Deinitializes the access sequence.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeinitializeAccessSequence([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.DeinitializeAccessSequence(readerHandle);
    }

    /// <summary>
    /// Sets the cable loss compensation.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="cableLossInfo">The cable loss information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In] CableLossCompensation[] cableLossInfo)
    {
        return RfidNativeMethods.SetCableLossCompensation(readerHandleManagementHandle, cableLossInfo);
    }

    /// <summary>
    /// Gets the cable loss compensation.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="cableLossCompensationInfo">The cable loss compensation information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In, Out] ref CableLossCompensation cableLossCompensationInfo)
    {
        return RfidNativeMethods.GetCableLossCompensation(readerHandleManagementHandle, ref cableLossCompensationInfo);
    }

    /// <summary>
    /// Deletes the operation from access sequence.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="opCodeIndex">Index of the op code.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] uint opCodeIndex)
    {
        return RfidNativeMethods.DeleteOperationFromAccessSequence(readerHandle, opCodeIndex);
    }

    /// <summary>
    /// Deletes the pre filter.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="preFilter">The pre filter.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeletePreFilter([In] IntPtr readerHandle, PreFilters.PreFilter preFilter)
    {
        return RfidNativeMethods.DeletePreFilter(readerHandle, preFilter);
    }

    /// <summary>
    /// Deregister's the event notification.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="eventInfo">The event information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeregisterEventNotification([In] IntPtr readerHandle, rfid.api.Events.EventHandle eventInfo)
    {
        return RfidNativeMethods.DeregisterEventNotification(readerHandle, eventInfo);
    }

    /// <summary>
    /// Disconnects the specified reader handle.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Disconnect([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.Disconnect(readerHandle);

    }

    /// <summary>
    /// Imports the profile from reader.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pProfileName">Name of the p profile.</param>
    /// <param name="pProfilePath">The p profile path.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ImportProfileFromReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath)
    {
        return RfidNativeMethods.ImportProfileFromReader(readerHandleManagementHandle, pProfileName, pProfilePath);
    }

    /// <summary>
    /// Gets the profile list.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="profileList">The profile list.</param>
    /// <param name="activeProfileIndex">Index of the active profile.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetProfileList([In] IntPtr readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
    {
        return RfidNativeMethods.GetProfileNames(readerHandleManagementHandle, ref profileList, ref activeProfileIndex);
    }

    /// <summary>
    /// Sets the active profile.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="profileName">Name of the profile.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetActiveProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
    {
        return RfidNativeMethods.SetActiveProfile(readerHandleManagementHandle, profileName);
    }

    /// <summary>
    /// Deletes the profile.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="profileName">Name of the profile.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeleteProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
    {
        return RfidNativeMethods.DeleteProfile(readerHandleManagementHandle, profileName);
    }

    /// <summary>
    /// Enables the GPI port.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="portNumber">The port number.</param>
    /// <param name="gpiEnable">The GPI enable.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults EnableGPIPort([In] IntPtr readerHandle, [In] uint portNumber, [In] byte gpiEnable)
    {
        return RfidNativeMethods.EnableGPIPort(readerHandle, portNumber, gpiEnable);
    }

    /// <summary>
    /// Enables the read point.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="readpointStatus">The readpoint status.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults EnableReadPoint([In] IntPtr readerHandleManagementHandle, [In] ushort antennaID, READPOINT_STATUS readpointStatus)
    {
        return RfidNativeMethods.SetReadPointStatus(readerHandleManagementHandle, antennaID, readpointStatus);
    }

    /// <summary>
    /// Gets the antenna configuration.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="antennaConfig">The antenna configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] ref Antennas.Config antennaConfig)
    {
        return RfidNativeMethods.GetAntennaConfig(readerHandle, antennaID, ref antennaConfig);
    }

    /// <summary>
    /// Gets the antenna mode.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pAntennaMode">The p antenna mode.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetAntennaMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref ANTENNA_MODE pAntennaMode)
    {
        return RfidNativeMethods.GetAntennaMode(readerHandleManagementHandle, ref pAntennaMode);
    }

    /// <summary>
    /// Turns the off radio when idle.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="Timeout">The timeout.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults TurnOffRadioWhenIdle([In] IntPtr readerHandleManagementHandle, [In] int Timeout)
    {
        return RfidNativeMethods.TurnOffRadioWhenIdle(readerHandleManagementHandle, Timeout);
    }

    /// <summary>
    /// Gets the radio idle timeout.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="Timeout">The timeout.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetRadioIdleTimeout([In] IntPtr readerHandleManagementHandle, [In, Out] ref int Timeout)
    {
        return RfidNativeMethods.GetRadioIdleTimeout(readerHandleManagementHandle, ref Timeout);
    }

    /// <summary>
    /// Installs the user app.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="pathToPackage">The path to package.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults InstallUserApp([In] IntPtr readerManagementHandle, [In] string pathToPackage)
    {
        return RfidNativeMethods.InstallUserApp(readerManagementHandle, pathToPackage);
    }

    /// <summary>
    /// Uninstalls the user application.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="appName">Name of the application.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults UninstallUserApp([In] IntPtr readerManagementHandle, [In] string appName)
    {
        return RfidNativeMethods.UninstallUserApp(readerManagementHandle, appName);
    }

    /// <summary>
    /// Starts the user application.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="appName">Name of the application.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StartUserApp([In] IntPtr readerManagementHandle, [In] string appName)
    {
        return RfidNativeMethods.StartUserApp(readerManagementHandle, appName);
    }

    /// <summary>
    /// Stops the user application.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="appName">Name of the application.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopUserApp([In] IntPtr readerManagementHandle, [In] string appName)
    {
        return RfidNativeMethods.StopUserApp(readerManagementHandle, appName);
    }

    /// <summary>
    /// Sets the automatic start user application.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="appName">Name of the application.</param>
    /// <param name="autoStart">if set to <c>true</c> [automatic start].</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetAutoStartUserApp([In] IntPtr readerManagementHandle, [In] string appName, [In] bool autoStart)
    {
        return RfidNativeMethods.SetAutoStartUserApp(readerManagementHandle, appName, autoStart);
    }

    /// <summary>
    /// Gets the user application run status.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="appName">Name of the application.</param>
    /// <param name="runStatus">if set to <c>true</c> [run status].</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetUserAppRunStatus([In] IntPtr readerManagementHandle, [In] string appName, [In] ref bool runStatus)
    {
        return RfidNativeMethods.GetUserAppRunStatus(readerManagementHandle, appName, ref runStatus);

    }

    /// <summary>
    /// Lists the user applications.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="AppInfoList">The application information list.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ListUserApps([In] IntPtr readerManagementHandle, [In, Out] UserAppInfo[] AppInfoList)
    {
        return RfidNativeMethods.GetUserAppList(readerManagementHandle, AppInfoList);
    }

    /// <summary>
    /// Gets the number installed apps.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="pNumApps">The p number applications.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetNumInstalledApps([In] IntPtr readerManagementHandle, [In, Out] ref uint pNumApps)
    {
        return RfidNativeMethods.GetNumInstalledApps(readerManagementHandle, ref pNumApps);
    }

    /// <summary>
    /// Gets the DLL version information.
    /// </summary>
    /// <param name="versionInfo">The version information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetDllVersionInfo([In, Out] ref DllVersionInfo versionInfo)
    {
        return RfidNativeMethods.GetDllVersionInfo(ref versionInfo);
    }

    /// <summary>
    /// Gets the error description.
    /// </summary>
    /// <param name="errorCode">The error code.</param>
    /// <param name="lpErrorDesc">The lp error desc.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetErrorDescription([In] RFIDResults errorCode, [In, Out] ref ErrorDescription lpErrorDesc)
    {
        return RfidNativeMethods.GetResultDetail(errorCode, ref lpErrorDesc);
    }

    /// <summary>
    /// Gets the event data.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="eventType">Type of the event.</param>
    /// <param name="eventData">The event data.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetEventData([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, Object eventData)
    {
        return RfidNativeMethods.ReadEventData(readerHandle, eventType, eventData);
    }

    /// <summary>
    /// Gets the GPI state.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="portNumber">The port number.</param>
    /// <param name="pGPIState">State of the p GPI.</param>
    /// <param name="pState">State of from.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetGPIState([In] IntPtr readerHandle, [In] uint portNumber, [In, Out] ref byte pGPIState, [In, Out] ref GPI_PORT_STATE pState)
    {
        return RfidNativeMethods.GetGpiPortState(readerHandle, portNumber, ref pGPIState, ref pState);
    }

    /// <summary>
    /// Gets the GPO state.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="portNumber">The port number.</param>
    /// <param name="pGPOState">State of the p GPO.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In, Out] ref byte pGPOState)
    {
        return RfidNativeMethods.GetGPOState(readerHandle, portNumber, ref pGPOState);
    }

    /// <summary>
    /// Gets the last access result.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="pSuccessCount">The p success count.</param>
    /// <param name="pFailureCount">The p failure count.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetLastAccessResult([In] IntPtr readerHandle, [In, Out] ref uint pSuccessCount, [In, Out] ref uint pFailureCount)
    {
        return RfidNativeMethods.GetLastAccessResult(readerHandle, ref pSuccessCount, ref pFailureCount);
    }

    /// <summary>
    /// Gets the last error information.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="lpErrorInfo">The lp error information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetLastErrorInfo([In] IntPtr readerHandle, [In, Out] ref ErrorInfo lpErrorInfo)
    {
        return RfidNativeMethods.GetLastErrorInfo(readerHandle, ref lpErrorInfo);
    }

    /// <summary>
    /// Gets the physical antenna properties.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="pbEnable">if set to <c>true</c> [pb enable].</param>
    /// <param name="pAntennaGain">The p antenna gain.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref bool pbEnable, [In, Out] ref uint pAntennaGain)
    {
        return RfidNativeMethods.GetPhysicalAntennaProperties(readerHandle, antennaID, ref pbEnable, ref pAntennaGain);
    }


    /// <summary>
    /// Gets the state of the radio power.
    /// </summary>
    /// <param name="m_hReaderHandle">The m h reader handle.</param>
    /// <param name="powerState">State of the power.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetRadioPowerState([In] IntPtr m_hReaderHandle, ref RADIO_POWER_STATE powerState)
    {
        return RfidNativeMethods.GetRadioPowerState(m_hReaderHandle, ref powerState);
    }

    /// <summary>
    /// Gets the sled battery status.
    /// </summary>
    /// <param name="m_hReaderHandle">The m h reader handle.</param>
    /// <param name="SledBatteryStatus">The sled battery status.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetSledBatteryStatus([In] IntPtr m_hReaderHandle, ref SledBatteryInfo SledBatteryStatus)
    {
        return RfidNativeMethods.GetSledBatteryStatus(m_hReaderHandle, ref SledBatteryStatus);
    }

    /// <summary>
    /// Gets the reader caps.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="readerCaps">The reader caps.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetReaderCaps([In] IntPtr readerHandle, ReaderCapabilities readerCaps)
    {
        return RfidNativeMethods.GetReaderCapabilities(readerHandle, readerCaps);
    }

    /// <summary>
    /// Gets the reader stats.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="readerStats">The reader stats.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetReaderStats([In] IntPtr readerHandle, [In] ushort antennaID, ref ReaderStatistics readerStats)
    {
        return RfidNativeMethods.GetReaderStatistics(readerHandle, antennaID, ref readerStats);
    }

    /// <summary>
    /// Gets the read point status.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="readpointStatus">The readpoint status.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetReadPointStatus([In] IntPtr readerHandleManagementHandle, [In] ushort antennaID, ref READPOINT_STATUS readpointStatus)
    {
        return RfidNativeMethods.GetReadPointStatus(readerHandleManagementHandle, antennaID, ref readpointStatus);
    }

    /// <summary>
    /// Gets the read tags.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="numberOfTags">The number of tags.</param>
    /// <param name="isUTCClockSupported">if set to <c>true</c> [is UTC clock supported].</param>
    /// <returns>TagData Array of all read tags.</returns>
    internal override TagData[] GetReadTags([In] IntPtr readerHandle, int numberOfTags, [In] bool isUTCClockSupported)
    {
        return RfidNativeMethods.GetTagDataArray(readerHandle, numberOfTags, isUTCClockSupported);
    }

    /// <summary>
    /// Gets the rf survey data.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="dataCount">The data count.</param>
    /// <param name="isUTCClockSupported">if set to <c>true</c> [is UTC clock supported].</param>
    /// <returns>RFSurveyData Array of rf survey data.</returns>
    internal override RFSurveyData[] GetRFSurveyData([In] IntPtr readerHandle, int dataCount, [In] bool isUTCClockSupported)
    {
        return RfidNativeMethods.GetSurveyDataArray(readerHandle, dataCount, isUTCClockSupported);
    }

    /// <summary>
    /// Gets the stationary tags.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetstationaryTags([In] IntPtr readerHandle)
    {
        // The event data pointer is IntPtr.Zero, so the native call gets no buffer to fill. Only
        // the result code of the autonomous-event query reaches the caller.
        return RfidNativeMethods.RFID_GetEventData(readerHandle, RFID_EVENT_TYPE.AUTONOMOUS_EVENT, System.IntPtr.Zero);
    }

    /// <summary>
    /// Gets the rf survey.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="isUTCClockSupported">if set to <c>true</c> [is UTC clock supported].</param>
    /// <returns>RFSurveyData.</returns>
    internal override RFSurveyData GetRFSurvey([In] IntPtr readerHandle, [In] bool isUTCClockSupported)
    {
        return RfidNativeMethods.GetSurveyData(readerHandle, isUTCClockSupported);
    }

    /// <summary>
    /// Purges the tags.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PurgeTags([In] IntPtr readerHandle, IntPtr rsvd)
    {
        return RfidNativeMethods.PurgeTags(readerHandle, rsvd);
    }

    /// <summary>
    /// Gets the rf mode.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="pRFMode">The p rf mode.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetRFMode([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref Antennas.RFMode pRFMode)
    {
        return RfidNativeMethods.GetRfMode(readerHandle, antennaID, ref pRFMode);
    }

    /// <summary>
    /// Gets the singulation control.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="pSingulationControl">The p singulation control.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref Antennas.SingulationControl pSingulationControl)
    {
        return RfidNativeMethods.GetSingulationControl(readerHandle, antennaID, ref pSingulationControl);
    }

    /// <summary>
    /// Gets the system information.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="systemInfo">The system information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetSystemInfo([In] IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
    {
        return RfidNativeMethods.GetSystemInfo(readerHandleManagementHandle, ref systemInfo);
    }

    /// <summary>
    /// Gets the health status.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="serviceID">The service identifier.</param>
    /// <param name="healthStatus">The health status.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetHealthStatus([In] IntPtr readerHandleManagementHandle, [In] SERVICE_ID serviceID, [In, Out] ref HEALTH_STATUS healthStatus, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.GetHealthStatus(readerHandleManagementHandle, serviceID, ref healthStatus, rsvd);
    }

    /// <summary>
    /// Gets the update status.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="updateStatus">The update status.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetUpdateStatus([In] IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
    {
        return RfidNativeMethods.GetUpdateStatus(readerHandleManagementHandle, ref updateStatus);
    }

    /// <summary>
    /// Gets the local time.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="dateTime">The date time.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetLocalTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref DateTime dateTime)
    {
        return RfidNativeMethods.GetReaderClock(readerHandleManagementHandle, ref dateTime);
    }

    /// <summary>
    /// Sets the local time.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="dateTime">The date time.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetLocalTime([In] IntPtr readerHandleManagementHandle, [In] ref DateTime dateTime)
    {
        return RfidNativeMethods.SetReaderClock(readerHandleManagementHandle, ref dateTime);
    }

    /// <summary>
    /// Gets the time zone list.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="timeZoneList">The time zone list.</param>
    /// <param name="activeTimeZoneIndex">Index of the active time zone.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetTimeZoneList([In] IntPtr readerHandleManagementHandle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
    {
        return RfidNativeMethods.GetTimeZones(readerHandleManagementHandle, ref timeZoneList, ref activeTimeZoneIndex);
    }

    /// <summary>
    /// Sets the time zone.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="timeZoneIndex">Index of the time zone.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetTimeZone([In] IntPtr readerHandleManagementHandle, [In] ushort timeZoneIndex)
    {
        return RfidNativeMethods.SetTimeZone(readerHandleManagementHandle, timeZoneIndex);
    }

    /// <summary>
    /// Gets the usb operation mode.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pUSBOperationInfo">The p usb operation information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
    {
        return RfidNativeMethods.GetUsbOperationMode(readerHandleManagementHandle, ref pUSBOperationInfo);
    }

    /// <summary>
    /// Gets the state of the power negotiation.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pPowerNegInfo">The p power neg information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In, Out] ref bool pPowerNegInfo)
    {
        return RfidNativeMethods.GetPowerNegotiationState(readerHandleManagementHandle, ref pPowerNegInfo);
    }

    /// <summary>
    /// Gets the power negotiation status.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pPowerNegotiationInfo">The p power negotiation information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetPowerNegotiationStatus([In] IntPtr readerHandleManagementHandle, [In, Out] ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
    {
        return RfidNativeMethods.GetPowerNegotiationStatus(readerHandleManagementHandle, ref pPowerNegotiationInfo);
    }

    /// <summary>
    /// Sets the state of the power negotiation.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pPowerNegInfo">The p power neg information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In] bool pPowerNegInfo)
    {
        return RfidNativeMethods.SetPowerNegotiationState(readerHandleManagementHandle, pPowerNegInfo);
    }

    /// <summary>
    /// Sets the usb operation mode.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pUSBOperationInfo">The p usb operation information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
    {
        return RfidNativeMethods.SetUsbOperationMode(readerHandleManagementHandle, ref pUSBOperationInfo);
    }

    /// <summary>
    /// Gets the GPI debounce time.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pDebounceTime">The p debounce time.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref uint pDebounceTime, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.GetGPIDebounceTime(readerHandleManagementHandle, ref pDebounceTime, rsvd);
    }

    /// <summary>
    /// Sets the GPI debounce time.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="debounceTime">The debounce time.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In] uint debounceTime, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.SetGPIDebounceTime(readerHandleManagementHandle, debounceTime, rsvd);
    }

    /// <summary>
    /// Sets the user LED.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="ledInfo">The led information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetUserLED([In] IntPtr readerHandleManagementHandle, [In] ref LedInfo ledInfo)
    {
        return RfidNativeMethods.SetLedStatus(readerHandleManagementHandle, ref ledInfo);
    }

    /// <summary>
    /// Gets the reader information.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="readerInfo">The reader information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetReaderInfo([In] IntPtr readerHandleManagementHandle, [In, Out] ref ReaderInfo readerInfo)
    {
        return RfidNativeMethods.GetReaderInfo(readerHandleManagementHandle, ref readerInfo);
    }

    /// <summary>
    /// Sets the reader information.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="readerInfo">The reader information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetReaderInfo([In] IntPtr readerHandleManagementHandle, [In] ref ReaderInfo readerInfo)
    {
        return RfidNativeMethods.SetReaderInfo(readerHandleManagementHandle, ref readerInfo);
    }

    /// <summary>
    /// Changes the password.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="changePassword">The change password.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ChangePassword([In] IntPtr readerHandleManagementHandle, [In] ref UserInfo changePassword)
    {
        return RfidNativeMethods.ChangePassword(readerHandleManagementHandle, ref changePassword);
    }

    /// <summary>
    /// Gets the LLRP connection configuration.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="LLRPConnectionConfig">The LLRP connection configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In, Out] ref LLRPConnectionConfig LLRPConnectionConfig)
    {
        return RfidNativeMethods.GetLlrpConnectionConfig(readerHandleManagementHandle, ref LLRPConnectionConfig);
    }

    /// <summary>
    /// Sets the LLRP connection configuration.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="LLRPConnectionConfig">The LLRP connection configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In] ref LLRPConnectionConfig LLRPConnectionConfig)
    {
        return RfidNativeMethods.SetLlrpConnectionConfig(readerHandleManagementHandle, ref LLRPConnectionConfig);
    }

    /// <summary>
    /// Initiates the LLRP connection from reader.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults InitiateLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.InitiateLLRPConnectionFromReader(readerHandleManagementHandle, rsvd);
    }

    /// <summary>
    /// Disconnects the LLRP connection from reader.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DisconnectLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle)
    {
        return RfidNativeMethods.DisconnectLLRPConnectionFromReader(readerHandleManagementHandle);
    }

    /// <summary>
    /// Initializes the access sequence.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults InitializeAccessSequence([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.InitializeAccessSequence(readerHandle);
    }

    /// <summary>
    /// Logins the specified reader management handle.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="loginInfo">The login information.</param>
    /// <param name="readerType">Type of the reader.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Login([In, Out] ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, [In] IntPtr rsvd)
    {
        // The management handle is passed by ref because a successful login writes a new handle
        // into it. Callers must keep that value for Logout and for all management-handle methods.
        return RfidNativeMethods.Login(ref readerHandleManagementHandle, loginInfo, readerType, rsvd);
    }

    /// <summary>
    /// Logouts the specified reader management handle.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Logout([In] IntPtr readerHandleManagementHandle)
    {
        return RfidNativeMethods.Logout(readerHandleManagementHandle);
    }

    /// <summary>
    /// Performs the inventory.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="postFilter">The post filter.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="triggerInfo">The trigger information.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformInventory([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.PerformInventory(readerHandle, postFilter, antennaInfo, triggerInfo, rsvd);
    }

    /// <summary>
    /// Performs the rf survey.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="lpRfSurveyStopTriggerInfo">The lp rf survey stop trigger information.</param>
    /// <param name="startFrequency">The start frequency.</param>
    /// <param name="endFrequency">The end frequency.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformRFSurvey([In] IntPtr readerHandle, [In] ushort antennaID, [In] TriggerInfo lpRfSurveyStopTriggerInfo, [In] uint startFrequency, [In] uint endFrequency, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.PerformRFSurvey(readerHandle, antennaID, lpRfSurveyStopTriggerInfo, startFrequency, endFrequency, rsvd);
    }

    /// <summary>
    /// Performs the tag locationing.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="tagID">The tag identifier.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformTagLocationing([In] IntPtr readerHandle, string tagID, [In] AntennaInfo antennaInfo)
    {
        return RfidNativeMethods.PerformTagLocationing(readerHandle, tagID, antennaInfo);
    }

    /// <summary>
    /// Performs the nxp eas scan.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="triggerInfo">The trigger information.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformNXPEASScan([In] IntPtr readerHandle, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.PerformNXPEASScan(readerHandle, antennaInfo, triggerInfo, rsvd);
    }

    /// <summary>
    /// Stops the tag locationing.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopTagLocationing([In] IntPtr readerHandle)
    {
        // This returns the native result as is, with no retry or state tracking in this layer.
        return RfidNativeMethods.StopTagLocationing(readerHandle);
    }



    /// <summary>
    /// Stops the nxp eas scan.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopNXPEASScan([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.StopNXPEASScan(readerHandle);
    }

    /// <summary>
    /// Registers the event notification.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="eventInfo">The event information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults RegisterEventNotification([In] IntPtr readerHandle, rfid.api.Events.EventHandle eventInfo)
    {
        return RfidNativeMethods.RegisterEventNotification(readerHandle, eventInfo);
    }

    /// <summary>
    /// Sets the event notification parameters.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="eventType">Type of the event.</param>
    /// <param name="debugMask">The debug mask.</param>
    /// <param name="offSet">The offset.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetEventNotificationParams([In] IntPtr readerHandle, RFID_EVENT_TYPE eventType, string debugMask, UInt16 offSet)
    {
        return RfidNativeMethods.SetEventNotificationParams(readerHandle, eventType, debugMask, offSet);
    }

    /// <summary>
    /// Resets the configuration to factory defaults.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ResetConfigToFactoryDefaults([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.ResetConfigToFactoryDefaults(readerHandle);
    }

    /// <summary>
    /// Saves the LLRP configuration.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.SaveLlrpConfig(readerHandle, rsvd);
    }

    /// <summary>
    /// Gets the save LLRP configuration status.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="pSaveStatus">The p save status.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetSaveLlrpConfigStatus([In] IntPtr readerHandle, [In, Out] ref byte pSaveStatus)
    {
        return RfidNativeMethods.GetSaveLlrpConfigStatus(readerHandle, ref pSaveStatus);
    }

    /// <summary>
    /// Restarts the specified reader management handle.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults Restart([In] IntPtr readerHandleManagementHandle)
    {
        return RfidNativeMethods.Restart(readerHandleManagementHandle);
    }

    /// <summary>
    /// Gets the tag storage settings.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="tagStorageSettings">The tag storage settings.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetTagStorageSettings([In] IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
    {
        return RfidNativeMethods.GetTagStorageSettings(readerHandle, ref tagStorageSettings);
    }

    /// <summary>
    /// Sets the tag storage settings.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="tagStorageSettings">The tag storage settings.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetTagStorageSettings([In] IntPtr readerHandle, rfid.api.TagStorageSettings tagStorageSettings)
    {
        return RfidNativeMethods.SetTagStorageSettings(readerHandle, tagStorageSettings);
    }

    /// <summary>
    /// Sets the antenna configuration.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="antennaConfig">The antenna configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.Config antennaConfig)
    {
        return RfidNativeMethods.SetAntennaConfig(readerHandle, antennaID, antennaConfig);
    }


    /// <summary>
    /// Sets the antenna rf configuration.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="antennaRfConfig">The antenna radio frequency configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.AntennaRfConfig antennaRfConfig)
    {
        return RfidNativeMethods.SetAntennaRfConfig(readerHandle, antennaID, antennaRfConfig);
    }

    /// <summary>
    /// Gets the antenna rf configuration.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="antennaRfConfig">The antenna radio frequency configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaID, [Out] Antennas.AntennaRfConfig antennaRfConfig)
    {
        return RfidNativeMethods.GetAntennaRfConfig(readerHandle, antennaID, antennaRfConfig);
    }

    /// <summary>
    /// Sets the antenna mode.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="antennaMode">The antenna mode.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetAntennaMode([In] IntPtr readerHandleManagementHandle, [In] ANTENNA_MODE antennaMode)
    {
        return RfidNativeMethods.SetAntennaMode(readerHandleManagementHandle, antennaMode);
    }

    /// <summary>
    /// Sets the GPO state.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="portNumber">The port number.</param>
    /// <param name="gpoState">State of the gpo.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In] byte gpoState)
    {
        return RfidNativeMethods.SetGPOState(readerHandle, portNumber, gpoState);
    }

    /// <summary>
    /// Sets the duty cycle.
    /// </summary>
    /// <param name="m_hReaderHandle">The m h reader handle.</param>
    /// <param name="dutyCycleIndex">Index of the duty cycle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetDutyCycle([In] IntPtr m_hReaderHandle, ushort dutyCycleIndex)
    {
        return RfidNativeMethods.SetDutyCycle(m_hReaderHandle, dutyCycleIndex);
    }

    /// <summary>
    /// Gets the duty cycle.
    /// </summary>
    /// <param name="m_hReaderHandle">The m h reader handle.</param>
    /// <param name="dutyCycleIndex">Index of the duty cycle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetDutyCycle([In] IntPtr m_hReaderHandle, ref ushort dutyCycleIndex)
    {
        return RfidNativeMethods.GetDutyCycle(m_hReaderHandle, ref dutyCycleIndex);
    }

    /// <summary>
    /// Sets the state of the radio power.
    /// </summary>
    /// <param name="m_hReaderHandle">The m h reader handle.</param>
    /// <param name="powerState">State of the power.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetRadioPowerState([In] IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
    {
        return RfidNativeMethods.SetRadioPowerState(m_hReaderHandle, powerState);
    }

    /// <summary>
    /// Sets the rf mode.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="pRFMode">The p rf mode.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetRFMode([In] IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.RFMode pRFMode)
    {
        return RfidNativeMethods.SetRfMode(readerHandle, antennaID, pRFMode);
    }

    /// <summary>
    /// Sets the singulation control.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="antennaID">The antenna identifier.</param>
    /// <param name="pSingulationControl">The p singulation control.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.SingulationControl pSingulationControl)
    {
        return RfidNativeMethods.SetSingulationControl(readerHandle, antennaID, pSingulationControl);
    }

    /// <summary>
    /// Sets the trace level.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="traceLevel">The trace level.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetTraceLevel([In] IntPtr readerHandle, [In] uint traceLevel)
    {
        return RfidNativeMethods.SetTraceLevel(readerHandle, traceLevel);
    }

    /// <summary>
    /// Stops the access sequence.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopAccessSequence([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.StopAccessSequence(readerHandle);
    }

    /// <summary>
    /// Stops the inventory.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopInventory([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.StopInventory(readerHandle);
    }

    /// <summary>
    /// Stops the rf survey.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopRFSurvey([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.StopRFSurvey(readerHandle);
    }

    /// <summary>
    /// Adds the zone.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="zoneId">The zone identifier.</param>
    /// <param name="zoneConfig">The zone configuration.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults AddZone([In] IntPtr readerHandle, [In] ushort zoneId, [In] Zones.ZoneConfig zoneConfig)
    {
        return RfidNativeMethods.AddZone(readerHandle, zoneId, zoneConfig);
    }

    /// <summary>
    /// Deletes the zone.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="zoneId">The zone identifier.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults DeleteZone([In] IntPtr readerHandle, [In] ushort zoneId)
    {
        return RfidNativeMethods.DeleteZone(readerHandle, zoneId);
    }

    /// <summary>
    /// Performs the zone inventory.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="postFilter">The post filter.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="triggerInfo">The trigger information.</param>
    /// <param name="zoneSequence">The zone sequence.</param>
    /// <param name="rsvd">The RSVD.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformZoneInventory([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] ZoneSequence zoneSequence, [In] IntPtr rsvd)
    {
        return RfidNativeMethods.PerformZoneInventory(readerHandle, postFilter, antennaInfo, triggerInfo, zoneSequence, rsvd);
    }

    /// <summary>
    /// Updates the radio firmware.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pFileName">Name of the p file.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults UpdateRadioFirmware([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
    {
        return RfidNativeMethods.UpdateRadioFirmware(readerHandleManagementHandle, pFileName);
    }

    /// <summary>
    /// Updates the radio configuration.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pFileName">Name of the p file.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults UpdateRadioConfig([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
    {
        return RfidNativeMethods.UpdateRadioConfig(readerHandleManagementHandle, pFileName);
    }

    /// <summary>
    /// Updates the software.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="softwareUpdateInfo">The software update information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults UpdateSoftware([In] IntPtr readerHandleManagementHandle, [In] SoftwareUpdateInfo softwareUpdateInfo)
    {
        return RfidNativeMethods.UpdateSoftware(readerHandleManagementHandle, softwareUpdateInfo);
    }

    /// <summary>
    /// Exports the profile to reader.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="pProfileName">Name of the p profile.</param>
    /// <param name="pProfilePath">The p profile path.</param>
    /// <param name="activation">if set to <c>true</c> [activation].</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults ExportProfileToReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath, [In] bool activation)
    {
        return RfidNativeMethods.ExportProfileToReader(readerHandleManagementHandle, pProfileName, pProfilePath, activation);
    }

    /// <summary>
    /// Gets the supported region list.
    /// </summary>
    /// <param name="readerHandleManagementHandle">The reader handle management handle.</param>
    /// <param name="regionNameList">The region name list.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetSupportedRegionList([In] IntPtr readerHandleManagementHandle, ref string[] regionNameList)
    {
        return RfidNativeMethods.GetRegionNames(readerHandleManagementHandle, ref regionNameList);
    }

    /// <summary>
    /// Gets the region standard list.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="regionName">Name of the region.</param>
    /// <param name="standardInfoList">The standard information list.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetRegionStandardList([In] IntPtr readerManagementHandle, [In] String regionName, ref ReaderRegion.CommunicationStandardInfo[] standardInfoList)
    {
        return RfidNativeMethods.GetCommunicationStandards(readerManagementHandle, regionName, ref standardInfoList);
    }

    /// <summary>
    /// Sets the active region.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="regionName">Name of the region.</param>
    /// <param name="CommunicationStandardName">Name of the communication standard.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetActiveRegion([In] IntPtr readerManagementHandle, [In] String regionName, [In] String CommunicationStandardName)
    {
        return RfidNativeMethods.SetRegionStandard(readerManagementHandle, regionName, CommunicationStandardName);
    }

    /// <summary>
    /// Gets the active region.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="activeRegionInfo">The active region information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetActiveRegion([In] IntPtr readerManagementHandle, ref ReaderRegion.ActiveRegionInfo activeRegionInfo)
    {
        return RfidNativeMethods.GetActiveRegion(readerManagementHandle, ref activeRegionInfo);
    }

    /// <summary>
    /// Gets the active region standard information.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="communicationStandardInfo">The communication standard information.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults GetActiveRegionStandardInfo([In] IntPtr readerManagementHandle, ref ReaderRegion.CommunicationStandardInfo communicationStandardInfo)
    {
        return RfidNativeMethods.GetCommunicationStandard(readerManagementHandle, ref communicationStandardInfo);
    }

    /// <summary>
    /// Sets the frequency setting.
    /// </summary>
    /// <param name="readerManagementHandle">The reader management handle.</param>
    /// <param name="enableFrequencyHopping">The enable frequency hopping.</param>
    /// <param name="channelIndexList">The channel index list.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults SetFrequencySetting([In] IntPtr readerManagementHandle, [In] byte enableFrequencyHopping, [In] System.Int32[] channelIndexList)
    {
        return RfidNativeMethods.SetChannelList(readerManagementHandle, enableFrequencyHopping, channelIndexList);
    }


    /// <summary>
    /// Performs the nxp brand check.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <param name="postFilter">The post filter.</param>
    /// <param name="antennaInfo">The antenna information.</param>
    /// <param name="triggerInfo">The trigger information.</param>
    /// <param name="brandID">The brand identifier.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults PerformNXPBrandCheck([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] ushort brandID)
    {
        return RfidNativeMethods.PerformNXPBrandCheck(readerHandle, postFilter, antennaInfo, triggerInfo, brandID);
    }

    /// <summary>
    /// Stops the nxp brand check.
    /// </summary>
    /// <param name="readerHandle">The reader handle.</param>
    /// <returns>RFIDResults.RFID_API_SUCCESS if the operation is successful; a different code otherwise.</returns>
    internal override RFIDResults StopNXPBrandCheck([In] IntPtr readerHandle)
    {
        return RfidNativeMethods.RFID_NXPStopBrandCheck(readerHandle);
    }

    /// <summary>
    /// Sends a signal to the event object and waits twice the time specified
    /// </summary>
    /// <returns>
    /// 0 indicates at timeout occurs.
    /// 2 indicates the event object is unexpectedly deleted while waiting.
    /// 1 indicates the event is set beginning to wait or set during the period of twice the specified timeout.
    /// </returns>
    /// <param name='m_hCancelAndReWaitEvent'>
    /// m_hCancelAndReWaitEvent System event object handle.
    /// </param>
    internal override int rfidUtils_SetEvent(IntPtr m_hCancelAndReWaitEvent)
    {
        // The int from the native helper is returned unchanged, so callers must read it by the
        // 0/1/2 meaning given above.
        return RfidNativeMethods.rfidUtils_SetEvent(m_hCancelAndReWaitEvent);
    }

    /// <summary>
    /// Creates an event.
    /// </summary>
    /// <returns>An event handle.</returns>
    /// <param name='passZero'>
    /// Not currently used.
    /// </param>
    /// <param name='manualReset'>
    /// Reset style.
    /// </param>
    /// <param name='initState'>
    /// Init style.
    /// </param>
    /// <param name='name'>
    /// Name.
    /// </param>
    internal override IntPtr rfidUtils_CreateEvent(IntPtr passZero, int manualReset, int initState, string name)
    {
        // Ownership of the returned event handle passes to the caller, who must release it through
        // rfidUtils_CloseHandle.
        return RfidNativeMethods.rfidUtils_CreateEvent(passZero, manualReset, initState, name);
    }

    /// <summary>
    /// Closes an open object handle.
    /// </summary>
    /// <returns>
    /// True on success, false on failure.
    /// </returns>
    /// <param name='hObject'>
    /// An open object handle.
    /// </param>
    internal override bool rfidUtils_CloseHandle(IntPtr hObject)
    {
        return RfidNativeMethods.rfidUtils_CloseHandle(hObject);
    }

    /// <summary>
    /// Waits until the specified object is in the signaled state or the time-out
    /// interval elapses.
    /// When the specified interval elapses, the return value is WAIT_TIMEOUT.
    /// </summary>
    /// <returns>
    /// If the function succeeds, the return value indicates the event that caused the function to
    /// return.  It can be one of the following values:
    /// WAIT_ABANDONED - 0x00000080  - The specified object is a mutex object that was not released by the thread that
    /// owned the mutex object before the owning thread terminated.  Ownership
    /// of the mutex object is granted to the calling thread, and the mutex
    /// is set to nonsignaled state.
    /// WAIT_OBJECT_0  - 0x00000000  - The state of the specified object is signaled.
    /// If the function fails, the return value is WAIT_FAILED (0xFFFFFFFF).  Use
    /// GetLastError() for extended error information
    /// </returns>
    /// <param name='lpHandle'>
    /// An open object handle.
    /// </param>
    /// <param name='dwMilliseconds'>
    /// The time-out interval, in milliseconds. If a nonzero value is specified, the function waits until the
    /// object is signaled or the interval elapses. If dwMilliseconds is zero,
    /// the function does not enter a wait state if the object is not signaled;
    /// it always returns immediately.If dwMilliseconds is INFINITE(0xffffffff), the function will return only
    /// when the object is signaled.
    /// </param>
    internal override uint rfidUtils_WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds)
    {
        // The wait result is returned raw. Callers must compare it against the wait constants
        // themselves, including WAIT_FAILED.
        return RfidNativeMethods.rfidUtils_WaitForSingleObject(lpHandle, dwMilliseconds);
    }

    /// <summary>
    /// Sets the specified event object to the nonsignaled state.
    /// </summary>
    /// <returns>
    /// 0 indicates failure. 1 indicates success.
    /// </returns>
    /// <param name='hEvent'>
    /// An event object handle.
    /// </param>
    internal override int rfidUtils_ResetEvent(IntPtr hEvent)
    {
        return RfidNativeMethods.rfidUtils_ResetEvent(hEvent);
    }

    /// <summary>
    /// Channel status is not available for this transport.
    /// </summary>
    /// <returns>Always null.</returns>
    public override System.Collections.Generic.List<string> GetChannelsStatus()
    {
        return null;
    }

    /// <summary>
    /// Waits until the specified objects are in the signaled state or the time-out
    /// interval elapses.
    /// </summary>
    /// <returns>
    /// If the function succeeds, the return value indicates the event that caused the function to
    /// return.  If the return value is WAIT_OBJECT_0 + n,
    /// nCount is the index of the event handle in the lpHandles array.
    /// If the return value is WAIT_TIMEOUT, the interval elapsed and no object is signaled.
    /// If the return value is WAIT_ABANDONED_0 + n,
    /// nCount is the index of the event handle in lpHandles array that is mutex object.  The
    /// system granted ownership of the handle to the calling thread, and set the handle to
    /// nonsignaled state.
    /// If the function fails, the return value is 
    /// WAIT_FAILED (0xFFFFFFFF)
    /// </returns>
    /// <param name='nCount'>
    /// Integer describing how may objects (handles) exist
    /// in the lpHandles array.
    /// </param>
    /// <param name='lpHandles'>
    /// Array of object (handles).
    /// </param>
    /// <param name='fWaitAll'>
    /// Boolean describing impact, true: wait for all objects
    /// in the lpHandles Array to be signalled, false:  wait 
    /// for anyone object to be signals.
    /// </param>
    /// <param name='dwMilliseconds'>
    /// Milliseconds to wait for object (0 is no wait,
    /// 0xffffffff is INFINITE, try again later).
    /// </param>
    internal override uint rfidUtils_WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds)
    {
        // nCount must not be larger than the length of lpHandles. The native wait reads nCount
        // entries from the array.
        return RfidNativeMethods.rfidUtils_WaitForMultipleObjects(nCount, lpHandles, fWaitAll, dwMilliseconds);
    }

    /// <summary>
    /// For HHTs only, not ISCL
    /// </summary>
    /// <returns></returns>
    /// <exception cref="System.Exception">RFID_READER_FUNCTION_UNSUPPORTED</exception>
    internal override bool IsAnyEventExists()
    {
        // Callers on this transport must not call this. It always throws instead of returning
        // false, so any shared code path that reaches it needs to catch the exception.
        throw new Exception("RFID_READER_FUNCTION_UNSUPPORTED");
    }

    /// <summary>
    /// For HHTs only, not ISCL
    /// </summary>
    /// <returns></returns>
    internal override Zebra.NGE.API.NGE_EVENT_TYPE GetNGEEvents()
    {
        // A fixed "no event" value means event-polling loops written for other devices see nothing
        // pending here and never dispatch.
        return Zebra.NGE.API.NGE_EVENT_TYPE.NO_EVENT_SET;
    }

    /// <summary>
    /// For HHTs only, not ISCL
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="EventData"></param>
    /// <returns></returns>
    internal override RFIDResults RFID_GetEventData(Zebra.NGE.API.NGE_EVENT_TYPE eventType, Object EventData)
    {
        // The event type and data are ignored. EventData is never written, so callers must check
        // the result before reading it.
        return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
    }

    internal override RFIDResults RFID_GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref bool pbEnable, [In, Out] ref uint pAntennaGain)
    {
        // This is a separate entry point from GetPhysicalAntennaProperties above; both reach the
        // same native function.
        return RfidNativeMethods.RFID_GetPhysicalAntennaProperties(readerHandle, antennaID, ref pbEnable, ref pAntennaGain);
    }

    internal override RFIDResults GetTemperatureStatus([In] System.IntPtr readerHandle, ref TemperatureStatus temperatureStatus)
    {
        return RfidNativeMethods.GetTemperatureStatus(readerHandle, ref temperatureStatus);
    }


    internal override RFIDResults GetLicenseListNumber([In] IntPtr readerManagementHandle, [In] uint numLicense)
    {
        return RfidNativeMethods.GetMaxLicenseCountAlternate(readerManagementHandle, ref numLicense);
    }

    internal override RFIDResults OnlineActivate([In] IntPtr readerManagementHandle, [In] string licenseServerURL, [In] string activationID, [In] bool installApp)
    {
        return RfidNativeMethods.RFID_AcquireLicenseOnLine(readerManagementHandle, licenseServerURL, activationID, installApp);
    }

    internal override RFIDResults OfflineActivate([In] IntPtr readerManagementHandle, [In] string licenseBinFileLocation, [In, Out] ref Boolean installApp)
    {
        return RfidNativeMethods.RFID_AcquireLicenseOffLine(readerManagementHandle, licenseBinFileLocation, installApp);
    }

    internal override RFIDResults ReturnLicense([In] IntPtr readerManagementHandle, [In] string licenseServerURL, [In] string activationID)
    {
        return RfidNativeMethods.RegisterLicense(readerManagementHandle, licenseServerURL, activationID);
    }

    internal override RFIDResults GetLicenseList([In] IntPtr readerManagementHandle, [In, Out] LicenseInfo[] licenseList)
    {
        return RfidNativeMethods.GetLicenseList(readerManagementHandle, licenseList);
    }

    internal override RFIDResults GetLicenseCount([In] IntPtr readerManagementHandle, [In, Out] ref uint pNumLicenses)
    {
        return RfidNativeMethods.GetMaxLicenseCount(readerManagementHandle, ref pNumLicenses);
    }

    internal override RFIDResults EnrollToCloud([In] IntPtr readerManagementHandle, [In, Out] bool autoConnect, [In, Out] string claimCode)
    {
        return RfidNativeMethods.SetAutoLicenseRenewal(readerManagementHandle, autoConnect, claimCode);
    }

    internal override RFIDResults DisEnrollFromCloud([In] IntPtr readerManagementHandle, [In] string claimCode)
    {
        return RfidNativeMethods.RemoveLicense(readerManagementHandle, claimCode);
    }

    internal override RFIDResults IsEnrolledToCloud([In] IntPtr readerManagementHandle, [In, Out] ref bool Status)
    {
        return RfidNativeMethods.GetLicenseEnabled(readerManagementHandle, ref Status);
    }

    internal override RFIDResults ConnectToCloud([In] IntPtr readerManagementHandle)
    {
        return RfidNativeMethods.ReleaseLicenses(readerManagementHandle);
    }

    internal override RFIDResults DisconnectFromCloud([In] IntPtr readerManagementHandle)
    {
        return RfidNativeMethods.CheckLicenseValidity(readerManagementHandle);
    }

    /// <summary>
    /// Runs the native status query; the connected flag it fills has no place in this signature,
    /// so only the query's result is returned.
    /// </summary>
    internal override RFIDResults IsConnectedToCloud([In] IntPtr readerManagementHandle)
    {
        bool isConnected = false;
        return RfidNativeMethods.GetAutoLicenseRenewal(readerManagementHandle, ref isConnected);
    }

    internal override RFIDResults AcquireLicenseOffLine([In] IntPtr readerManagementHandle, [In] string licenseBinFileName, [In] Boolean installApp)
    {
        return RfidNativeMethods.SetLicenseEnabled(readerManagementHandle, licenseBinFileName, installApp);
    }

    internal override RFIDResults GetNetworkInterfaceSettings([In] IntPtr readerManagementHandle, [In, Out] ref NetworkInfo networkInfo)
    {
        return RfidNativeMethods.GetNetworkInfo(readerManagementHandle, ref networkInfo);
    }

    internal override RFIDResults SetNetworkInterfaceSettings([In] IntPtr readerManagementHandle, [In, Out] NetworkInfo networkInfo)
    {
        return RfidNativeMethods.SetNetworkInfo(readerManagementHandle, networkInfo);
    }

    internal override RFIDResults GetBTConfig([In] IntPtr readerManagementHandle, [In, Out] ref BluetoothInfo bluetoothInfo)
    {
        return RfidNativeMethods.GetBluetoothInfo(readerManagementHandle, ref bluetoothInfo);
    }

    internal override RFIDResults SetBTConfig([In] IntPtr readerManagementHandle, [In, Out] BluetoothInfo bluetoothInfo)
    {
        return RfidNativeMethods.SetBluetoothInfo(readerManagementHandle, bluetoothInfo);
    }

    internal override RFIDResults SetDHCPConfig([In] IntPtr readerManagementHandle, [In, Out] ref NetworkInfo networkInfo)
    {
        return RfidNativeMethods.SetDHCPConfig(readerManagementHandle, ref networkInfo);
    }

    internal override RFIDResults FactoryReset([In] IntPtr readerManagementHandle)
    {
        return RfidNativeMethods.RFID_FactoryReset(readerManagementHandle);
    }
}
