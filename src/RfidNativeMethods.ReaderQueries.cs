using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using rfid;
using rfid.api;
using System.Net.Sockets;

internal partial class RfidNativeMethods
{
    /// <summary>
    /// Connects to a reader.
    ///
    /// This function connects to a particular RFID reader specified by the
    /// user and returns a reader identifier that must be used for all subsequent
    /// communication with the reader. If the RFID reader does not respond or is
    /// unreachable, proper error will be returned. If the reader is currently connected,
    /// it has to be disconnected before attempting connection again.
    /// </summary>
    /// <param name="phReader">[IN/OUT] Appliction allocates memory for and passes this parameter. After successful execution, a valid
    ///                          handle is returned. This handle should be used in all subsequent Reader specific API calls.</param>
    /// <param name="socket">[IN] Socket used to connect.</param>
    /// <param name="timeout">[IN] timeout value in milliseconds.</param>
    /// <param name="reserved">[IN] Not used.</param>
    /// <param name="secureConnectionInfo">Secure Connection Parameters.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults AcceptConnection([In] ref IntPtr phReader, [In] Socket socket, [In] uint timeout, [In] IntPtr reserved, [In] ref SecureConnectionInfo secureConnectionInfo)
    {
        // The secure settings are built in a separate struct and then copied to unmanaged memory.
        // The native side only ever sees them through the pointer stored in rfidInfo.secConnInfo.
        SecureConnectionSettings secureConnectionInfoStruct = new SecureConnectionSettings();
        ServerInfoNative serverInfo = new ServerInfoNative();

        // The certificate, key and phrase buffers are built only when secure mode is requested.
        // Otherwise secConnInfo keeps its default value, and the native call gets no secure
        // settings.
        if ((secureConnectionInfo != null) && (secureConnectionInfo.SecureMode == true))
        {
            // Booleans travel as single bytes, 1 or 0, matching the byte fields of the native
            // struct.
            secureConnectionInfoStruct.secureMode = secureConnectionInfo.SecureMode ? (byte)(1) : (byte)(0);
            secureConnectionInfoStruct.validatePeerCert = secureConnectionInfo.ValidatePeerCert ? (byte)(1) : (byte)(0);
            // ASCII encoding gives one byte per character, so the string length is also the byte
            // count. For example, a 1200-character PEM string becomes a 1200-byte buffer.
            secureConnectionInfoStruct.sizeCertBuff = (uint)secureConnectionInfo.ClientCertBuff.Length;
            // Each buffer is unmanaged so that its address stays fixed while the native call reads
            // it. It stays allocated until the matching free after RFID_AcceptConnection.
            secureConnectionInfoStruct.clientCertBuff = Marshal.AllocHGlobal(secureConnectionInfo.ClientCertBuff.Length);
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            // Marshal.SizeOf(byte) is 1, so the copy length equals the character count and fills
            // the buffer exactly.
            Marshal.Copy(encoding.GetBytes(secureConnectionInfo.ClientCertBuff), 0, secureConnectionInfoStruct.clientCertBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.ClientCertBuff.Length);
            secureConnectionInfoStruct.sizeKeyBuff = (uint)secureConnectionInfo.ClientKeyBuff.Length;
            secureConnectionInfoStruct.clientKeyBuff = Marshal.AllocHGlobal(secureConnectionInfo.ClientKeyBuff.Length);
            Marshal.Copy(encoding.GetBytes(secureConnectionInfo.ClientKeyBuff), 0, secureConnectionInfoStruct.clientKeyBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.ClientKeyBuff.Length);
            secureConnectionInfoStruct.sizePhraseBuff = (uint)secureConnectionInfo.PhraseBuff.Length;
            secureConnectionInfoStruct.phraseBuff = Marshal.AllocHGlobal(secureConnectionInfo.PhraseBuff.Length);
            Marshal.Copy(encoding.GetBytes(secureConnectionInfo.PhraseBuff), 0, secureConnectionInfoStruct.phraseBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.PhraseBuff.Length);
            secureConnectionInfoStruct.sizeRootCertBuff = (uint)secureConnectionInfo.RootCertBuff.Length;
            secureConnectionInfoStruct.rootCertBuff = Marshal.AllocHGlobal(secureConnectionInfo.RootCertBuff.Length);
            Marshal.Copy(encoding.GetBytes(secureConnectionInfo.RootCertBuff), 0, secureConnectionInfoStruct.rootCertBuff, Marshal.SizeOf(typeof(byte)) * secureConnectionInfo.RootCertBuff.Length);
            // Every buffer pointer must be set before the struct is copied out, because
            // StructureToPtr copies the pointer values as they are at that moment.
            secureConnectionInfoStruct.connStatus = secureConnectionInfo.ConnStatus;

            // The secure struct gets its own unmanaged block, and only its address is placed in
            // rfidInfo.
            serverInfo.secConnInfo = Marshal.AllocHGlobal(Marshal.SizeOf(secureConnectionInfoStruct));
            // fDeleteOld is false because the target block was just allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(secureConnectionInfoStruct, serverInfo.secConnInfo, false);
        }

        // The version field tells the native side which layout of the connection info it is
        // receiving.
        serverInfo.version = RFID_VERSION.RFID_API3_5_5;
        // The timeout is in milliseconds and is passed through unchanged.
        serverInfo.timeout = timeout;
        IntPtr pServerInfo = IntPtr.Zero;

        // The connection info is copied to unmanaged memory after all its fields are set,
        // including secConnInfo.
        pServerInfo = Marshal.AllocHGlobal(Marshal.SizeOf(serverInfo));
        Marshal.StructureToPtr(serverInfo, pServerInfo, false);

        // The native side uses the socket the caller already holds, so that socket must be open
        // for the whole call. Its handle is widened to 64 bits for the native parameter.
        RFIDResults retValue = RFID_AcceptConnection(ref phReader, (UInt64)(socket.Handle.ToInt64()), pServerInfo, IntPtr.Zero);

        // The frees use the same condition as the allocations, so a blocks are freed only when
        // they were actually allocated.
        if ((secureConnectionInfo != null) && (secureConnectionInfo.SecureMode == true))
        {
            // The unmanaged buffers are freed only after the native call has returned, because the
            // native side reads them during the call.
            Marshal.FreeHGlobal(secureConnectionInfoStruct.clientCertBuff);
            Marshal.FreeHGlobal(secureConnectionInfoStruct.clientKeyBuff);
            Marshal.FreeHGlobal(secureConnectionInfoStruct.phraseBuff);
            Marshal.FreeHGlobal(secureConnectionInfoStruct.rootCertBuff);
            Marshal.FreeHGlobal(serverInfo.secConnInfo);
        }

        // The outer info block is allocated on every path, so it is freed on every path.
        Marshal.FreeHGlobal(pServerInfo);

        return retValue;
    }

