using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Reflection;
using System.Linq;

namespace rfid.api {
    /// <summary>
    /// Owns one reader connection and hands the same handle and API object to every subsystem
    /// (config, actions, events, capabilities, version info). The serial and host constructors
    /// leave the object marked disposed until Connect runs Init.
    /// </summary>
    public class RFIDReader {
        #region RFIDReader Class Public Members Areas
        /// <summary>
        /// returns the reader handle
        /// this value is initialized when connection is success
        /// </summary>
        internal IntPtr ReaderHandle;

        /// <summary>
        /// Port No
        /// </summary>
        uint m_uiPortNum;

        /// <summary>
        /// Connection timeout value
        /// </summary>
        uint m_uiConnectionTimeOut;

        /// <summary>
        /// Host Name
        /// </summary>
        string m_sHostName;

        /// <summary>
        /// object disposed status
        /// </summary>
        bool m_bIsDisposed;

        /// <summary>
        /// Cache member for connetion info
        /// </summary>
        bool m_IsConnected;

        //secure connection info
        SecureConnectionInfo m_secInfo;

        //Serial communication related
        private string m_comPort = null; // reader port
        /// <summary>
        /// Used only when the reader type is RE, passed to the serial API as its int value.
        /// </summary>
        private SUPPORTED_BAUDRATE m_baudrate = SUPPORTED_BAUDRATE._921600; // default baudrate

        public SecureConnectionInfo SecureConnectionInfo {
            get { return m_secInfo; }
            set { m_secInfo = value; }
        }

        /// <summary>
        /// Chosen by reader type in instantiateRfidApiClass: NgeRfidApi for RE (serial),
        /// RfidReaderApi otherwise.
        /// </summary>
        RfidApi4Abstract m_rfidApi4Abstract;

        public RfidApi4Abstract RfidApi4Abstract {
            get { return m_rfidApi4Abstract; }
            set { m_rfidApi4Abstract = value; }
        }

        Config m_config;
        Actions m_actions;
        Events m_eventDriver;
        ReaderCapabilities m_ReaderCapabilities;
        VersionInfo m_VersionInfo;

        /// <summary>
        /// Holds a reference to the Managed Code side tag buffer (TAG STORAGE)
        /// </summary>
        IntPtr m_StorageTagBuffer = IntPtr.Zero;

        /// <summary>
        /// Holds a reference to the Managed Code side RF Survey buffer (RF SURVEY STORAGE)
        /// </summary>
        IntPtr m_StorageRFSurveyBuffer = IntPtr.Zero;

        /// <summary>
        /// Default retry count
        /// </summary>
        internal const int DefaultRetryCount = 5;
        #endregion
        #region RFIDReader Class Constructors
        /// <summary>
        /// Constructor for the RFID Reader Class
        /// </summary>
        /// <param name="hostName">host name or IP address as string</param>
        /// <param name="port">socket port number</param>
        /// <param name="timeoutMilliseconds">timeout value in milliseconds</param>
        public RFIDReader(string hostName, uint port, uint timeoutMilliseconds)  {
            m_sHostName = hostName;
            m_uiPortNum = port;
            m_uiConnectionTimeOut = timeoutMilliseconds;
            // Marked disposed until Connect or AcceptConnection calls Init, which clears the flag.
            // Until then every guarded member throws a disposed-object error.
            m_bIsDisposed = true;
            m_runningReaderType = ReaderType.FX;
        }

        /// <summary>
        /// Constructor for the RFID Reader Class
        /// </summary>
        public RFIDReader(string comport, SUPPORTED_BAUDRATE baudrate)
        {
            //Set comport and baudrate
            m_comPort = comport;
            // The serial port name doubles as the host name so the event driver and Connect get a
            // non-null name.
            m_sHostName = comport;
            m_baudrate = baudrate; 
            m_bIsDisposed = true;
            m_runningReaderType = ReaderType.RE;
        }

        public RFIDReader(string comport, int baudrate)
        {
            //Set comport and baudrate
            m_comPort = comport;
            m_sHostName = comport;
            // The int is cast without a check here. An undefined value is rejected only later, by
            // Enum.IsDefined in instantiateRfidApiClass, when Connect runs Init.
            m_baudrate = (SUPPORTED_BAUDRATE)baudrate;
            m_bIsDisposed = true;
            m_runningReaderType = ReaderType.RE;
        }

        /// <summary>
        /// Constructor for the RFID Reader Class
        /// </summary>
        /// <param name="readerType">reader type</param>
        public RFIDReader(ReaderType readerType = ReaderType.FX)
        {
            m_runningReaderType = readerType;
            // Only this constructor runs Init at once. For RE with no com port set, Init throws
            // the com port error here.
            Init();

        }

        /// <summary>
        /// Runs on every Connect and AcceptConnection. It always makes a new API object and clears
        /// the handle, but keeps subsystem objects that already exist. Fields nulled by
        /// Dispose(false) are made again here.
        /// </summary>
        private void Init()
        {
            instantiateRfidApiClass();

            ReaderHandle = IntPtr.Zero;
            m_bIsDisposed = false;
            m_IsConnected = false;

            // The event driver type is fixed at first creation. Changing m_runningReaderType later
            // does not replace an existing driver.
            if (m_eventDriver == null)
            {
                if (m_runningReaderType == ReaderType.RE)
                {
                    m_eventDriver = new PixieEvents();
                }
                else
                {
                    m_eventDriver = new CAPIEvents();
                }
            }
            if (m_config == null)
                m_config = new Config();
            if (m_actions == null)
                m_actions = new Actions();
            if (m_VersionInfo == null)
                m_VersionInfo = new VersionInfo();
            if (m_ReaderCapabilities == null)
                m_ReaderCapabilities = new ReaderCapabilities();
        }