    /// <summary>
    /// Frees a tag allocated by the library.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pTag">[IN] Tag pointer to free.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeallocateTag(
    [In] IntPtr hReader, [In] IntPtr pTag
){
        return RFID_DeallocateTag(hReader, pTag);
    }

    /// <summary>
    /// Frees an RF survey allocated by the library.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pSurvey">[IN] RF survey pointer to free.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeallocateRFSurvey(
    [In] IntPtr hReader, [In] IntPtr pSurvey
){
        return RFID_DeallocateRFSurvey(hReader, pSurvey);
    }

    /// <summary>
    /// Deinitializes the access sequence.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeinitializeAccessSequence(
    [In] IntPtr hReader
){
        return RFID_DeinitializeAccessSequence(hReader);
    }

    /// <summary>
    /// Sets cable loss parameters for antennas.
    ///
    /// This function sets cable loss parameters for the given antennas.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="list">[IN] An array of type CableLossCompensation containing cable loss parameters.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults SetCableLossCompensation(
    [In] IntPtr hReader, [In] CableLossCompensation[] list
){
        RFIDResults retVal;
        // The public objects are first converted to the native struct layout, one element per
        // antenna.
        CABLE_LOSS_COMPENSATION[] cableLoss = new CABLE_LOSS_COMPENSATION[list.Length];

        for (int i = 0; i < list.Length; i++)
        {
            cableLoss[i] = new CABLE_LOSS_COMPENSATION();

            cableLoss[i].antennaID = list[i].AntennaID;
            cableLoss[i].cableLengthInFt = list[i].CableLenghInFeet;
            cableLoss[i].cableLossPer100Ft = list[i].CableLossPer100Feet;
        }

        // The per-element blocks are kept in this list so each one can be freed after the native
        // call.
        List<IntPtr> pointerList = new List<IntPtr>();

        int size = Marshal.SizeOf(typeof(IntPtr));
        // The native call takes an array of pointers, not an array of structs. On a 64-bit
        // process, three antennas need a 24-byte pointer block plus three separate struct blocks.
        IntPtr pointer = Marshal.AllocHGlobal(size * cableLoss.Length);

        for (int i = 0; i < cableLoss.Length; i++)
        {
            IntPtr copy = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CABLE_LOSS_COMPENSATION)));
            pointerList.Add(copy);
            // Slot i lies i pointer-widths past the start. For example, slot 2 is at byte offset
            // 16 on a 64-bit process.
            IntPtr arrayElementPointer = new IntPtr(pointer.ToInt64() + (i * size));
            Marshal.StructureToPtr(cableLoss[i], copy, false);
            // Each slot holds the address of its own struct copy.
            Marshal.WriteIntPtr(arrayElementPointer, copy);
        }

        // The count is sent as a ushort, and it tells the native side how many pointer slots to
        // read.
        retVal = RFID_SetCableLossCompensation(hReader, (ushort)cableLoss.Length, pointer);

        // The pointer block and every element block stay alive until the native call returns, and
        // are freed only after that.
        Marshal.FreeHGlobal(pointer);

        foreach (IntPtr ptr in pointerList)
        {
            Marshal.FreeHGlobal(ptr);
        }
        return retVal;
    }

    /// <summary>
    /// Gets cable loss parameters for a particular antenna.
    ///
    /// This function gets cable loss parameters for an antenna.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="cableLossInfo">[IN/OUT] Cable loss pointer to be populated on function call</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetCableLossCompensation(
    [In] IntPtr hReader, [In, Out] ref CableLossCompensation cableLossInfo
){
        RFIDResults retVal;

        CABLE_LOSS_COMPENSATION info = new CABLE_LOSS_COMPENSATION();

        // Only the antenna ID is sent in; it selects which antenna's values the native side
        // returns.
        info.antennaID = cableLossInfo.AntennaID;

        retVal = RFID_GetCableLossCompensation(hReader, ref info);

        // The caller's object is updated only on success. On failure it keeps the values it came
        // in with.
        if (retVal == RFIDResults.RFID_API_SUCCESS)
        {
            cableLossInfo.AntennaID = info.antennaID;
            cableLossInfo.CableLenghInFeet = info.cableLengthInFt;
            cableLossInfo.CableLossPer100Feet = info.cableLossPer100Ft;
        }

        return retVal;
    }

    /// <summary>
    /// Deletes an operation from the access sequence.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="opIndex">[IN] Index of the operation.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeleteOperationFromAccessSequence(
    [In] IntPtr hReader, [In] uint opIndex
){
        return RFID_DeleteOperationFromAccessSequence(hReader, opIndex);
    }

    /// <summary>
    /// Removes PreFilters.
    ///
    /// This function removes the given prefilter, or all prefilters when none is given.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="filter">[IN] PreFilter object.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeletePreFilter(
    [In] IntPtr hReader, rfid.api.PreFilters.PreFilter filter
){
        // A null filter is sent as antenna 0 and index 0, which this method uses to remove all
        // prefilters.
        if (filter == null)
        {
            return RFID_DeletePreFilter(hReader, 0, 0);
        }

        return RFID_DeletePreFilter(hReader, filter.AntennaID, filter.FilterIndex);
    }

    /// <summary>
    /// Unsubscribes an event.
    ///
    /// This function deregisters the notification for the event type of the given handle.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="eventSub">[IN] Event object to unsubscribe from.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeregisterEventNotification(
    [In] IntPtr hReader, rfid.api.Events.EventHandle eventSub
){
        // Deregistration is by event type only, so it affects every notification of that type on
        // this reader.
        return RFID_DeregisterEventNotification(hReader, eventSub.eventType);
    }

    /// <summary>
    /// Function disconnects from a RFID reader.
    ///
    /// This function disconnects communication with a reader.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults Disconnect(
    [In] IntPtr hReader
){
        return RFID_Disconnect(hReader);
    }

    /// <summary>
    /// Imports a profile from the reader.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="profileName">[IN] Profile name.</param>
    /// <param name="profilePath">[IN] Second profile argument.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults ImportProfileFromReader(
    [In] IntPtr hReader, [In] string profileName, [In] string profilePath
){
        return RFID_ImportProfileFromReader(hReader, profileName, profilePath);
    }

    /// <summary>
    /// Gets list of profiles.
    ///
    /// This function gets list of profiles.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pProfileNamesList">[IN/OUT] Profile list pointer to be populated on function call completion.</param>
    /// <param name="activeIndex">[IN/OUT] Current active profile index.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetProfileNames(
    [In] IntPtr hReader,
    ref string[] pProfileNamesList,
    ref int activeIndex
){
        RFIDResults retVal;

        ProfileList profiles = new ProfileList();

        // The native side returns all profile names as one ':'-separated string, together with a
        // count.
        retVal = rfid_GetProfileList(hReader, ref profiles);

        if (retVal == RFIDResults.RFID_API_SUCCESS)
        {
            // When the count is zero the caller's array is left as it was, because no split
            // happens.
            if (profiles.numProfiles > 0)
            {
                // A list such as "a:b:c" becomes a three-element array in the same order, so
                // activeIndex indexes into it directly.
                pProfileNamesList = profiles.ProfileNamesList.Split(':');
            }

            // The active index is copied on every successful call, including when there are no
            // profiles.
            activeIndex = profiles.activeProfileIndex;
        }

        return retVal;
    }

    /// <summary>
    /// Sets the active profile.
    ///
    /// This function makes the profile with the input name the active one.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pProfileName">[IN] Profile name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults SetActiveProfile(
    [In] IntPtr hReader, [In] string pProfileName
){
        return RFID_SetActiveProfile(hReader, pProfileName);
    }

    /// <summary>
    /// Deletes a profle.
    ///
    /// This function deletes a profile with the input name.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pProfileName">[IN] Profile name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults DeleteProfile(
    [In] IntPtr hReader, [In] string pProfileName
){
        return RFID_DeleteProfile(hReader, pProfileName);
    }

    /// <summary>
    /// Enables a GPI port.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="port">[IN] Port number.</param>
    /// <param name="enable">[IN] Enable flag.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults EnableGPIPort(
    [In] IntPtr hReader, [In] uint port, [In] byte enable
){
        return RFID_EnableGPIPort(hReader, port, enable);
    }

    /// <summary>
    /// Enables or disables a read point.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="readPoint">[IN] Read point identifier.</param>
    /// <param name="status">[IN] Read point status.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults SetReadPointStatus(
    [In] IntPtr hReader, [In] ushort readPoint, READPOINT_STATUS status
){
        bool enable;
        // Every status other than ENABLE is sent as false.
        if (READPOINT_STATUS.ENABLE == status)
        {
            enable = true;
        }
        else
        {
            enable = false;
        }
        return RFID_EnableReadPoint(hReader, readPoint, enable);
    }

    /// <summary>
    /// Gets the configuration of an antenna.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="antennaID">[IN] Antenna identifier.</param>
    /// <param name="config">[IN/OUT] Antenna configuration populated by the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetAntennaConfig(
    [In] IntPtr hReader, [In] ushort antennaID, [In] ref rfid.api.Antennas.Config config
){
        // The indexes start at zero, and they are copied into config whatever the result of the
        // call.
        ushort receiveSensitivityIndex = 0;
        ushort transmitPowerIndex = 0;
        ushort transmitFrequencyIndex = 0;
        RFIDResults retVal = RFID_GetAntennaConfig(hReader, antennaID, ref receiveSensitivityIndex, ref transmitPowerIndex, ref transmitFrequencyIndex);
        config.ReceiveSensitivityIndex = receiveSensitivityIndex;
        config.TransmitFrequencyIndex = transmitFrequencyIndex;
        config.TransmitPowerIndex = transmitPowerIndex;
        return retVal;
    }

    /// <summary>
    /// Gets the antenna mode.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="mode">[IN/OUT] Antenna mode.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetAntennaMode(
    [In] IntPtr hReader, [In, Out] ref ANTENNA_MODE mode
){
        return RFID_GetAntennaMode(hReader, ref mode);
    }

    /// <summary>
    /// Sets the idle time after which the radio is turned off.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="timeout">[IN] Idle timeout.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults TurnOffRadioWhenIdle(
    [In] IntPtr hReader, [In] int timeout
){
        return RFID_TurnOffRadioWhenIdle(hReader, timeout);
    }

    /// <summary>
    /// Gets the radio idle timeout.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="timeout">[IN/OUT] Idle timeout.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetRadioIdleTimeout(
    [In] IntPtr hReader, [In, Out] ref int timeout
){
        return RFID_GetRadioIdleTimeout(hReader, ref timeout);
    }

    /// <summary>
    /// Installs a user application.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="packagePath">[IN] User application name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults InstallUserApp(
    [In] IntPtr hReader, [In] string packagePath
){
        return RFID_InstallUserApp(hReader, packagePath);
    }

    /// <summary>
    /// Uninstalls a user application.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pAppName">[IN] User application name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults UninstallUserApp(
    [In] IntPtr hReader, [In] string pAppName
){
        return RFID_UninstallUserApp(hReader, pAppName);
    }

    /// <summary>
    /// Starts a task.
    ///
    /// This function starts a user application task with the given name.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pAppName">[IN] User application name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults StartUserApp(
    [In] IntPtr hReader, [In] string pAppName
){
        return RFID_StartUserApp(hReader, pAppName);
    }

    /// <summary>
    /// Stops a task.
    ///
    /// This function stops a user application task with the given name.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pAppName">[IN] User application name string.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults StopUserApp(
    [In] IntPtr hReader, [In] string pAppName
){
        return RFID_StopUserApp(hReader, pAppName);
    }

    /// <summary>
    /// Sets whether a user application starts automatically.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pAppName">[IN] User application name string.</param>
    /// <param name="autoStart">[IN] Auto start flag.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults SetAutoStartUserApp(
    [In] IntPtr hReader, [In] string pAppName, [In] bool autoStart
){
        return RFID_SetUserAppAutoStart(hReader, pAppName, autoStart);
    }

    /// <summary>
    /// Gets run status of a user application task.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="pAppName">[IN] User application name string.</param>
    /// <param name="runStatus">[IN/OUT] Run status.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetUserAppRunStatus(
    [In] IntPtr hReader, [In] string pAppName, [In] ref bool runStatus
){
        return RFID_GetUserAppRunStatus(hReader, pAppName, ref runStatus);
    }

    /// <summary>
    /// Gets list of user applications in the reader.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="apps">[IN/OUT]User apllication info array.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetUserAppList(
    [In] IntPtr hReader, [In, Out] UserAppInfo[] apps
){
        // The native call fills a header that holds an app count and a pointer to a contiguous
        // block of native app records.
        RFIDResults retVal = RFIDResults.RFID_API_SUCCESS;

        UserAppList info = new UserAppList();

        retVal = RFID_ListUserApps(hReader, ref info);

        // numMaxApps is used as the number of records to walk. The caller's apps array must have
        // at least that many entries, each already created.
        uint appCount = info.numMaxApps;

        // When the record pointer is zero, no entries are touched and only the native result is
        // returned.
        if (info.UserAppListData != IntPtr.Zero)
        {
            int size = Marshal.SizeOf(typeof(UserAppInfoNative));
            int totalSize = 0;
            if (appCount > 0)
            {
                for (int i = 0; i < (int)appCount; i++)
                {
                    // Records are read back to back. Record i is at i times the native record
                    // size; for example, with 16-byte records, record 3 is at offset 48.
                    UserAppInfoNative app = (UserAppInfoNative)Marshal.PtrToStructure(new IntPtr(info.UserAppListData.ToInt64() + totalSize), typeof(UserAppInfoNative));
                    totalSize = totalSize + size;
                    // The app name and metadata are native wide-character strings, so they are
                    // read as UTF-16.
                    apps[i].SetName(Marshal.PtrToStringUni(app.appName));
                    apps[i].SetMetadata(Marshal.PtrToStringUni(app.metaData));
                    // Any nonzero flag value becomes true.
                    apps[i].SetRunStatus(Convert.ToBoolean(app.runStatus));
                    apps[i].SetAutoStart(Convert.ToBoolean(app.autoStart));
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Gets number of installed user applications in the reader.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="appCount">[IN/OUT]Application count.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetNumInstalledApps(
    [In] IntPtr hReader, [In, Out] ref uint appCount
){
        return rfid_GetNumInstalledApps(hReader, ref appCount);
    }

    /// <summary>
    /// Gets version information of the native library.
    /// </summary>
    /// <param name="info">[IN/OUT] Version information populated by the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetDllVersionInfo(
    [In, Out] ref DllVersionInfo info
){
        return RFID_GetDllVersionInfo(ref info);
    }

    /// <summary>
    /// Gets the string corresponding to the result code.
    ///
    /// This function gets the string corresponding to the result code.
    /// </summary>
    /// <param name="result">[IN] Result returned by an executed command.</param>
    /// <returns> string word, The string corresponding to the result code.</returns>
    internal static string GetResultDescription(
    [In] RFIDResults result
){
        return RFID_GetErrorDescription(result);
    }

    /// <summary>
    /// Gets the description corresponding to the result code.
    /// </summary>
    /// <param name="result">[IN] Result returned by an executed command.</param>
    /// <param name="description">[IN/OUT] Description populated by the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetResultDetail(
    [In] RFIDResults result, [In, Out] ref ErrorDescription description
){
        return rfid_GetErrorDescription(result, description);
    }

    /// <summary>
    /// Reads event data.
    ///
    /// This function gets the data of a pending event and fills the given event data object.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="type">[IN] Event type known by the library <seealso cref="rfid.api.RFID_EVENT_TYPE"/>.</param>
    /// <param name="eventData">[IN/OUT]Object for the event data.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults ReadEventData(
    [In] IntPtr hReader, [In] RFID_EVENT_TYPE type, object eventData
){
        // Each event type gets a buffer sized to its own native struct. It is filled by
        // RFID_GetEventData, copied out, and freed in the same case.
        IntPtr pointer = IntPtr.Zero;

        // Event types with no case, and the RF survey types, return RFID_API_UNKNOWN_ERROR without
        // calling the native side.
        RFIDResults retVal = RFIDResults.RFID_API_UNKNOWN_ERROR;

        // eventData must be the data class that matches the event type. A mismatched object causes
        // an InvalidCastException at the cast.
        switch (type)
        {
            case RFID_EVENT_TYPE.ANTENNA_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AntennaEvent)));

                retVal = RFID_GetEventData(hReader, type, pointer);
                // The caller's data object is updated only on success. The buffer is freed on both
                // paths.
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    AntennaEvent e = (AntennaEvent)Marshal.PtrToStructure(pointer, typeof(AntennaEvent));
                    ((rfid.api.Events.AntennaEventData)(eventData)).SetData(e.antennaID, e.antennaEvent);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.GPI_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GpiEvent)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    GpiEvent e = (GpiEvent)Marshal.PtrToStructure(pointer, typeof(GpiEvent));
                    // Only an eventInfo of exactly 1 is reported as true; every other value is
                    // reported as false.
                    if (e.eventInfo == 1)
                    {
                        ((rfid.api.Events.GPIEventData)(eventData)).SetData(e.port, true);
                    }
                    else
                    {
                        ((rfid.api.Events.GPIEventData)(eventData)).SetData(e.port, false);
                    }
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HandheldTriggerEvent)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    HandheldTriggerEvent e = (HandheldTriggerEvent)Marshal.PtrToStructure(pointer, typeof(HandheldTriggerEvent));

                    ((rfid.api.Events.HandheldTriggerEventData)(eventData)).SetHandheldTriggerEvent(e.eventInfo);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.READER_EXCEPTION_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ReaderExceptionEvent)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    ReaderExceptionEvent e = (ReaderExceptionEvent)Marshal.PtrToStructure(pointer, typeof(ReaderExceptionEvent));

                    ((rfid.api.Events.ReaderExceptionEventData)(eventData)).SetExceptionData(e);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DisconnectionEvent)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    DisconnectionEvent e = (DisconnectionEvent)Marshal.PtrToStructure(pointer, typeof(DisconnectionEvent));

                    ((rfid.api.Events.DisconnectionEventData)(eventData)).SetEventInfo(e.eventInfo);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AlarmEvent)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    AlarmEvent e = (AlarmEvent)Marshal.PtrToStructure(pointer, typeof(AlarmEvent));

                    ((rfid.api.Events.NXPEASAlarmEventData)(eventData)).SetData(e.alarmcode, e.antennaID);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.DEBUG_INFO_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DebugInfoNative)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    DebugInfoNative e = (DebugInfoNative)Marshal.PtrToStructure(pointer, typeof(DebugInfoNative));

                    ((rfid.api.Events.DebugInfoEventData)(eventData)).SetDebugInfo(e.szDebugInfo);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TemperatureAlarm)));
                retVal = RFID_GetEventData(hReader, type, pointer);
                if (retVal == RFIDResults.RFID_API_SUCCESS)
                {
                    TemperatureAlarm e = (TemperatureAlarm)Marshal.PtrToStructure(pointer, typeof(TemperatureAlarm));
                    ((rfid.api.Events.TemperatureAlarmData)(eventData)).SetSourceName(e.sourceName);
                    ((rfid.api.Events.TemperatureAlarmData)(eventData)).SetAlarmLevel(e.alarmLevel);
                    ((rfid.api.Events.TemperatureAlarmData)(eventData)).SetCurrentTemperature(e.currentTemperature);
                }
                Marshal.FreeHGlobal(pointer);
                break;
            // The RF survey events read no data here and keep the unknown-error result.
            case RFID_EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT:

                break;
            case RFID_EVENT_TYPE.RF_SURVEY_START_EVENT:

                break;
            case RFID_EVENT_TYPE.RF_SURVEY_STOP_EVENT:

                break;
        }

        return retVal;
    }

    /// <summary>
    /// Gets GPI state.
    ///
    /// Gets the GPI state of the specified port.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="port">[IN] Port number.</param>
    /// <param name="enabled">[IN/OUT] Whether the specified port is enabled.</param>
    /// <param name="portState">[IN/OUT] State of the specified port.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetGpiPortState(
    [In] IntPtr hReader, [In] uint port, [In, Out] ref byte enabled, [In, Out] ref GPI_PORT_STATE portState
){
        return RFID_GetGPIState(hReader, port, ref enabled, ref portState);
    }

    /// <summary>
    /// Gets GPO port state.
    ///
    /// Gets the GPO state of the specified port.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="port">[IN] Port number.</param>
    /// <param name="state">[IN/OUT] State the specified port.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetGPOState(
    [In] IntPtr hReader, [In] uint port, [In, Out] ref byte state
){
        return RFID_GetGPOState(hReader, port, ref state);
    }

    /// <summary>
    /// Gets the result of the last access operation.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="successCount">[IN/OUT] First result count.</param>
    /// <param name="failureCount">[IN/OUT] Second result count.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetLastAccessResult(
    [In] IntPtr hReader, [In, Out] ref uint successCount, [In, Out] ref uint failureCount
){
        return RFID_GetLastAccessResult(hReader, ref successCount, ref failureCount);
    }

    /// <summary>
    /// Gets information on the last error.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="info">[IN/OUT] Error information populated by the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetLastErrorInfo(
    [In] IntPtr hReader, [In, Out] ref ErrorInfo info
){
        return RFID_GetLastErrorInfo(hReader, ref info);
    }

    /// <summary>
    /// Gets the physical properties of an antenna.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="antennaID">[IN] Antenna identifier.</param>
    /// <param name="isConnected">[IN/OUT] Antenna status.</param>
    /// <param name="antennaGain">[IN/OUT] Antenna property value.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetPhysicalAntennaProperties(
    [In] IntPtr hReader, [In] ushort antennaID, [In, Out] ref bool isConnected, [In, Out] ref uint antennaGain
){
        return RFID_GetPhysicalAntennaProperties(hReader, antennaID, ref isConnected, ref antennaGain);
    }

    /// <summary>
    /// Gets Radio Power state.
    ///
    /// This function Gets the Radio Power state.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="state">[IN/OUT] Radio power state. true -> on, false is off.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetRadioPowerState(
    [In] IntPtr hReader, ref RADIO_POWER_STATE state
){
        // pState starts false, so if the native call does not set it, the state reported is OFF.
        bool pState = false;

        RFIDResults retValue = RFID_GetRadioPowerState(hReader, ref pState);

        // The state is written whatever the result of the call, so callers should check the
        // returned code first.
        if (pState == true)
        {
            state = RADIO_POWER_STATE.ON;
        }
        else
        {
            state = RADIO_POWER_STATE.OFF;
        }
        return retValue;
    }

    /// <summary>
    /// Gets sled battery status.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="info">[IN/OUT] Battery information populated by the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetSledBatteryStatus(
    [In] IntPtr hReader, ref SledBatteryInfo info
){
        return RFID_GetSledBatteryStatus(hReader, ref info);
    }

    /// <summary>
    /// Gets reader capabilities.
    ///
    /// This function gets reader capabilities for the current configuration and populates the return strcture.
    /// </summary>
    /// <param name="hReader">[IN] Reader handle obtained from RFID_Connect()</param>
    /// <param name="readerCaps">[IN/OUT] reader capabilities that will be populated with the function call.</param>
    /// <returns> Error code <seealso cref="rfid.api.RFIDResults"/></returns>
    internal static RFIDResults GetReaderCapabilities([In] IntPtr hReader, ReaderCapabilities readerCaps)
    {
        // The native struct holds counts and pointers into memory owned by the native side.
        // Everything is copied into managed objects before returning.
        ReaderCapsNative caps = new ReaderCapsNative();

        RFIDResults retValue = RFID_GetReaderCaps(hReader, ref caps);

        // On failure the caller's capability object is left untouched.
        if (retValue == RFIDResults.RFID_API_SUCCESS)
        {
            readerCaps.firmwareVersion = caps.firmWareVersion;
            readerCaps.modelName = caps.modelName;
            readerCaps.numAntennaSupported = caps.numAntennas;

            readerCaps.numGpiPorts = caps.numGPIs;

            readerCaps.numGpoPorts = caps.numGPOs;

            // Each support flag is true only when the native byte is exactly 1.
            readerCaps.isUtcClockSupported = (caps.utcClockSupported == 1);

            readerCaps.isBlockEraseSupported = (caps.blockEraseSupported == 1);

            readerCaps.isBlockWriteSupported = (caps.blockWriteSupported == 1);

            readerCaps.isTagInventoryStateAwareSingulationSupported = (caps.stateAwareSingulationSupported == 1);

            readerCaps.isRssiFilterSupported = (caps.rssiFilterSupported == 1);

            readerCaps.isTagEventReportingSupported = (caps.tagEventReportingSupported == 1);

            readerCaps.isBlockPermalockSupported = (caps.blockPermalockSupported == 1);

            readerCaps.isRecommissionSupported = (caps.recommissionSupported == 1);

            readerCaps.isWriteUmiSupported = (caps.writeUMISupported == 1);

            readerCaps.isRadioPowerControlSupported = (caps.radioPowerControlSupported == 1);

            readerCaps.isNxpCommandSupported = (caps.NXPCommandsSupported == 1);

            readerCaps.isFujitsuCommandSupported = (caps.FujitsuCommandsSupported == 1);

            readerCaps.isTagLocationingSupported = (caps.tagLocationingSupported == 1);

            readerCaps.isImpinjCommandSupported = (caps.ImpinjCommandsSupported == 1);

            readerCaps.isPeriodicTagReportsSupported = (caps.PeriodicTagReportsSupported == 1);

            readerCaps.isTagPhaseReportingSupported = (caps.TagPhaseReportingSupported == 1);

            readerCaps.isZoneSupported = (caps.ZoneSuppported == 1);

            readerCaps.isAntennaRfConfigSupported = (caps.AntennaRFConfigSupported == 1);

            readerCaps.isTagMovingStationarySupported = (caps.TagMovingStationarySupported == 1);

            readerCaps.ReaderID.identifierType = caps.readerID.type;
            readerCaps.ReaderID.identifier = caps.readerID.value;

            // The receive sensitivity table is read as 4-byte integers. For example, entry 3 is at
            // byte offset 12.
            uint numVals = caps.receiveSensitivtyTable.numValues;
            // When the count is zero the existing array is kept, not replaced with an empty one.
            if (numVals > 0)
            {
                readerCaps.receiveSensitivityValues = new int[(int)numVals];
                IntPtr pTable = caps.receiveSensitivtyTable.pReceiveSensitivityValueList;
                for (int j = 0; j < (int)numVals; j++)
                {
                    readerCaps.receiveSensitivityValues[j] = (int)Marshal.ReadInt32(pTable, 4 * j);
                }
            }

            readerCaps.maxNumOperationsInAccessSequence = caps.maxNumOperationsInAccessSequence;

            readerCaps.maxNumPreFilters = caps.maxNumPreFilters;

            readerCaps.countryCode = caps.countryCode;

            readerCaps.communicationStandard = caps.communicationStandard;

            // The transmit power table holds 2-byte values, so entry j is at offset 2*j. Each
            // value is widened to int.
            numVals = caps.transmitPowerLevelTable.numValues;
            if (numVals > 0)
            {
                readerCaps.transmitPowerLevelValues = new int[(int)numVals];
                IntPtr pTable = caps.transmitPowerLevelTable.pPowerValueList;
                for (int j = 0; j < (int)numVals; j++)
                {
                    readerCaps.transmitPowerLevelValues[j] = (int)(Marshal.ReadInt16(pTable, 2 * j));
                }
            }

            readerCaps.isHoppingEnabled = (caps.hoppingEnabled == 1);

            // The mode tables are cleared first so that repeated calls do not add duplicate
            // tables.
            readerCaps.RFModes.modeTables.Clear();

            uint numUHFTables = caps.rfModes.numTables;

            // Protocol tables are contiguous native records, and each one points to its own
            // contiguous array of mode entries.
            int uhfTableRecordSize = Marshal.SizeOf(typeof(ProtocolTable));
            int totalSize = 0;
            if (numUHFTables > 0)
            {
                for (int i = 0; i < (int)numUHFTables; i++)
                {
                    ProtocolTable uhfmodeTable = (ProtocolTable)Marshal.PtrToStructure(new IntPtr(caps.rfModes.pUHFTables.ToInt64() + totalSize), typeof(ProtocolTable));

                    totalSize = totalSize + uhfTableRecordSize;

                    RFModeTable table = new RFModeTable();

                    table.protocolId = uhfmodeTable.protocolID;

                    int uhfModeTableEntrySize = Marshal.SizeOf(typeof(RfModeTableEntry));
                    // The entry offset restarts at zero for each table, because each table has its
                    // own entry array.
                    int totalSize2 = 0;

                    for (int j = 0; j < (int)uhfmodeTable.numEntries; j++)
                    {
                        // Entry j is read at j times the entry size from that table's
                        // pTablesEntries.
                        RfModeTableEntry tableEntry = (RfModeTableEntry)Marshal.PtrToStructure(new IntPtr(uhfmodeTable.pTablesEntries.ToInt64() + totalSize2), typeof(RfModeTableEntry));

                        totalSize2 = totalSize2 + uhfModeTableEntrySize;

                        RFModeTableEntry entry = new RFModeTableEntry();

                        entry.modeIdentifier = tableEntry.modeIdentifer;

                        entry.modulation = tableEntry.modulation;

                        entry.divideRatio = tableEntry.divideRatio;

                        entry.forwardLinkModulation = tableEntry.forwardLinkModulationType;

                        entry.pieValue = tableEntry.pieValue;

                        entry.minTariValue = tableEntry.minTariValue;

                        entry.maxTariValue = tableEntry.maxTariValue;

                        entry.stepTariValue = tableEntry.stepTariValue;

                        entry.bdrValue = tableEntry.bdrValue;

                        // Any nonzero conformance value becomes true.
                        entry.epcHagtcConformance = Convert.ToBoolean(tableEntry.epcHAGTCConformance);

                        entry.spectralMaskIndicator = tableEntry.spectralMaskIndicator;

                        table.entries.Add(entry);
                    }

                    readerCaps.RFModes.modeTables.Add(table);
                }
            }


            // The hop tables are cleared for the same reason as the mode tables, so that repeated
            // calls do not add duplicates.
            readerCaps.FrequencyHopInfo.hopTables.Clear();

            uint numHopTables = caps.freqHopInfo.numTables;

            int hopTableRecordSize = Marshal.SizeOf(typeof(HopTableEntry));
            // totalSize is reused and reset to zero for this walk.
            totalSize = 0;
            if (numHopTables > 0)
            {
                for (int i = 0; i < (int)numHopTables; i++)
                {
                    HopTableEntry hopTable = (HopTableEntry)Marshal.PtrToStructure(new IntPtr(caps.freqHopInfo.pFreqTables.ToInt64() + totalSize), typeof(HopTableEntry));
                    totalSize = totalSize + hopTableRecordSize;

                    FrequencyHopTable table = new FrequencyHopTable();

                    table.hopTableId = hopTable.hopTableID;

                    int numFreq = (int)hopTable.numFreq;

                    // A table with no frequencies keeps a null hopFrequencies array.
                    if (numFreq > 0)
                    {
                        table.hopFrequencies = new int[numFreq];
                        for (int j = 0; j < numFreq; j++)
                        {
                            // Hop frequencies are 4-byte integers, so entry j is at offset 4*j.
                            table.hopFrequencies[j] = Marshal.ReadInt32(hopTable.pFreqList, j * 4);
                        }
                    }

                    readerCaps.FrequencyHopInfo.hopTables.Add(table);
                }
            }



            // The fixed frequencies are also 4-byte integers. With a zero count, the earlier
            // fixedFreqValues array is kept.
            uint numFixedFreq = caps.fixedFreqInfo.numFreq;
            if (numFixedFreq > 0)
            {
                readerCaps.fixedFreqValues = new int[(int)numFixedFreq];
                IntPtr pFreqList = caps.fixedFreqInfo.pFreqList;
                for (int j = 0; j < (int)numFixedFreq; j++)
                {
                    readerCaps.fixedFreqValues[j] = (int)(Marshal.ReadInt32(pFreqList, 4 * j));
                }
            }

            // The duty cycle table is optional. When its pointer is zero, dutyCycleValues is left
            // unchanged.
            if (caps.lpDutyCycleTable != IntPtr.Zero)
            {
                DutyCycleTable table = (DutyCycleTable)Marshal.PtrToStructure(new IntPtr(caps.lpDutyCycleTable.ToInt64()), typeof(DutyCycleTable));
                readerCaps.dutyCycleValues = new ushort[(int)table.numValues];
                for (int j = 0; j < table.numValues; j++)
                {
                    // Duty cycle values are 2-byte unsigned integers, so entry j is at offset 2*j.
                    readerCaps.dutyCycleValues[j] = (ushort)(Marshal.ReadInt16(table.pDutyCycleValueList, 2 * j));
                }
            }

            // The version list is optional, and when its pointer is zero the module versions are
            // left unchanged.
            if (caps.lpVersions != IntPtr.Zero)
            {
                VersionList v = (VersionList)Marshal.PtrToStructure(new IntPtr(caps.lpVersions.ToInt64()), typeof(VersionList));

                int singleVersionSize = Marshal.SizeOf(typeof(ReaderModuleVersionNative));
                totalSize = 0;
                // The array is always replaced here. A count of zero gives an empty array, not
                // null.
                readerCaps.m_aReaderModuleVersion = new ReaderModuleVersion[(int)v.numVersions];
                if (v.numVersions > 0)
                {
                    for (int i = 0; i < (int)v.numVersions; i++)
                    {
                        // Version records are contiguous, so record i is at i times the native
                        // record size from pVersionList.
                        ReaderModuleVersionNative vInfo = (ReaderModuleVersionNative)Marshal.PtrToStructure(new IntPtr(v.pVersionList.ToInt64() + totalSize), typeof(ReaderModuleVersionNative));

                        totalSize = totalSize + singleVersionSize;
                        readerCaps.m_aReaderModuleVersion[i] = new ReaderModuleVersion();

                        readerCaps.m_aReaderModuleVersion[i].moduleName = vInfo.moduleName;
                        readerCaps.m_aReaderModuleVersion[i].moduleVersion = vInfo.moduleVersion;
                    }
                }
            }
        }
        return retValue;
    }
}