        //Instantiate rfidAPI4 class and pass it to all delegate classes
        private void instantiateRfidApiClass()
        {
            if (m_runningReaderType == ReaderType.RE)
            {
                // A serial reader cannot be opened without a port name. This throws before any
                // native object is made.
                if (string.IsNullOrWhiteSpace(m_comPort))
                {
                    throw new InvalidUsageException(ResourceStrings.GetString("ERROR_COMPORT_INVALID"),
                        ResourceStrings.GetString("ERROR_COMPORT_INVALID"));
                }

                // The baud rate can come from an int cast, so only declared enum members are let
                // through.
                if (!Enum.IsDefined(typeof(SUPPORTED_BAUDRATE), m_baudrate))
                {
                    throw new InvalidUsageException(ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"),
                        ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"));
                }

                m_rfidApi4Abstract = new NgeRfidApi(m_comPort, (int)m_baudrate);
            }
            else
            {
                m_rfidApi4Abstract = new RfidReaderApi();
            }
        }
        #endregion

        /// <summary>
        /// Retrieve the list of comports which exist in the host
        /// </summary>
        public static List<string> GetAvailableCOMPorts(int baudrate)
        {
            // The int overload checks the value against the declared baud rates before it reaches
            // the serial API. For example, 921600 passes only because _921600 is a
            // member.
            if (!Enum.IsDefined(typeof(SUPPORTED_BAUDRATE),baudrate))
            {
                throw new InvalidUsageException("GetAvailableComports : " + ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"),
                    ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"));
            }

            List<string> list = null;
            
            // The list is filled by the serial API through ref. It stays null if the call fails,
            // and the call then throws instead of returning.
            RFIDResults result = NgeRfidApi.GetAvailableComPorts(ref list, baudrate);

            if (result != RFIDResults.RFID_API_SUCCESS) {
                throw new Exception("GetAvailableCOMPorts : " + result.ToString("f"));
            }

            return list;
        }

        public static List<string> GetAvailableCOMPorts(SUPPORTED_BAUDRATE baudrate)
        {
            if(!Enum.IsDefined(typeof(SUPPORTED_BAUDRATE), baudrate))
            {
                throw new InvalidUsageException("GetAvailableComports : " + ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"),
                    ResourceStrings.GetString("ERROR_BAUDRATE_UNSUPPORTED"));
            }

            List<string> list = null;

            RFIDResults result = NgeRfidApi.GetAvailableComPorts(ref list,(int)baudrate);

            if (result != RFIDResults.RFID_API_SUCCESS) {
                throw new Exception("GetAvailableCOMPorts : " + result.ToString("f"));
            }

            return list;
        }

        /// <summary>
        /// Runs only after a successful connect or accept. The order matters: the connection state
        /// must be CONNECTED before AllocateTagStorage. That method reaches this.Actions and
        /// this.Events, whose getters throw unless IsConnected is true.
        /// </summary>
        private void setupReaderStruct()
        {
            // IsConnected reads the event driver state, not this field, so the state must be set
            // on the driver below too.
            m_IsConnected = true;
            //initialize connection state
            m_eventDriver.RfidConnectionState = RfidConnectionState.CONNECTED;
            m_rfidApi4Abstract.RfidConnectionState = RfidConnectionState.CONNECTED;

            //setup readercaps
            m_ReaderCapabilities.readerHandle = ReaderHandle;
            m_ReaderCapabilities.rfidApi = m_rfidApi4Abstract;

            //setup config
            m_config.readerHandle = ReaderHandle;
            m_config.rfidApi = m_rfidApi4Abstract;

            //setup actions
            m_actions.ReaderHandle = ReaderHandle;
            m_actions.Api = m_rfidApi4Abstract;
            m_actions.Inventory.ReaderHandle = ReaderHandle;
            m_actions.Inventory.Api = m_rfidApi4Abstract;
            m_actions.BrandIdChk.ReaderHandle2 = ReaderHandle;
            m_actions.BrandIdChk.Api2 = m_rfidApi4Abstract;
            m_actions.RFSurvey.ReaderHandle = ReaderHandle;
            m_actions.RFSurvey.Api = m_rfidApi4Abstract;
            m_actions.TagAccess.readerHandle = ReaderHandle;
            m_actions.TagAccess.api = m_rfidApi4Abstract;
            m_actions.TagLocationing.ReaderHandle = ReaderHandle;
            m_actions.TagLocationing.Api = m_rfidApi4Abstract;
            // setup prefilters
            m_actions.PreFilters.ReaderHandle = ReaderHandle;
            m_actions.PreFilters.Api = m_rfidApi4Abstract;

            //setup events
            m_eventDriver.m_hReaderHandle = ReaderHandle;
            m_eventDriver.m_rfidApi4Abstract = m_rfidApi4Abstract;
            m_eventDriver.m_sHostName = m_sHostName;

            // Setup version info
            m_VersionInfo.ReaderHandle = ReaderHandle;
            m_VersionInfo.rfidApi = m_rfidApi4Abstract;

            // setup tag Access
            m_actions.TagAccess.OperationSequence.sequenceHandle = ReaderHandle;
            m_actions.TagAccess.OperationSequence.api = m_rfidApi4Abstract;
            m_actions.TagAccess.NXP.ReaderHandle = ReaderHandle;
            m_actions.TagAccess.NXP.Api = m_rfidApi4Abstract;
            m_actions.TagAccess.Fujitsu.ReaderHandle = ReaderHandle;
            m_actions.TagAccess.Fujitsu.Api = m_rfidApi4Abstract;
            m_actions.TagAccess.Impinj.ReaderHandle = ReaderHandle;
            m_actions.TagAccess.Impinj.Api = m_rfidApi4Abstract;

            //setup zone config
            m_config.Zones.readerHandle = ReaderHandle;

            // Capabilities must be loaded before they are handed to config and before the UTC
            // flags are copied out below.
            m_ReaderCapabilities.LoadCapabilities();

            m_config.capabilities = m_ReaderCapabilities;
            m_config.TraceLevel = TRACE_LEVEL.TRACE_LEVEL_OFF;
            // Any config change rebuilds the tag storage buffer through this callback.
            m_config.SetConfigChangedCallback(new Config.ConfigChangedCallback(AllocateTagStorage));

            // Actions is reset before the event driver is initialised and before the tag buffers
            // are pushed to both.
            m_actions.OnReset();

            m_eventDriver.Init();

            m_actions.TagAccess.Reset();
            m_actions.TagAccess.OperationSequence.Start();

            // Both buffers are made after the event driver Init, so that InitTagStorage and
            // InitRFSurveyStorage reach a ready driver.
            AllocateTagStorage();
            AllocateRFSurveyStorage();

            // Every subsystem that stamps times reads the same UTC capability flag, taken from the
            // capabilities just loaded. Each subsystem holds it as IsUTCClockSupported and passes
            // it on as isUTCClockSupported.
            m_actions.IsUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_actions.TagAccess.isUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_eventDriver.m_IsUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_actions.TagAccess.NXP.IsUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_actions.TagAccess.Fujitsu.IsUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_actions.TagAccess.Impinj.IsUTCClockSupported = m_config.capabilities.IsUTCClockSupported;
            m_config.Zones.readerHandle = ReaderHandle;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~RFIDReader()
        {
            // The finaliser calls the path that releases subsystems and native buffers, never
            // Disconnect.
            Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Calling this a second time, or on an object that was never connected, throws rather
            // than doing nothing.
            if (m_bIsDisposed == true)
            {
                throw new Exception("Dispose : " + ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            Dispose(true);
        }

        /// <summary>
        /// Dispose Implementation
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Each path runs at most once, because the flag is set at the end.
            if (m_bIsDisposed == false)
            {
                if (disposing == true)
                {
                    // Managed disposal only disconnects. Disconnect in turn runs the unmanaged
                    // path below.
                    if (IsConnected)
                        Disconnect();
                    //Disposing all managed Objects
                }
                else
                {
                    // Subsystems are released and nulled, so IsConnected must not touch
                    // m_eventDriver once disposed. Init makes them again on the next Connect.
                    if (m_eventDriver != null)
                    {
                        m_eventDriver.Dispose();
                        m_eventDriver = null;
                    }
                    if (m_config != null)
                    {
                        m_config.ResetSubsystems();
                        m_config = null;
                    }
                    if (m_actions != null)
                    {
                        m_actions.ReleaseResources();
                        m_actions = null;
                    }
                    if (m_VersionInfo != null)
                    {
                        m_VersionInfo.Initialize();
                        m_VersionInfo = null;
                    }
                    if (m_ReaderCapabilities != null)
                    {
                        m_ReaderCapabilities.ReleaseResources();
                        m_ReaderCapabilities = null;
                    }
                    //Disposing all unmanaged memory allocated
                    if (m_StorageTagBuffer != IntPtr.Zero)
                    {
                        m_rfidApi4Abstract.DeallocateTag(ReaderHandle, m_StorageTagBuffer);
                        m_StorageTagBuffer = IntPtr.Zero;
                    }
                    if (m_StorageRFSurveyBuffer != IntPtr.Zero)
                    {
                        m_rfidApi4Abstract.DeallocateRFSurvey(ReaderHandle, m_StorageRFSurveyBuffer);
                        m_StorageRFSurveyBuffer = IntPtr.Zero;
                    }
                }
                // After this every public member except IsConnected throws until Connect or
                // AcceptConnection calls Init.
                m_bIsDisposed = true;
            }
        }

        /// <summary>
        /// read/write property get/set port number
        /// </summary>
        public UInt32 Port {
            get { return m_uiPortNum; }
            set { m_uiPortNum = value; }
        }

        /// <summary>
        /// read/write property sets comport 
        /// </summary>
        public string Comport
        {
            get { return m_comPort; }
            set { m_comPort = value; }
        }

        /// <summary>
        /// read/write property sets baudrate
        /// </summary>
        public SUPPORTED_BAUDRATE BaudRate
        {
            get { return m_baudrate; }
            set { m_baudrate = value; }
        }

        /// <summary>
        /// read/write property get/set connection timeout
        /// </summary>
        public UInt32 TimeoutMilliseconds {
            get { return m_uiConnectionTimeOut; }
            set { m_uiConnectionTimeOut = value; }
        }

        /// <summary>
        /// read/write property get/set hostname
        /// </summary>
        public string HostName {
            get { return m_sHostName; }
            set { m_sHostName = value; }
        }

        /// <summary>
        /// read only property gets the connection state
        /// </summary>
        public Boolean IsConnected {
            get {
                // When disposed, the event driver may be null, so the state is forced to false
                // without reading it.
                if (m_bIsDisposed == true)
                {
                    m_IsConnected = false;
                } else {
                    //updated the connection state when app ask
                    if (m_eventDriver.RfidConnectionState == RfidConnectionState.CONNECTED)
                    {
                        m_IsConnected = true;
                    }
                    else
                    {
                        m_IsConnected = false;
                    }
                }
                return m_IsConnected;
            }
        }
        #region RFIDReader Members

        /// <summary>
        /// read only propperty of Config class
        /// </summary>
        public Config Config {
            get {
                if (m_bIsDisposed == true)
                {
                    throw new InvalidUsageException("Config : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Returned only while connected, so callers never reach a subsystem whose handle
                // is not set.
                if (!IsConnected)
                {
                    throw new InvalidUsageException("Config : ", ResourceStrings.GetString("ERROR_READER_NOTCONNECTED"));
                }
                return m_config;
            }
        }

        /// <summary>
        /// read only propperty of action class
        /// </summary>
        public Actions Actions {
            get {
                if (m_bIsDisposed == true)
                {
                    throw new InvalidUsageException("Actions : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (!IsConnected)
                {
                    throw new InvalidUsageException("Actions : ", ResourceStrings.GetString("ERROR_READER_NOTCONNECTED"));
                }
                return m_actions;
            }
        }

        /// <summary>
        /// read only propperty of events class
        /// </summary>
        public Events Events {
            get {
                if (m_bIsDisposed == true)
                {
                    throw new InvalidUsageException("Events : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (!IsConnected)
                {
                    throw new InvalidUsageException("Events : ", ResourceStrings.GetString("ERROR_READER_NOTCONNECTED"));
                }
                return m_eventDriver;
            }
        }

        /// <summary>
        /// read only propperty of ReaderCapabilities class
        /// </summary>
        public ReaderCapabilities ReaderCapabilities {
            get {
                if (m_bIsDisposed == true)
                {
                    throw new InvalidUsageException("ReaderCapabilites : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (!IsConnected)
                {
                    throw new InvalidUsageException("ReaderCapabilites : ", ResourceStrings.GetString("ERROR_READER_NOTCONNECTED"));
                }
                // Capabilities are queried from the reader again on every read of this property,
                // so each access is a reader round trip and can throw on failure.
                this.m_ReaderCapabilities.LoadCapabilities();
                return m_ReaderCapabilities;
            }
        }

        /// <summary>
        /// read only property of VersionInfo class
        /// </summary>
        public VersionInfo VersionInfo {
            get {
                if (m_bIsDisposed == true)
                {
                    throw new InvalidUsageException("VersionInfo : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (!IsConnected)
                {
                    throw new InvalidUsageException("VersionInfo : ", ResourceStrings.GetString("ERROR_READER_NOTCONNECTED"));
                }
                return m_VersionInfo;
            }
        }
        #endregion
        #region RFIDReader Class Private Members Areas

        /// <summary>
        /// Creates the storage tag buffers for periodic tag reports
        /// And Allocates the tagResponse structures inside the array
        /// </summary>
        /// <returns>void</returns>
        internal void AllocateTagStorage()
        {
            if (m_StorageTagBuffer == IntPtr.Zero)
            {
                m_StorageTagBuffer = m_rfidApi4Abstract.AllocateTag(ReaderHandle);
            }
            else
            {
                m_rfidApi4Abstract.DeallocateTag(ReaderHandle, m_StorageTagBuffer);
                m_StorageTagBuffer = m_rfidApi4Abstract.AllocateTag(ReaderHandle);
            }

            this.Actions.SetTagBufferPointer(ref m_StorageTagBuffer);
            this.Events.InitTagStorage(ref m_StorageTagBuffer);
            this.Actions.TagAccess.SetTagHandle(ref m_StorageTagBuffer);
        }

        /// <summary>
        /// Creates the storage RF Survey buffers for periodic RF Survey reports
        /// And Allocates the tagResponse structures inside the array
        /// </summary>
        /// <returns>void</returns>
        internal void AllocateRFSurveyStorage()
        {
            if (m_StorageRFSurveyBuffer == IntPtr.Zero)
            {
                m_StorageRFSurveyBuffer = m_rfidApi4Abstract.AllocateRFSurvey(ReaderHandle);
            }
            else
            {
                m_rfidApi4Abstract.DeallocateRFSurvey(ReaderHandle, m_StorageRFSurveyBuffer);
                m_StorageRFSurveyBuffer = m_rfidApi4Abstract.AllocateRFSurvey(ReaderHandle);
            }

            this.Actions.SetRFSurveyBufferPointer(ref m_StorageRFSurveyBuffer);
            this.Events.InitRFSurveyStorage(ref m_StorageRFSurveyBuffer);
        }
        #endregion
        
        #region RFIDReader Class Public Methods
        /// <summary>
        /// Starts the connection to the reader
        /// </summary>
        public void Connect()
        {
            // Connect is allowed only from idle or after the reader dropped the link, never while
            // already connected. A live connection is refused before Init, so its handle and API
            // object are kept.
            if (m_eventDriver != null
                && m_eventDriver.RfidConnectionState != RfidConnectionState.CONNECTION_IDLE
                && m_eventDriver.RfidConnectionState != RfidConnectionState.READER_INITIATED_DISCONNECTION)
            {
                throw new InvalidUsageException("Connect : ", ResourceStrings.GetString("ERROR_CONNECTION_NOT_IDLE"));
            }
            // Init runs before the connect, so a host or serial reader built without Init gets its
            // API and subsystems here, and the disposed flag is cleared.
            Init();
            
            if (m_bIsDisposed == true)
            {
                throw new InvalidUsageException("Connect : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            RFIDResults result = m_rfidApi4Abstract.Connect(ref ReaderHandle, m_sHostName, m_uiPortNum, m_uiConnectionTimeOut,
                IntPtr.Zero, ref m_secInfo);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                // On failure the object is disposed first, then the state is set back to idle,
                // then the error is thrown. The handle passed to ThrowFailure is whatever Connect
                // left in it.
                Dispose();
                Console.WriteLine("RFID Connect fail:" + result.ToString("f"));
                m_eventDriver.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
                m_rfidApi4Abstract.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
                ResultChecker.ThrowFailure(ReaderHandle, "Connect", result, true, m_rfidApi4Abstract);
            }
            
            // The handle is valid here, so every subsystem gets it along with the API.
            setupReaderStruct();
        }

        private ReaderType m_runningReaderType;

        /// <summary>
        /// Connection that is accepted from the reader, hostname and port will also be obtained from the socket
        /// </summary>
        /// <param name="readerSocket">socket from new connection</param>
        public void AcceptConnection(Socket readerSocket)
        {
            // An accepted socket always uses the FX API, whatever type the object was built with.
            this.m_runningReaderType = ReaderType.FX;
            Init();

            if (m_bIsDisposed == true)
            {
                throw new InvalidUsageException("Accept : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            if (m_eventDriver.RfidConnectionState != RfidConnectionState.CONNECTION_IDLE
                && m_eventDriver.RfidConnectionState != RfidConnectionState.READER_INITIATED_DISCONNECTION)
            {
                throw new InvalidUsageException("Accept : ", ResourceStrings.GetString("ERROR_CONNECTION_NOT_IDLE"));
            }

            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            // A null socket is turned into RFID_INVALID_SOCKET, so it takes the same
            // dispose-and-throw path as a failed connect.
            if (readerSocket == null)
            {
                result = RFIDResults.RFID_INVALID_SOCKET;
            }

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // Host and port are taken from the socket's remote end. This assumes an IP
                // endpoint; another endpoint type fails the cast.
                m_sHostName = ((IPEndPoint)readerSocket.RemoteEndPoint).Address.ToString();
                m_uiPortNum = (UInt32)((IPEndPoint)readerSocket.RemoteEndPoint).Port;

                // The native accept takes over the socket and writes the new reader handle.
                result = m_rfidApi4Abstract.AcceptConnection(ref ReaderHandle, readerSocket, m_uiConnectionTimeOut,
                    IntPtr.Zero, ref m_secInfo);
            }

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                setupReaderStruct();
            }
            else
            {
                Dispose();
                m_eventDriver.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
                m_rfidApi4Abstract.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;

                ResultChecker.ThrowFailure(ReaderHandle, "AcceptConnection", result, true, m_rfidApi4Abstract);

            }
        }

     

        /// <summary>
        /// Reconnects to a connection that was disconnected unexpectedly
        /// </summary>
        public void Reconnect()
        {
            if (m_bIsDisposed == true)
            {
                throw new InvalidUsageException("Reconnect : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            // Reconnect is only meaningful after a drop. An idle connection must use Connect
            // instead.
            if (m_eventDriver.RfidConnectionState == RfidConnectionState.CONNECTION_IDLE)
            {
                throw new InvalidUsageException("Reconnect : ", ResourceStrings.GetString("ERROR_RECONNECTION_STATE_IDLE"));
            }

            RFIDResults result = m_rfidApi4Abstract.Reconnect(ReaderHandle);

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // All three connection flags are set together, because IsConnected reads the event
                // driver state.
                m_IsConnected = true;
                m_eventDriver.RfidConnectionState = RfidConnectionState.CONNECTED;
                m_rfidApi4Abstract.RfidConnectionState = RfidConnectionState.CONNECTED;
            }
            else
            {
                ResultChecker.ThrowFailure(ReaderHandle, "Reconnect", result, true, m_rfidApi4Abstract);
            }
        }

        /// <summary>
        /// Starts the disconnection from the reader
        /// </summary>
        public void Disconnect()
        {
            if (m_bIsDisposed == true)
            {
                throw new InvalidUsageException("Disconnect : ", ResourceStrings.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            //dispose local C# delegates
            Dispose(false);
            RFIDResults result = m_rfidApi4Abstract.Disconnect(ReaderHandle);

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                m_IsConnected = false;
            }
            else
            {
                // If the native disconnect fails it throws after the local state is already torn
                // down.
                ResultChecker.ThrowFailure(ReaderHandle, "Disconnect", result, true, m_rfidApi4Abstract);
            }
        }

        #endregion
    } //public class RFIDReader
} //namespace rfid.api
