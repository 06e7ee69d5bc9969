/*
 * Drives one reader over a serial or socket link. NGE_Connect opens the port, builds the command
 * objects, stops the radio, confirms the link by reading the release-version parameter and resets
 * the radio to a fixed baseline. A background thread then turns asynchronous packets into tag
 * reads, access results, alarms and events. The thread writes into concurrent queues that callers
 * drain through the public getters. It also reads flags that callers set before an operation
 * starts, such as IsAccessOperation, AccessOperationType, AccessOptInfo and ExpectedSeqCount.
 * Commands and Params exist only between a successful NGE_Connect and NGE_Disconnect.
 */
namespace Zebra.NGE.API
{
    /// <summary>
    /// The counters and flags below are plain fields, read and written both by the caller's thread
    /// and by the packet thread started in NGE_Connect. Only the five queues are concurrent
    /// collections. Status notifications from Commands reset some counters, and the packet thread
    /// raises them again, so the order in which a caller sets flags and starts an operation
    /// matters.
    /// </summary>
    public class NGEApi
    {
        /// <summary>
        /// Either a SerialPort or a SocketPort, chosen by the constructor. Every transmit and
        /// receive helper built here wraps this same object, whether it comes from
        /// InitializeComponents or is a private probe in GetFirmwareVersion. ProcessAsyncPackets
        /// polls its IsConnected to notice a dropped link.
        /// </summary>
        private IPort port;
        /// <summary>
        /// Becomes true only after the release-version query succeeds in NGE_Connect, and
        /// NGE_Disconnect clears it. While it is true, a second NGE_Connect throws
        /// NGE_API_ERROR_ALREADY_CONNECTED before touching the port. The packet thread leaves it
        /// unchanged when it sees the link drop.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Holds TagData produced by the packet thread until GetTagData removes it. Plain inventory
        /// reads are capped by TagStorageSettings.MaxTagCount: once the cap is reached, the oldest
        /// entry is dropped for each new one. Access results are added without that cap.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<TagData> tagQueue = new System.Collections.Concurrent.ConcurrentQueue<TagData>();
        /// <summary>
        /// Announces what the packet thread produced. For tags, temperature alarms and GPI records
        /// the event is queued after the data, so the data is already there when the event is seen.
        /// For antenna records the event is queued first. Some access paths queue tags with no
        /// event at all, so a caller cannot rely on one event per queued tag.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<NGE_EVENT_TYPE> eventQueue = new System.Collections.Concurrent.ConcurrentQueue<NGE_EVENT_TYPE>();
        /// <summary>
        /// Antenna records paired with ANTENNA_EVENT entries in eventQueue. GetAntennaEventData
        /// drains it one record per call, and PurgeQueue clears it.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<AntennaEventData> antennaEventQueue = new System.Collections.Concurrent.ConcurrentQueue<AntennaEventData>();
        /// <summary>
        /// GPI records built from 0x0B08 packets, each paired with a GPI_EVENT. GetgpiEventData
        /// takes them one per call.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<GPIEventData> gpiEventQueue = new System.Collections.Concurrent.ConcurrentQueue<GPIEventData>();
        /// <summary>
        /// Alarm records from the six temperature packet types, each followed by a
        /// TEMPERATURE_ALARM_EVENT. GetTemperatureAlarmData drains them.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<TemperatureAlarmData> temperatureAlarmQueue = new System.Collections.Concurrent.ConcurrentQueue<TemperatureAlarmData>();
        /// <summary>
        /// Helper used for the ACK check in GetFirmwareVersion and for reading the multi-byte
        /// fields at the start of stop packets.
        /// </summary>
        private NGEUtil util = new NGEUtil();
        /// <summary>
        /// Created in InitializeComponents over the open port and set to null in ReleaseComponents.
        /// NGE_Disconnect sends its stop only while this is non-null, so a second disconnect skips
        /// the stop.
        /// </summary>
        private BinaryTX binaryTx;
        /// <summary>
        /// The threaded receiver whose asynchronous queue the packet thread drains.
        /// ReleaseComponents disposes it and sets it to null, and ProcessAsyncPackets exits when it
        /// finds it null. GetAsyncPacket and TryReconnect call it without a null check.
        /// </summary>
        private BinaryRX binaryRx;
        private System.DateTime referenceTime;
        private System.Collections.Generic.SortedDictionary<ushort, Olio> olioTable;
        private IBinaryPacketLogger packetLogger = new BinaryPacketLogger();
        private static readonly ILogger logger = LogManager.GetLogger(typeof(NGEApi));
        private static System.Threading.AutoResetEvent syncEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Counts access-result packets since the last tag report. A single-operation success is
        /// reported only when this count equals ExpectedSeqCount. Each tag report resets it to 0,
        /// and so do most successful single-operation reports.
        /// </summary>
        private int accessResponseCount;
        private short paTemperature;
        /// <summary>
        /// True when an access result carries a different sequence id from the previous result for
        /// the same tag. The sequence handlers count and queue only on such a packet, so repeated
        /// results for one id are reported at most once.
        /// </summary>
        private bool isNewSequenceOp;
        /// <summary>
        /// Limits single-operation failure reports to one per tag report. It is set when a failure
        /// is queued and cleared when the next tag report arrives, so later failure packets for the
        /// same tag are skipped.
        /// </summary>
        private bool failureReported;
        private bool impinjQtRead;
        /// <summary>
        /// Loop flag for the packet thread. It starts true, ReleaseComponents clears it, and
        /// NGE_Connect sets it again just before starting a new thread. A connect without a thread
        /// leaves it as it was.
        /// </summary>
        private bool isRunning = true;
        /// <summary>
        /// Built in InitializeComponents and set to null in ReleaseComponents. Any call through
        /// Commands before connecting, or after disconnecting, throws NullReferenceException,
        /// except inside ResetToDefault and the Disable helpers, whose catches absorb it.
        /// </summary>
        private Commands commands;
        public Events Events;
        /// <summary>
        /// Built from Commands in InitializeComponents and dropped with it in ReleaseComponents, so
        /// its lifetime matches Commands.
        /// </summary>
        private Params parameters;
        /// <summary>
        /// When true, an access stop leaves the olio settings as they are instead of calling
        /// DisableOlio. It has no effect on inventory stops.
        /// </summary>
        private bool isGpiStart;
        /// <summary>
        /// While true, tag reports from the radio are not queued as reads; they only refresh
        /// currentTag, and the tag reaches the queue through access results. The access stop packet
        /// clears this flag.
        /// </summary>
        private bool isAccessOperation;
        /// <summary>
        /// Chooses which start event OnStatusNotify queues. It is cleared, together with
        /// IsPostFilterEnabled, when a stop packet ends an operation that is not an access
        /// operation.
        /// </summary>
        private bool isInventoryOperation;
        /// <summary>
        /// Set by the packet thread each time an access result is queued. Some failure paths set it
        /// without queuing anything. Nothing in this class clears it.
        /// </summary>
        private bool isAccessOperationTagEnqueued;

        /// <summary>
        /// When non-empty, each access result is matched by its sequence id, payload byte 0, to
        /// entry id - 1, and the entry's AccessOpType picks the handler. When it is empty,
        /// AccessOperationType alone decides. The stop packet of an access operation clears the
        /// list.
        /// </summary>
        public System.Collections.Generic.List<AccessOperations> AccessOptInfo = new System.Collections.Generic.List<AccessOperations>();
        /// <summary>
        /// Replaced with a fresh object on every NGE_Connect, so a MaxTagCount stored before
        /// connecting does not survive; set it after connecting.
        /// </summary>
        private TagStorageSettings tagStorageSettings;
        /// <summary>
        /// Op code used for results when AccessOptInfo is empty. The switch handles 1 as a read
        /// with hex data, 11 as a write, and 3, 4, 5, 6, 7, 8, 49, 50, 51, 52 and 65 each in its
        /// own way. Any other value lets access results pass with no effect on the queue or the
        /// counters.
        /// </summary>
        private int accessOperationType;
        /// <summary>
        /// Cast to MEMORY_BANK and stamped on single-operation results, and on successes of
        /// sequence op 8.
        /// </summary>
        private int selectedMemoryBank;
        /// <summary>
        /// Copied into MemoryBankDataOffset only for op-1 single-operation results, both success
        /// and failure.
        /// </summary>
        private uint memoryBankOffset;
        /// <summary>
        /// Zeroed by OnStatusNotify at each access or inventory start. The packet thread raises it
        /// once per reported success; the sequence handlers raise it only on the first packet of a
        /// sequence id.
        /// </summary>
        private int successCount;
        /// <summary>
        /// Zeroed with SuccessCount at each start event. The sequence handlers for ops 3, 4 and 5
        /// raise it for every failure packet, repeats included; the other handlers raise it once
        /// per report.
        /// </summary>
        private int failureCount;
        /// <summary>
        /// Holds the auxiliary word from the latest successful single-operation op-49 result, and 0
        /// until the first one arrives.
        /// </summary>
        private ushort configWord;

        /// <summary>
        /// While true, plain tag reports are not queued. A tag is queued only when an op-1
        /// single-operation access result for it succeeds, so the access acts as a filter on what
        /// reaches tagQueue. An inventory stop clears it.
        /// </summary>
        private bool isPostFilterEnabled;

        private ushort[] filterWords;
        /// <summary>
        /// Number of access-result packets a single operation needs per tag before its success is
        /// reported. The stop packet resets it to 0. With 0 no single-operation success is ever
        /// queued, because accessResponseCount is at least 1 after its increment and never equals
        /// 0.
        /// </summary>
        private int expectedSeqCount;
        private bool stopFlag;
        /// <summary>
        /// When true, the packet thread keeps looping over a closed port instead of raising
        /// DISCONNECTION_EVENT and exiting. Nothing in this class sets it.
        /// </summary>
        private bool disconnectExpected;
        private int tagCount;

        private int spareCounter;

        /// <summary>
        /// Only builds the serial port object. No connection is opened until NGE_Connect or
        /// GetFirmwareVersion calls port.Connect.
        /// </summary>
        public NGEApi(string comport, int baudrate)
        {
            port = new SerialPort(comport, baudrate);
        }

        /// <summary>
        /// Static, so ports can be listed before any instance exists; the call is forwarded to
        /// SerialPort as is.
        /// </summary>
        public static string[] GetAvailableCOMPorts()
        {
            return SerialPort.GetAvailableCOMPorts();
        }

        /// <summary>
        /// Same as the serial constructor but over a socket. The timeout is passed unchanged to
        /// SocketPort, and no connection is made here.
        /// </summary>
        public NGEApi(string host, int port, int timeout)
        {
            this.port = new SocketPort(host, port, timeout);
        }

        /// <summary>
        /// Chooses between the read and write op codes stamped on single-operation op-65 results.
        /// Sequence results ignore it and use the entry's readWrite value instead.
        /// </summary>
        public bool ImpinjQTRead
        {
            get { return impinjQtRead; }
            set { impinjQtRead = value; }
        }

        /// <summary>
        /// The public setter lets a caller replace the command object. InitializeComponents
        /// overwrites it on each connect, and ReleaseComponents sets it to null. A Commands object
        /// assigned here does not get the OnStatusNotify handler, so start events would stop being
        /// queued.
        /// </summary>
        public Commands Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        /// <summary>
        /// Like Commands, rebuilt on each connect and set to null on release. Assigning another
        /// Params does not change the Commands it was built on.
        /// </summary>
        public Params Params
        {
            get { return parameters; }
            set { parameters = value; }
        }

        public bool IsGpiStart
        {
            get { return isGpiStart; }
            set { isGpiStart = value; }
        }

        public bool IsAccessOperation
        {
            get { return isAccessOperation; }
            set { isAccessOperation = value; }
        }

        public bool IsInventoryOperation
        {
            get { return isInventoryOperation; }
            set { isInventoryOperation = value; }
        }

        public bool IsAccessOperationtagEnqueued
        {
            get { return isAccessOperationTagEnqueued; }
            set { isAccessOperationTagEnqueued = value; }
        }

        public TagStorageSettings TagStorageSettings
        {
            get { return tagStorageSettings; }
            set { tagStorageSettings = value; }
        }
       
        /// <summary>
        /// Read by the packet thread each time an access result arrives while AccessOptInfo is
        /// empty. Changing it during a run changes how the next results are handled.
        /// </summary>
        public int AccessOperationType
        {
            get { return accessOperationType; }
            set { accessOperationType = value; }
        }

        public int SelectedMemoryBankAccessOperation
        {
            get { return selectedMemoryBank; }
            set { selectedMemoryBank = value; }
        }

        public uint MemoryBankOffSet
        {
            get { return memoryBankOffset; }
            set { memoryBankOffset = value; }
        }

        public int SuccessCount
        {
            get { return successCount; }
            set { successCount = value; }
        }

        public int FailureCount
        {
            get { return failureCount; }
            set { failureCount = value; }
        }

        public ushort ConfigWord
        {
            get { return configWord; }
            set { configWord = value; }
        }

        /// <summary>
        /// Checked both where a tag report would be queued and in the op-1 access path. Turning it
        /// on without an access operation of type 1 means no tags are queued at all.
        /// </summary>
        public bool IsPostFilterEnabled
        {
            get { return isPostFilterEnabled; }
            set { isPostFilterEnabled = value; }
        }

        internal ushort[] FilterWords
        {
            get { return filterWords; }
            set { filterWords = value; }
        }

        internal int ExpectedSeqCount
        {
            get { return expectedSeqCount; }
            set { expectedSeqCount = value; }
        }

        internal bool StopFlag
        {
            get { return stopFlag; }
            set { stopFlag = value; }
        }

        internal bool DisconnectExpected
        {
            get { return disconnectExpected; }
            set { disconnectExpected = value; }
        }

        /// <summary>
        /// Handler for Commands.StatusNotify, attached in InitializeComponents. Status types other
        /// than the two start events are ignored.
        /// </summary>
        private void OnStatusNotify(object d, StatusEventArgs e)
        {
            // Both start types zero the counters. Which start event is queued depends on
            // IsInventoryOperation, not on the status type. For example, an INVENTORY_START_EVENT
            // status with IsInventoryOperation false queues ACCESS_START_EVENT.
            if (e.StatusEventType == STATUS_EVENT_TYPE.ACCESS_START_EVENT ||
                e.StatusEventType == STATUS_EVENT_TYPE.INVENTORY_START_EVENT)
            {
                SuccessCount = 0;
                FailureCount = 0;
                tagCount = 0;
                if (IsInventoryOperation)
                {
                    logger.Info("Notify Start:" + e.StatusEventType.ToString("f"));
                    eventQueue.Enqueue(NGE_EVENT_TYPE.INVENTORY_START_EVENT);
                }
                else
                {
                    logger.Info("Notify ACCESS Start:");
                    eventQueue.Enqueue(NGE_EVENT_TYPE.ACCESS_START_EVENT);
                }
            }
        }

        /// <summary>
        /// True once more than 500 ms have passed since d. The elapsed milliseconds are cut to an
        /// int before the comparison, so 500.9 ms gives 500 and still counts as not timed out.
        /// Local clock time is used, so a clock change during the wait shifts the result.
        /// </summary>
        private bool IsTimedOut(System.DateTime d)
        {
            return ((int)(System.DateTime.Now - d).TotalMilliseconds > 500) ? true : false;
        }

        /// <summary>
        /// Writes the text command wrapped in CR LF pairs. A failed write is only logged, and
        /// NGE_API_STATUS_SUCCESS is returned in every case, whether or not the write threw.
        /// </summary>
        private NGE_API_STATUS SwitchToBinaryMode()
        {
            try {
                System.String txString = "\r\nswitch2BIN\r\n";
                port.Write(txString);
            }
            catch (System.Exception exc) {
                logger.Error("Failed to txSwitchToBIN:" + exc.Message);
            }
            return (NGE_API_STATUS.NGE_API_STATUS_SUCCESS);
        }

        /// <summary>
        /// Opens the port itself with 200 ms timeouts and uses its own probe transmitter and
        /// receiver instead of the ones from InitializeComponents. It closes the port in finally,
        /// so the port is closed when it returns, on success too. Every failure, including a bad
        /// ACK, surfaces as one OperationFailureException with NGE_API_ERROR, because both catch
        /// blocks replace the specific message with a generic one.
        /// </summary>
        internal NGE_API_STATUS GetFirmwareVersion()
        {
            NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
            try {
                // These short timeouts stay on the port after the call; SetDefaultTimeouts sets
                // them back to 500 ms.
                port.ReadTimeOut = 200;
                port.WriteTimeOut = 200;
                port.Connect();
                BinaryTX probeTx = new BinaryTX(port);
                // Built with false as the second argument, unlike the receiver in
                // InitializeComponents, which gets true.
                BinaryRX probeRx = new BinaryRX(port, false);
                // A stop is sent, and after 100 ms both receive queues are emptied. Anything that
                // arrived during that pause is removed and cannot be taken for the reply read
                // below.
                probeTx.txStopCmd();
                System.Threading.Thread.Sleep(100);
                probeRx.ClearASyncQueue();
                probeRx.ClearSyncQueue();
                ReleaseVersion retFwVersion = new ReleaseVersion();

                // The id sent with the request. The reply's first two payload bytes must carry it
                // back, high byte first: for id 1 the bytes 0x00 0x01 give 256 * 0 + 1 = 1.
                byte id = 1;
                // A return value of 0 from txGetCMD counts as a successful write; any other value
                // throws the write-failure exception, which the catch below turns into the generic
                // one.
                if ((int)probeTx.txGetCMD(id) == 0x00) {
                    System.Collections.Generic.List<NGE_packet_s> queuePackets = new System.Collections.Generic.List<NGE_packet_s>();
                    System.DateTime oldTime = System.DateTime.Now;
                    // This receiver runs no thread, so the port is read here directly until
                    // packets arrive or 500 ms pass.
                    do {
                        queuePackets = probeRx.Processor.ReadPackets();
                        if ((queuePackets != null) && (queuePackets.Count > 0)) {
                            break;
                        }
                    }
                    while (!IsTimedOut(oldTime));
                    
                    // The first packet must be of type 0x0811 with a matching id, and the second
                    // is handed to checkACK with 2. Any mismatch or empty read throws, and each
                    // throw ends in the generic exception.
                    if ((queuePackets != null) && (queuePackets.Count > 0)) {
                        NGE_packet_s reply = queuePackets[0];
                        if (reply.type == 0x0811) {
                            System.Int32 index = 0;
                            // C# evaluates operands left to right, so the first index++ reads
                            // payload[0] as the high byte and the second reads payload[1] as the
                            // low byte.
                            System.UInt16 rcvid = (ushort)((256 * reply.payload[index++]) + reply.payload[index++]);
                            if (rcvid == id) {
                                retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
                                NGE_packet_s ack = queuePackets[1];
                                if (ack != null) {
                                    if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS) {
                                        retVal = util.checkACK(2, ack);
                                        if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS) {
                                            throw new OperationFailureException("GetParam - ACK Error.", retVal);
                                        }
                                    } else {
                                        throw new OperationFailureException("GetParam - Error parsing parameter from response payload.", retVal);
                                    }
                                } else {
                                    throw new OperationFailureException("GetParam - Failed to get ACK", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                                }
                            } else {
                                throw new OperationFailureException("GetParam - Param ID mismatch.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                            }
                        } else {
                            throw new OperationFailureException("GetParam - Wrong response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                        }
                    } else {
                        throw new OperationFailureException("GetParam - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                    }
                }
                else {
                    throw new OperationFailureException("Failed while writing to serial port.", NGE_API_STATUS.NGE_API_ERROR);
                }
            }
            catch(OperationFailureException) {
                retVal = NGE_API_STATUS.NGE_API_ERROR;
                throw new OperationFailureException("Error while getting firmware version.", NGE_API_STATUS.NGE_API_ERROR);
            }
            catch(System.Exception) {
                retVal = NGE_API_STATUS.NGE_API_ERROR;
                throw new OperationFailureException("Error while getting firmware version.", NGE_API_STATUS.NGE_API_ERROR);
            }
            finally {
                // Runs on success and on failure, so the caller always gets the port back closed.
                port.Disconnect();
            }
            // Reached only when every check passed, so the value returned here is always
            // NGE_API_STATUS_SUCCESS.
            return (retVal);
        }

        /// <summary>
        /// Restores 500 ms read and write timeouts, for example after GetFirmwareVersion left them
        /// at 200 ms. It changes only the port settings and has no effect on helpers already built.
        /// </summary>
        internal void SetDefaultTimeouts()
        {
            port.ReadTimeOut = 500;
            port.WriteTimeOut = 500;
        }

        /// <summary>
        /// Opens the link and readies the reader. A connect counts as successful only if the
        /// release-version parameter can be read, with one retry. IsCli4Bin true skips starting the
        /// packet thread, so that connection produces no tags, alarms or events. Errors are
        /// rethrown as OperationFailureException, and a failed connect leaves the instance
        /// disconnected with its components released.
        /// </summary>
        public void NGE_Connect(bool IsCli4Bin = false)
        {
            logger.Info("Begin - NGE_Connect");
            if (isConnected == true)
            {
                logger.Error("NGE_connect : Failed. Connection already active. retVal " + NGE_API_STATUS.NGE_API_ERROR_ALREADY_CONNECTED);
                throw new OperationFailureException("Failed. Connection already active.", NGE_API_STATUS.NGE_API_ERROR_ALREADY_CONNECTED);
            }

            try
            {
                // InitializeComponents must run after port.Connect and before any Commands call,
                // because it builds binaryTx, binaryRx, Commands and Params over the open port.
                // The raw stop through binaryTx is sent with no reply checked.
                port.Connect();
                InitializeComponents();
                binaryTx.txStopCmd();

                try
                {
                    // A second stop, sent through Commands. Its failure is only logged, since
                    // success is decided by the version query below.
                    this.Commands.NGE_stop();
                }
                catch(System.Exception ex)
                {
                    logger.Error("NGE_Connect: Failed to stop radio:" + ex.Message);
                }

                // A 400 ms wait after the two stops before the version query is sent.
                System.Threading.Thread.Sleep(400);
                ReleaseVersion retFwVersion = new ReleaseVersion();

                try
                {
                    // Success of this query is what sets isConnected. The version object it fills
                    // is not read further here.
                    this.Commands.NGE_getParam(Parameters.BIN_PARAM_REL_VERSION, retFwVersion);
                    isConnected = true;
                }
                catch(System.Exception ex)
                {
                    // After the first failure it waits 500 ms and tries once more. A second
                    // failure is written to the console and leaves isConnected false.
                    logger.Error("NGE_Connect: Retry GetFw version:" + ex.Message);
                    System.Threading.Thread.Sleep(500);
                    try
                    {
                        this.Commands.NGE_getParam(Parameters.BIN_PARAM_REL_VERSION, retFwVersion); 
                        isConnected = true;
                    }
                    catch(System.Exception ext)
                    {
                        isConnected = false;
                        System.Console.WriteLine("NGE_Connect: Failed to get GetFw version:" + ext.Message);
                    }
                }
                // On failure the port is closed and the components released, so no Commands or
                // Params remain. The exception thrown inside the inner try is caught by its own
                // catch and rethrown as NGE_API_ERROR_CONNECTION_FAILURE, with the caught message
                // appended.
                if(!isConnected)
                {
                    try 
                    { 
                        NGE_Disconnect(); ReleaseComponents();
                        throw new OperationFailureException("Failed to Connect : ", NGE_API_STATUS.NGE_API_ERROR_CONNECTION_FAILURE);
                    }
                    catch(System.Exception e1)
                    {
                        throw new OperationFailureException("Failed to Connect : " + e1.Message, NGE_API_STATUS.NGE_API_ERROR_CONNECTION_FAILURE);
                    }
                }

                // isRunning is set true before the thread starts. A disconnect earlier in the
                // object's life left it false, and the loop would exit at once without this.
                if (!IsCli4Bin)
                {
                    isRunning = true;
                    System.Threading.Thread tag_thread = new System.Threading.Thread(ProcessAsyncPackets);
                    // A background thread does not keep the process alive once the foreground
                    // threads have ended.
                    tag_thread.IsBackground = true;
                    tag_thread.Start();
                }
                // The reset runs after the packet thread has been started, when one is, so any
                // packets it causes are already being drained.
                ResetToDefault();
            }
            catch(OperationFailureException ofex)
            {
                logger.Error("NGE_Connect - Failed to Connect : " + ofex.Message);
                throw ofex;
            }
            catch(System.Exception e)
            {
                logger.Error("NGE_Connect - Failed to Connect : " + e.Message);
                throw new OperationFailureException("Failed to Connect : " + e.Message, NGE_API_STATUS.NGE_API_ERROR_CONNECTION_FAILURE);
            }
            finally
            {
                logger.Error("End - NGE_connect : connected " + isConnected.ToString());
            }
        }

        /// <summary>
        /// Pushes a fixed baseline configuration. Each step has its own empty catch, so a rejected
        /// parameter does not stop the later ones. Because of the outer catch, the method does not
        /// throw even when Commands or Params is null. Callers therefore get no sign of which steps
        /// failed.
        /// </summary>
        public void ResetToDefault()
        {
            logger.Info("Start ResetToDefault");
            try
            {
                DisableOlio();
                DisableInventoryOperation();
                try { this.Params.PacketTypeEnable.Set(0, 0); } catch { }
                try { this.Params.PacketTypeEnable.Set(1, 6); } catch { }
                // A query configuration with every field set to 0, passed as the last argument of
                // the inventory-operation set below.
                ConfigurationInfo queryConfig = new ConfigurationInfo();
                queryConfig.initQ = 0x00;
                queryConfig.sel = 0x00;
                queryConfig.target = 0x00;
                queryConfig.session = 0x00;
                try { this.Params.InventoryOperation.Set(1, 1, 1, queryConfig); } catch { }
                // The numeric arguments are passed as they stand; Olio.Set defines their meaning
                // and order.
                try { this.Params.Olio.Set(1, 1, 1, 1, 1, 1, 270, 0, 1, 0, 808); } catch { }
                try { this.Params.GPIOStart.Set(0, 0, 0); } catch { }
                try { this.Params.PerRadio.Set(0x00000000, 1, 0, 0x00, 0, 0); } catch { }
                // The RSSI report filter is turned off with both thresholds at 0. It is sent
                // through Commands directly, not through Params.
                try { ReportFilterRssi objReportFilterRssi = new ReportFilterRssi(); 
                    objReportFilterRssi.Enable = 0; objReportFilterRssi.RSSI_thresholdA = 0; objReportFilterRssi.RSSI_thresholdB = 0;
                    this.Commands.NGE_setParam(Parameters.BIN_PARAM_REPORT_RSSI_FILTER, objReportFilterRssi); } catch { }
            }
            catch
            {

            }
            logger.Info("End ResetToDefault");
        }

        /// <summary>
        /// Sends an Olio structure with every field 0 to the first olio parameter id. Errors are
        /// swallowed and 0 is returned in every case. ResetToDefault calls it, and so does the
        /// access stop unless IsGpiStart is set.
        /// </summary>
        private int DisableOlio()
        {
            Olio olio = new Olio();
            olio.enabled = 0;
            olio.virtTxAnt = 0;
            olio.virtRxAnt = 0;
            olio.stopCondType = 0;
            olio.stopCondValue = 0;
            olio.txPwr = 0;
            olio.selectOpsBitMask = 0;
            olio.invParamIdx = 0;
            olio.accessOpsBitMask = 0;
            olio.LPIdx = 0;
            try { this.Commands.NGE_setParam(Parameters.BIN_PARAM_OLIO_PARAM_MIN, olio); } catch { }
            return 0;
        }

        private int DisableAccessOperation()
        {
            AccessOperations accessOperation = new AccessOperations();
            accessOperation.Enabled = 0;
            accessOperation.AccessOpType = 0;
            accessOperation.AccessCriteriaIdx = 0;
            accessOperation.AccessStopCount = 0;
            try { this.Commands.NGE_setParam(Parameters.BIN_PARAM_ACCESS_PARAM_MIN, accessOperation); } catch { }
            return 0;
        }
        private int DisableAccessCriteria()
        {
            AccessCriteria accessCriteria = new AccessCriteria();
            accessCriteria.Filter1 = new CriteriaFilter();
            accessCriteria.Enabled = 0;
            accessCriteria.Filter1.Membank = 0;
            accessCriteria.Filter1.WordPointer = 0;
            accessCriteria.Filter1.WordCount = 0;
            accessCriteria.Filter1.Mask.Add(0);
            accessCriteria.Filter1.BitPattern.Add(0);
            accessCriteria.Filter1.Match_NonMatch = 0;
            accessCriteria.Filter2 = new CriteriaFilter();
            accessCriteria.Filter2.Membank = 0;
            accessCriteria.Filter2.WordPointer = 0;
            accessCriteria.Filter2.WordCount = 0;
            accessCriteria.Filter2.Mask.Add(0);
            accessCriteria.Filter2.BitPattern.Add(0);
            accessCriteria.Filter2.Match_NonMatch = 0;
            try { this.Commands.NGE_setParam(Parameters.BIN_PARAM_ACCESS_CRITERIA_MIN, accessCriteria); } catch { }
            return 0;
        }
        /// <summary>
        /// Writes entry 0 of the inventory-operation table with enable and protocol both 0. Errors
        /// are swallowed, including a null Params, and 0 is returned in every case.
        /// </summary>
        private int DisableInventoryOperation()
        {
            InventoryOperation objInventoryOperation = new InventoryOperation();
            objInventoryOperation.enable = 0;
            objInventoryOperation.protocol = 0;
            try { this.Params.InventoryOperation.Set(0, objInventoryOperation); } catch{ }
            return 0;
        }
        private int DisableSelectOps()
        {
            SelectOPs objSelectOPs = new SelectOPs();
            objSelectOPs.Enable = 0;
            objSelectOPs.Target = 0;
            objSelectOPs.Action = 0;
            objSelectOPs.Membank = 0;
            objSelectOPs.Pointer = 0;
            objSelectOPs.Length = 0;
            objSelectOPs.Truncate = 0;
            try { this.Params.SelectOPs.Set(0, objSelectOPs); } catch { }
            return 0;
        }

        /// <summary>
        /// Calls ProgramPort with the new rate, closes the port, waits 2 s, reopens it and then
        /// calls EnsureFormatThreadRunning on binaryRx. binaryRx is null before NGE_Connect and
        /// after NGE_Disconnect, and that last call throws NullReferenceException then. isConnected
        /// is not changed.
        /// </summary>
        public void TryReconnect(int baudrate)
        {
            port.ProgramPort(baudrate);
            port.Disconnect();
            System.Threading.Thread.Sleep(2000);
            port.Connect();
            binaryRx.EnsureFormatThreadRunning();
        }

        /// <summary>
        /// A stop is sent before the port closes. ReleaseComponents stops the packet thread and
        /// empties eventQueue, which stays in place so a late poll finds no event.
        /// </summary>
        public void NGE_Disconnect()
        {
            logger.Info("Begin - NGE_Disconnect");
            try
            {
                // binaryTx is null after an earlier disconnect, so a repeated NGE_Disconnect skips
                // the stop and only closes the port again.
                if (binaryTx != null)
                {
                    binaryTx.txStopCmd();
                }
                // The port is closed before ReleaseComponents stops the thread, and
                // DisconnectExpected is not set here, so the thread may queue DISCONNECTION_EVENT
                // in that gap. An entry queued before the Clear in ReleaseComponents is removed.
                port.Disconnect();
                ReleaseComponents();
                isConnected = false;
            }
            catch(System.Exception e)
            {
                logger.Error("NGE_Disconnect - Failed to disconnect : " + e.Message);
                throw new OperationFailureException("Failed to Disconnect : " + e.Message, NGE_API_STATUS.NGE_API_ERROR_DISCONNECTION_FAILURE);
            }
            finally
            {
                logger.Info("End - NGE_Disconnect");
            }
        }

        /// <summary>
        /// TagStorageSettings is null until NGE_Connect has run, so calling this earlier throws
        /// NullReferenceException. Each connect also replaces the settings object, so the value
        /// must be set again after every reconnect.
        /// </summary>
        public void SetTagStorageSettings(uint maxTagCount)
        {
            this.TagStorageSettings.MaxTagCount = maxTagCount;
        }

        /// <summary>
        /// Takes a packet from the same queue the packet thread drains, so a packet taken here is
        /// never turned into tags or events. Throws NullReferenceException when not connected,
        /// because binaryRx is null then.
        /// </summary>
        public NGE_packet_s GetAsyncPacket()
        {
            return binaryRx.GetAsyncPacketFromQueue();
        }

        /// <summary>
        /// On an empty queue, TryDequeue writes default(NGE_EVENT_TYPE), the enum's zero value,
        /// over the initial NO_EVENT_SET. That zero value is what an idle poll returns. Each call
        /// removes at most one event.
        /// </summary>
        public NGE_EVENT_TYPE GetNGEEvent()
        {
            NGE_EVENT_TYPE retVal = NGE_EVENT_TYPE.NO_EVENT_SET;
            eventQueue.TryDequeue(out retVal);
            return retVal;
        }

        /// <summary>
        /// Background loop that drains asynchronous packets and turns them into tag reads, access
        /// results and events. currentTag carries the current tag across packets. The loop ends
        /// when isRunning is cleared, binaryRx is null, or the port drops without
        /// DisconnectExpected being set; in the last case it raises DISCONNECTION_EVENT.
        /// </summary>
        private void ProcessAsyncPackets()
        {
            // Replaced, not reused, by each tag report. Copies queued from earlier results
            // therefore keep their own values when the next tag arrives.
            TagData currentTag = null;
            // -1 matches no sequence id, since ids are 1 to 255 once range-checked. The first
            // result after each tag report therefore counts as a new operation.
            int lastSequenceId = -1;
            while(isRunning)
            {
                // ReleaseComponents sets binaryRx to null, and the loop ends here when it sees
                // that before noticing isRunning is false.
                if (binaryRx == null)
                {
                    break;
                }
                // binaryRx is disposed but not set to null, and isConnected stays true, so the
                // instance still reports itself connected after this thread ends.
                if ((port.IsConnected != true) && (DisconnectExpected == false))
                {
                    eventQueue.Enqueue(NGE_EVENT_TYPE.DISCONNECTION_EVENT);
                    binaryRx.Dispose(); return;
                }
                NGE_packet_s packet = binaryRx.GetAsyncPacketFromQueue();
                // With no packet the loop goes round again at once. It has no sleep of its own, so
                // its pace depends on how GetAsyncPacketFromQueue waits.
                if (packet == null)
                {
                    continue;
                }
                // Packets too short for their type's fixed fields are dropped whole. The fixed
                // reads below therefore stay in range: bytes 0 and 1 for most types, byte 0 for
                // alarms and byte 15 for stop packets. Unknown types need 0 bytes and pass
                // whenever the payload is not null.
                if (!HasPayload(packet, MinimumPayloadLength(packet)))
                {
                    continue;
                }

                // 0x0c08 and 0x0B91 both carry the antenna port in bytes 0 and 1, high byte first:
                // bytes 0x00 0x03 give port 3. 0x0c08 marks the antenna disconnected, and 0x0B91
                // marks it connected.
                if (packet.type == 0x0c08)
                {
                    System.UInt16 portNumber = (System.UInt16)(packet.payload[0] << 8 | packet.payload[1]);
                    logger.Info("ANTENNA_EVENT_TYPE ANTENNA_DISCONNECTED");
                    AntennaEventData antennaEvent = new AntennaEventData();
                    antennaEvent.SetAntennaEventData(portNumber, ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED);
                    // Here the event is queued before the antenna record, the reverse of the alarm
                    // and tag paths. A caller that sees ANTENNA_EVENT may therefore find
                    // antennaEventQueue still empty and get null from GetAntennaEventData.
                    eventQueue.Enqueue(NGE_EVENT_TYPE.ANTENNA_EVENT);
                    antennaEventQueue.Enqueue(antennaEvent);
                }
                else
                {
                    if (packet.type == 0x0B91)
                    {
                        System.UInt16 portNumber = (System.UInt16)(packet.payload[0] << 8 | packet.payload[1]);
                        AntennaEventData antennaEvent = new AntennaEventData();
                        antennaEvent.SetAntennaEventData(portNumber, ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED);
                        eventQueue.Enqueue(NGE_EVENT_TYPE.ANTENNA_EVENT);
                        antennaEventQueue.Enqueue(antennaEvent);
                    }
                    else
                    {
                        // Each of the six alarm types maps to one source and level. 0x0B85, 0x0B86
                        // and 0x0B87 are the PA source at HIGH, CRITICAL and LOW. 0x0B82, 0x0B83
                        // and 0x0B84 are the AMBIENT source at HIGH, CRITICAL and LOW. Byte 0 is
                        // passed on unsigned, as a value from 0 to 255.
                        if (packet.type == 0x0B86)
                        {
                            TemperatureAlarmData alarm = new TemperatureAlarmData();
                            alarm.SetSourceName(TEMPERATURE_SOURCE.PA);
                            alarm.SetAlarmLevel(ALARM_LEVEL.CRITICAL);
                            alarm.SetCurrentTemperature(packet.payload[0]);
                            temperatureAlarmQueue.Enqueue(alarm);
                            eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);

                        }
                        else
                        {
                            if (packet.type == 0x0B87)
                            {
                                TemperatureAlarmData alarm = new TemperatureAlarmData();
                                alarm.SetSourceName(TEMPERATURE_SOURCE.PA);
                                alarm.SetAlarmLevel(ALARM_LEVEL.LOW);
                                alarm.SetCurrentTemperature(packet.payload[0]);
                                temperatureAlarmQueue.Enqueue(alarm);
                                eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                            }
                            else
                            {
                                if (packet.type == 0x0B85)
                                {
                                    TemperatureAlarmData alarm = new TemperatureAlarmData();
                                    alarm.SetSourceName(TEMPERATURE_SOURCE.PA);
                                    alarm.SetAlarmLevel(ALARM_LEVEL.HIGH);
                                    alarm.SetCurrentTemperature(packet.payload[0]);
                                    temperatureAlarmQueue.Enqueue(alarm);
                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                                }
                                else
                                {
                                    if (packet.type == 0x0B82)
                                    {
                                        TemperatureAlarmData alarm = new TemperatureAlarmData();
                                        alarm.SetSourceName(TEMPERATURE_SOURCE.AMBIENT);
                                        alarm.SetAlarmLevel(ALARM_LEVEL.HIGH);
                                        alarm.SetCurrentTemperature(packet.payload[0]);
                                        temperatureAlarmQueue.Enqueue(alarm);
                                        eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                                    }
                                    else
                                    {
                                        if (packet.type == 0x0B83)
                                        {
                                            TemperatureAlarmData alarm = new TemperatureAlarmData();
                                            alarm.SetSourceName(TEMPERATURE_SOURCE.AMBIENT);
                                            alarm.SetAlarmLevel(ALARM_LEVEL.CRITICAL);
                                            alarm.SetCurrentTemperature(packet.payload[0]);
                                            temperatureAlarmQueue.Enqueue(alarm);
                                            eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                                        }
                                        else
                                        {
                                            if (packet.type == 0x0B84)
                                            {
                                                TemperatureAlarmData alarm = new TemperatureAlarmData();
                                                alarm.SetSourceName(TEMPERATURE_SOURCE.AMBIENT);
                                                alarm.SetAlarmLevel(ALARM_LEVEL.LOW);
                                                alarm.SetCurrentTemperature(packet.payload[0]);
                                                temperatureAlarmQueue.Enqueue(alarm);
                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                                            }
                                            else
                                            {
                                                // The four tag-report types start a new tag. The
                                                // per-tag access counters and the sequence tracking
                                                // are reset here, so the access results that follow
                                                // are matched against this tag alone.
                                                if (packet.type == 0x0805 || packet.type == 0x0808 || packet.type == 0x0807 || packet.type == 0x0806)
                                                {
                                                    lastSequenceId = -1;
                                                    accessResponseCount = 0;
                                                    failureReported = false;
                                                    currentTag = new TagData();
                                                    currentTag.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                                                    System.Int32 index = 0;
                                                    // A leading 0x8D is followed by a fixed 12-byte ID
                                                    // in bytes 1 to 12, and the details start at byte
                                                    // 13. A payload shorter than 13 bytes drops the
                                                    // whole report.
                                                    if (packet.payload[0] == 0x8D)
                                                    {
                                                        if (packet.payload.Length < 13)
                                                        {
                                                            continue;
                                                        }
                                                        byte[] idBytes = new byte[12];
                                                        for (System.Int32 i = 0; i < 12; i++)
                                                        {
                                                            idBytes[i] = packet.payload[i + 1];
                                                        }
                                                        // BitConverter.ToString gives upper-case pairs
                                                        // joined by dashes, such as 01-AB-..., so removing
                                                        // the dashes leaves 24 hex digits.
                                                        currentTag.TagID = System.BitConverter.ToString(idBytes).Replace("-", "");
                                                        index = 13;
                                                    }
                                                    else
                                                    {
                                                        // If byte 1 is 0xF1, the ID has a variable length.
                                                        // Bytes 2 and 3 give its byte count and bytes 4 and
                                                        // 5 its bit count, both high byte first, and the ID
                                                        // starts at byte 6. If the payload has neither
                                                        // marker, TagID stays unset and index stays 0, so
                                                        // the detail loop starts from byte 0.
                                                        if (packet.payload[1] == 0xF1)
                                                        {
                                                            if (packet.payload.Length < 6)
                                                            {
                                                                continue;
                                                            }
                                                            System.UInt16 idByteCount = (ushort)(packet.payload[2] << 8 | packet.payload[3]);
                                                            System.UInt16 idBitLength = (ushort)(packet.payload[4] << 8 | packet.payload[5]);
                                                            // The check requires idByteCount bytes after the
                                                            // six header bytes, so the whole-byte copy below
                                                            // stays inside the payload. For example, 12 ID bytes
                                                            // need a payload of at least 18.
                                                            if (packet.payload.Length < idByteCount + 6)
                                                            {
                                                                continue;
                                                            }
                                                            // A whole number of bytes gives plain hex, two
                                                            // upper-case digits per byte: bytes 0x30 0x08 give
                                                            // "3008". When the bit count is 0, this branch is
                                                            // taken and the ID has as many hex bytes as
                                                            // idByteCount gives.
                                                            if (idBitLength % 8 == 0)
                                                            {
                                                                System.String idHex = "";
                                                                for (System.Int32 b = 0; b < idByteCount; b++)
                                                                {
                                                                    idHex = idHex + System.Convert.ToByte(packet.payload[b + 6]).ToString("X2");
                                                                }
                                                                currentTag.TagID = idHex;
                                                            }
                                                            else
                                                            {
                                                                // A bit-exact ID needs the byte that holds its last
                                                                // bit. For 12 bits the last bit is in byte 6 + 11 /
                                                                // 8 = 7, so the payload must be at least 8 bytes
                                                                // long, or the report is dropped.
                                                                if (idBitLength > 0 && 6 + (idBitLength - 1) / 8 >= packet.payload.Length)
                                                                {
                                                                    continue;
                                                                }
                                                                // Bits are taken most significant first. With 12
                                                                // bits over bytes 0xA5 0xF0, the result is 1010 0101
                                                                // followed by the top four bits 1111, giving
                                                                // "0b101001011111".
                                                                System.String idBits = "0b";
                                                                for (System.Int32 iCnt = 0; iCnt < idBitLength; iCnt++)
                                                                {
                                                                    System.Byte mask = (byte)(0x80 >> (iCnt % 8));
                                                                    if ((packet.payload[6 + iCnt / 8] & mask) == 0)
                                                                    {
                                                                        idBits = idBits + "0";
                                                                    }
                                                                    else
                                                                    {
                                                                        idBits = idBits + "1";
                                                                    }
                                                                }
                                                                // ToUpper changes only the prefix, to "0B"; the bit
                                                                // digits are unaffected.
                                                                currentTag.TagID = idBits.ToUpper();
                                                            }
                                                            // The details start after all idByteCount ID bytes,
                                                            // even when the bit count needs fewer of them.
                                                            index = (idByteCount + 6);
                                                        }
                                                    }
                                                    currentTag.SeenTime = System.DateTime.Now;
                                                    currentTag.SeenTime = System.DateTime.Now;
                                                    // Each detail is a one-byte type followed by a value
                                                    // whose size the type fixes. The loop stops at the
                                                    // shorter of packet.length and the payload array.
                                                    // Types without a case, and the empty cases, skip no
                                                    // value, so the next byte is read as another type.
                                                    while (index < packet.length && index < packet.payload.Length)
                                                    {
                                                        System.Byte detailsParameterType = packet.payload[index++];
                                                        switch (detailsParameterType)
                                                        {
                                                            // Types handled only as skips move index past their
                                                            // value without reading it. An index pushed past the
                                                            // end simply ends the loop at the next check, with
                                                            // no out-of-range read.
                                                            case 0x89:
                                                                {
                                                                    index += 4;
                                                                    break;
                                                                }
                                                            case 0x8E:
                                                                {
                                                                    index += 2;
                                                                    break;
                                                                }
                                                            case 0x8A:
                                                                {
                                                                    index += 2;
                                                                    break;
                                                                }
                                                            case 0x90:
                                                                {
                                                                    index += 4;
                                                                    break;
                                                                }
                                                            case 0x81:
                                                                {
                                                                    // A value cut short leaves the field unset. Since
                                                                    // index has already moved past the type byte, at
                                                                    // most one more byte is read as a type before the
                                                                    // loop ends.
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 IdInfoHighByte = packet.payload[index++];
                                                                    System.Int32 IdInfoLowByte = packet.payload[index++];
                                                                    System.Int32 currentID = (IdInfoHighByte * 256) + IdInfoLowByte;
                                                                    currentTag.OlioID = System.Convert.ToUInt16(currentID);
                                                                    break;
                                                                }
                                                            case 0x86:
                                                                {
                                                                    if (!HasPayload(packet, index + 1))
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The byte is read as signed: 0xC4 gives -60.
                                                                    currentTag.PeakRSSI = (sbyte)packet.payload[index++];
                                                                    break;
                                                                }
                                                            case 0x87:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 ChannelInfoHighByte = packet.payload[index++];
                                                                    System.Int32 ChannelInfoLowByte = packet.payload[index++];
                                                                    System.Int32 ChannelInfo = (ChannelInfoHighByte * 256) + ChannelInfoLowByte;
                                                                    currentTag.ChannelIndex = System.Convert.ToUInt16(ChannelInfo);
                                                                    break;
                                                                }
                                                            case 0x88:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 TagSeenCountHighByte = packet.payload[index++];
                                                                    System.Int32 TagSeenCountLowByte = packet.payload[index++];
                                                                    System.Int32 TagSeencount = (TagSeenCountHighByte * 256) + TagSeenCountLowByte;
                                                                    // The count is read high byte first, so 0x01 0x02
                                                                    // gives 258. A count of 0 is stored as 1.
                                                                    currentTag.TagSeenCount = (TagSeencount == 0) ? System.Convert.ToUInt16(1) : System.Convert.ToUInt16(TagSeencount);
                                                                    break;
                                                                }
                                                            case 0x8C:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 PcBitsInfoHighByte = packet.payload[index++];
                                                                    System.Int32 PcBitsInfoLowByte = packet.payload[index++];
                                                                    System.Int32 PcBitsInfo = (PcBitsInfoHighByte * 256) + PcBitsInfoLowByte;
                                                                    currentTag.PC = System.Convert.ToUInt16(PcBitsInfo);
                                                                    break;
                                                                }
                                                            case 0x93:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 W1InfoHighByte = packet.payload[index++];
                                                                    System.Int32 W1InfoLowByte = packet.payload[index++];
                                                                    System.Int32 W1Info = (W1InfoHighByte * 256) + W1InfoLowByte;
                                                                    currentTag.XPCW1 = System.Convert.ToUInt16(W1Info);
                                                                    break;
                                                                }
                                                            case 0x94:
                                                                {
                                                                    index = index + 2;
                                                                    break;
                                                                }
                                                            case 0x8B:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    System.Int32 CrcBitsInfoHighByte = packet.payload[index++];
                                                                    System.Int32 CrcBitsInfoLowByte = packet.payload[index++];
                                                                    System.Int32 CrcBitsInfo = (CrcBitsInfoHighByte * 256) + CrcBitsInfoLowByte;
                                                                    currentTag.CRC = System.Convert.ToUInt16(CrcBitsInfo);
                                                                    break;
                                                                }
                                                            case 0x83:
                                                                {
                                                                    index = index + 8;
                                                                    break;
                                                                }
                                                            case 0x85:
                                                                {
                                                                    index = index + 8;
                                                                    break;
                                                                }
                                                            case 0xFF:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The two bytes form a big-endian word that is then
                                                                    // read as signed. 0xFF 0x38 give 0xFF38, which is
                                                                    // stored as -200.
                                                                    System.UInt16 phaseWord = (ushort)(packet.payload[index++] << 8);
                                                                    phaseWord = (ushort)(phaseWord | packet.payload[index++]);
                                                                    currentTag.PhaseInfo = (short)phaseWord;
                                                                    break;
                                                                }
                                                            // This detail has a length-like byte that is
                                                            // skipped, then a parameter id. Only id 0x12 is read
                                                            // further: one more byte is skipped, and the next
                                                            // one becomes BrandValidValue. Other ids consume
                                                            // just those two bytes.
                                                            case 0x03:
                                                                {
                                                                    if (!HasPayload(packet, index + 2))
                                                                    {
                                                                        break;
                                                                    }
                                                                    index++;
                                                                    System.Int32 ParameterIDInfo = packet.payload[index++];
                                                                    if (ParameterIDInfo == 0x12)
                                                                    {
                                                                        if (!HasPayload(packet, index + 2))
                                                                        {
                                                                            break;
                                                                        }
                                                                        index++;
                                                                        currentTag.BrandValidValue = packet.payload[index++];
                                                                    }
                                                                    break;
                                                                }
                                                            case 0x82:
                                                                {
                                                                    break;
                                                                }
                                                            case 0x84:
                                                                {
                                                                    break;
                                                                }
                                                            case 0x8D:
                                                                {
                                                                    break;
                                                                }
                                                            case 0x8F:
                                                                {
                                                                    break;
                                                                }
                                                            case 0x91:
                                                                {
                                                                    break;
                                                                }
                                                            case 0x92:
                                                                {
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    // Only plain inventory queues tags here, with no
                                                    // access run and no post filter. In the other cases
                                                    // the tag waits in currentTag for an access result.
                                                    if ((!IsAccessOperation) && (!IsPostFilterEnabled))
                                                    {
                                                        // The warning threshold uses integer percent.
                                                        // MaxTagCount 1000 warns for 900 to 999 stored tags,
                                                        // and MaxTagCount 15 warns from 1350 / 100 = 13. The
                                                        // warning repeats for every read in that band.
                                                        if (tagQueue != null && tagQueue.Count >= ((this.TagStorageSettings.MaxTagCount * 90)/100) && tagQueue.Count < this.TagStorageSettings.MaxTagCount)
                                                        {
                                                            eventQueue.Enqueue(NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                                                        }
                                                        // At or above the cap, each new read raises
                                                        // BUFFER_FULL_EVENT and drops the oldest entry
                                                        // before adding itself, so the size stays at the
                                                        // cap. With MaxTagCount 0 every read raises the
                                                        // event and only the newest tag is kept.
                                                        if (tagQueue != null && tagQueue.Count >= this.TagStorageSettings.MaxTagCount)
                                                        {
                                                            eventQueue.Enqueue(NGE_EVENT_TYPE.BUFFER_FULL_EVENT);
                                                            TagData loTagData = new TagData();
                                                            tagQueue.TryDequeue(out loTagData);
                                                        }
                                                        tagCount++;
                                                        tagQueue.Enqueue(currentTag);
                                                        eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                    }
                                                }
                                                else
                                                {
                                                    // 0x0A91 ends an inventory or access run. Its fields
                                                    // are logged, and unless a temperature call is in
                                                    // progress, the run's flags are cleared and a stop
                                                    // event is queued.
                                                    if (packet.type == 0x0A91)
                                                    {
                                                        logger.Info("TagQueue Count:" + tagQueue.Count);
                                                        StartInfo3 startInfo3 = new StartInfo3();
                                                        System.Int32 offSet = 0;
                                                        startInfo3.totalTimeuS = util.readIn64BitValue(packet.payload, ref offSet);
                                                        startInfo3.totalTags = util.readIn32BitValue(packet.payload, ref offSet);
                                                        startInfo3.totalRounds = util.readIn16BitValue(packet.payload, ref offSet);
                                                        startInfo3.doneState = util.readIn16BitValue(packet.payload, ref offSet);
                                                        // Byte 15 is read directly. MinimumPayloadLength
                                                        // requires 16 bytes for this type, so it is always
                                                        // present.
                                                        System.UInt16 stopCause = packet.payload[15];
                                                        logger.Info("NGEAPI total tags----------------------------------------:" + startInfo3.totalTags);
                                                        // The stop cause is only logged. Every cause, known
                                                        // or not, takes the same path below.
                                                        switch (stopCause)
                                                        {
                                                            case 0x01:
                                                                {
                                                                    logger.Info("Stopped due to host request (stop command)");
                                                                    break;
                                                                }
                                                            case 0x02:
                                                                {
                                                                    logger.Info("Stopped due to reaching olio loop count");
                                                                    break;
                                                                }
                                                            case 0x04:
                                                                {
                                                                    logger.Info("Stopped due to reaching dwell time");
                                                                    break;
                                                                }
                                                            case 0x08:
                                                                {
                                                                    logger.Info("Stopped due to reaching tag count");
                                                                    break;
                                                                }
                                                            case 0x10:
                                                                {
                                                                    logger.Info("Stopped due to GPIO trigger");
                                                                    break;
                                                                }
                                                            case 0x20:
                                                                {
                                                                    logger.Info("Stopped due to error");
                                                                    break;
                                                                }
                                                            default:
                                                                {
                                                                    logger.Info("Unknown Stop Cause");
                                                                    break;
                                                                }
                                                        }
                                                        // When a temperature call on Commands is in
                                                        // progress, the stop packet is only logged. No stop
                                                        // event is queued, and the operation flags and
                                                        // ExpectedSeqCount stay as they were.
                                                        if (this.Commands.isTemperatureCall == false)
                                                        {
                                                            ExpectedSeqCount = 0;
                                                            // An access stop clears IsAccessOperation and the
                                                            // sequence list and queues ACCESS_STOP_EVENT. Any
                                                            // other stop is treated as an inventory stop and
                                                            // clears IsInventoryOperation and
                                                            // IsPostFilterEnabled instead.
                                                            if (true == IsAccessOperation)
                                                            {
                                                                logger.Info("Read Event Access Stopped------------------------------------------------------");
                                                                IsAccessOperation = false;
                                                                this.AccessOptInfo.Clear();
                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.ACCESS_STOP_EVENT);
                                                                if (IsGpiStart == false)
                                                                {
                                                                    DisableOlio();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                IsInventoryOperation = false;
                                                                IsPostFilterEnabled = false;
                                                                logger.Info("Inventory Stopped ------------------------------------------------------");
                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.INVENTORY_STOP_EVENT);
                                                            }
                                                            // A short pause after the stop.
                                                            System.Threading.Thread.Sleep(200);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An access result belongs to the tag from the last
                                                        // tag-report packet, held in currentTag; one that
                                                        // comes before any tag report is dropped. Payload
                                                        // byte 0 is the sequence id (0 means none), byte 1
                                                        // is the result code (0 is success), and later bytes
                                                        // carry extra status or data.
                                                        if (packet.type == 0x0B0C)
                                                        {
                                                            // The count rises before the null and empty checks,
                                                            // so dropped results, such as ones with sequence id
                                                            // 0, still count toward ExpectedSeqCount.
                                                            accessResponseCount = accessResponseCount + 1;
                                                            if (currentTag == null)
                                                            {
                                                                continue;
                                                            }
                                                            // With no sequence list, the single value
                                                            // AccessOperationType decides how the result is
                                                            // handled, and byte 0 only has to be non-zero.
                                                            if (AccessOptInfo == null || AccessOptInfo.Count == 0)
                                                            {
                                                                if (packet.payload[0] == 0)
                                                                {
                                                                    continue;
                                                                }
                                                                switch (AccessOperationType)
                                                                {
                                                                    case 1:
                                                                        {
                                                                            // With the post filter on, a successful op-1 result
                                                                            // puts the tag into the queue, and a failed one
                                                                            // drops it.
                                                                            if (IsPostFilterEnabled == true)
                                                                            {
                                                                                if (packet.payload[1] != 0)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                logger.Info("Post Filter Tag success--------------------------------------" + currentTag.TagID);
                                                                                // The tag object itself is queued, with no copy and
                                                                                // no counter change, and the handling ends here
                                                                                // without the ExpectedSeqCount check.
                                                                                tagQueue.Enqueue(currentTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                continue;
                                                                            }

                                                                            if (packet.payload[1] == 0)
                                                                            {
                                                                                logger.Info("Tag Read success :" + currentTag.TagID);
                                                                                logger.Info("MemoryBank success--------------------------------------" + currentTag.MemoryBank);
                                                                                // Only the result that brings the count to
                                                                                // ExpectedSeqCount is reported. With
                                                                                // ExpectedSeqCount 2, the first success is skipped
                                                                                // and the second is queued with its own data.
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                System.String data = System.String.Empty;
                                                                                // The result code is dropped, and bytes 2 onward
                                                                                // become hex: payload 01 00 12 34 gives "1234". A
                                                                                // payload of exactly 2 bytes gives an empty string.
                                                                                byte[] tagMemoryBankData = new byte[(packet.payload.Length - 2)];
                                                                                System.Buffer.BlockCopy(packet.payload, 2, tagMemoryBankData, 0, tagMemoryBankData.Length);
                                                                                for (int j = 0; j < tagMemoryBankData.Length; j++)
                                                                                {
                                                                                    data = data + System.Convert.ToByte(tagMemoryBankData[j]).ToString("X2");
                                                                                }
                                                                                currentTag.MemoryBankData = data;
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                currentTag.MemoryBankDataOffset = MemoryBankOffSet;
                                                                                SuccessCount++;
                                                                                // A copy is queued, so later changes to currentTag
                                                                                // from following packets do not alter an entry the
                                                                                // caller may already hold.
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                accessResponseCount = 0;
                                                                                logger.Info("Tag Queued.");
                                                                                logger.Info("MemoryBankData :" + currentTag.MemoryBankData);
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("Tag Read failed : " + currentTag.TagID);
                                                                                logger.Info("MemoryBank failed : " + currentTag.MemoryBank);
                                                                                // One failure per tag report: after the first is
                                                                                // queued, later failures for the same tag are
                                                                                // skipped until the next tag report.
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                try
                                                                                {
                                                                                    // For reads, the status byte is payload[3]; the
                                                                                    // other single operations use payload[2]. A short
                                                                                    // payload passes 0, which with error code 0x01 maps
                                                                                    // to TAG_ACCESS_UNDEFINED_ERROR and then to
                                                                                    // ACCESS_READER_NON_SPECIFIC_ERROR.
                                                                                    if (packet.payload.Length > 3)
                                                                                    {
                                                                                        RADIO_STATUS radioStatus = FinalAccessProcessStatus(1, packet.payload[1], packet.payload[3]);
                                                                                        currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        RADIO_STATUS radioStatus = FinalAccessProcessStatus(1, packet.payload[1], 0);
                                                                                        currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                                // The raw error byte is kept next to the mapped
                                                                                // status, so callers can tell apart codes that map
                                                                                // to the same ACCESS_OPERATION_STATUS.
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                currentTag.MemoryBankDataOffset = MemoryBankOffSet;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                accessResponseCount = 0;
                                                                                failureReported = true;
                                                                                logger.Info("Tag Queued.");
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 11 results are written as writes: both branches
                                                                    // stamp the write op code. A failure is reported
                                                                    // once per tag, and a success only when the count
                                                                    // reaches ExpectedSeqCount.
                                                                    case 11:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                logger.Info("Write Access packet failure--------------------------------------" + currentTag.AccessOptErrorCode);
                                                                                logger.Info("Write Access failure--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("Write Access FailureCount--------------------------------------" + FailureCount);
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(11, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(11, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                logger.Info("Write Access FailureCount--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("F"));
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                failureReported = true;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                logger.Info("Tag Queued");
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("Write Access success--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("Write Access SuccessCount--------------------------------------" + SuccessCount);
                                                                                // A success is queued only on the result that brings
                                                                                // accessResponseCount to ExpectedSeqCount, which is
                                                                                // then reset to 0 for the next series.
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                accessResponseCount = 0;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                logger.Info("Tag Queued");
                                                                            }

                                                                            break;
                                                                        }
                                                                    // Op-3 results are queued without setting
                                                                    // OpCodeValue, so the queued copy keeps whatever op
                                                                    // code currentTag already had.
                                                                    case 3:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(3, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(3, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                accessResponseCount = 0;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 4 follows the same rules for failures. On
                                                                    // success, OpCodeValue is not set here either.
                                                                    case 4:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(4, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(4, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                failureReported = true;
                                                                                logger.Info("Lock of failed---------------------------------");
                                                                            }
                                                                            else
                                                                            {
                                                                                // accessResponseCount is not reset in this branch. A
                                                                                // later success packet for the same tag pushes it
                                                                                // past ExpectedSeqCount and is not queued.
                                                                                if (accessResponseCount == ExpectedSeqCount)
                                                                                {
                                                                                    currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                    SuccessCount++;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                }
                                                                                logger.Info("Lock of done---------------------------------");
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 5 handles failure and success like the other
                                                                    // operations but queues currentTag itself in both
                                                                    // branches.
                                                                    case 5:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(5, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(5, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                // This branch queues currentTag itself rather than a
                                                                                // copy, and adds no TAG_READ_EVENT.
                                                                                tagQueue.Enqueue(currentTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                // As in the failure branch, the tag object itself is
                                                                                // queued, with no copy and no TAG_READ_EVENT, and it
                                                                                // is reached only when the count equals
                                                                                // ExpectedSeqCount.
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                accessResponseCount = 0;
                                                                                SuccessCount++;
                                                                                tagQueue.Enqueue(currentTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Ops 6 and 7 share one handler, and their failures
                                                                    // are mapped as op 7. Neither branch sets
                                                                    // OpCodeValue.
                                                                    case 6:
                                                                    case 7:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                logger.Info("BlockWrite Access packet failure--------------------------------------" + currentTag.AccessOptErrorCode);
                                                                                logger.Info("BlockWrite Access failure--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("BlockWrite Access FailureCount--------------------------------------" + FailureCount);
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(7, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(7, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                logger.Info("BlockWrite Accessfailed--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                logger.Info("Tag Queued");
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("BlockWrite Access Success--------------------------------------" + currentTag.TagID);
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                accessResponseCount = 0;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                logger.Info("Tag Queued");
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op-8 failures are mapped by passing 7. A success
                                                                    // stamps the block-permalock op code and copies
                                                                    // bytes 2 onward as hex into MemoryBankData; with
                                                                    // only two bytes, MemoryBankData is left unchanged.
                                                                    case 8:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(7, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(7, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                logger.Info("Write Access failed--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("Write Accessfailed--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));
                                                                            }
                                                                            else
                                                                            {
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                logger.Info("Write Access Success--------------------------------------" + currentTag.TagID);
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
                                                                                accessResponseCount = 0;
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    System.String memoryHex = System.String.Empty;
                                                                                    for (System.Int32 b = 2; b < packet.payload.Length; b++)
                                                                                    {
                                                                                        memoryHex = memoryHex + System.Convert.ToByte(packet.payload[b]).ToString("X2");
                                                                                    }
                                                                                    currentTag.MemoryBankData = memoryHex;
                                                                                }
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // On success, bytes 2 and 3 are read as an auxiliary
                                                                    // word and also stored in ConfigWord. The memory
                                                                    // bank is not stamped in either branch.
                                                                    case 49:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(49, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(49, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                logger.Info("NXP_CHANGE_CONFIG_OP fall--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("NXP_CHANGE_CONFIG_OP fall--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (packet.payload[1] != 0 || accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }

                                                                                logger.Info("NXP_CHANGE_CONFIG_OP success--------------------------------------" + currentTag.TagID);
                                                                                if (packet.payload.Length >= 4)
                                                                                {
                                                                                    // The word is big-endian on the wire. On a
                                                                                    // little-endian host the bytes are swapped before
                                                                                    // BitConverter reads them, so payload[2] = 0x12 and
                                                                                    // payload[3] = 0x34 give 0x1234 on either kind of
                                                                                    // host.
                                                                                    if (System.BitConverter.IsLittleEndian == true)
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[3], packet.payload[2] }), 0);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[2], packet.payload[3] }), 0);
                                                                                    }
                                                                                }
                                                                                accessResponseCount = 0;
                                                                                // With a payload shorter than 4 bytes, AuxiliaryWord
                                                                                // keeps the TagData default and ConfigWord receives
                                                                                // that value.
                                                                                ConfigWord = currentTag.AuxiliaryWord;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 65 reads the auxiliary word like op 49, but
                                                                    // does not touch ConfigWord. The op code is chosen
                                                                    // by the read flag property.
                                                                    case 65:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(65, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(65, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                logger.Info("Imping fall--------------------------------------" + currentTag.TagID);
                                                                                logger.Info("Imping fall--------------------------------------" + (currentTag.AccessOptErrorCode.ToString("f")));
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                // The read flag is read at the moment the packet is
                                                                                // handled, so changing it mid-run changes the op
                                                                                // code stamped on later results.
                                                                                currentTag.OpCodeValue = (ImpinjQTRead ? ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ : ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE);
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (packet.payload[1] != 0 || accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                logger.Info("Imping success--------------------------------------" + currentTag.TagID);
                                                                                if (packet.payload.Length >= 4)
                                                                                {
                                                                                    if (System.BitConverter.IsLittleEndian == true)
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[3], packet.payload[2] }), 0);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[2], packet.payload[3] }), 0);
                                                                                    }
                                                                                }
                                                                                currentTag.OpCodeValue = (ImpinjQTRead ? ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ : ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE);
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                accessResponseCount = 0;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 50 sets the read-protect op code on both
                                                                    // branches and reports a failure once per tag and a
                                                                    // success once the count matches.
                                                                    case 50:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(50, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_READ_PROTECT_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(50, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_READ_PROTECT_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("NXP_READ_PROTECT_OP success--------------------------------------" + currentTag.TagID);
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                accessResponseCount = 0;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 51 mirrors op 50, with the reset-read-protect
                                                                    // op code.
                                                                    case 51:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_RESET_READ_PROTECT_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_RESET_READ_PROTECT_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("NXP_READ_PROTECT_OP success--------------------------------------" + currentTag.TagID);
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                accessResponseCount = 0;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Op 52 passes 51 when mapping failures and stamps
                                                                    // the set-EAS op code on both branches.
                                                                    case 52:
                                                                        {
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (failureReported)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_CHANGE_EAS_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                    logger.Info("NXP_CHANGE_EAS_OP fail--------------------------------------" + currentTag.AccessOperationStatusValue.ToString("f"));

                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
                                                                                failureReported = true;
                                                                                FailureCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                logger.Info("ACCESS_OPERATION_NXP_SET_EAS success--------------------------------------" + currentTag.TagID);
                                                                                if (accessResponseCount != ExpectedSeqCount)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                                accessResponseCount = 0;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                            }
                                                                            break;
                                                                        }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // With a sequence list, byte 0 picks the list entry,
                                                                // and ExpectedSeqCount plays no part. Repeated
                                                                // results for an id are recognised through
                                                                // lastSequenceId instead.
                                                                logger.Info("Access seq ID --------------------------------------" + packet.payload[0]);
                                                                // The sequence id indexes AccessOptInfo from 1. Ids
                                                                // of 0 or beyond the list are dropped before the
                                                                // lastSequenceId - 1 lookup.
                                                                if (packet.payload[0] == 0 || packet.payload[0] > AccessOptInfo.Count)
                                                                {
                                                                    continue;
                                                                }
                                                                // Only a change of id counts as new. Ids 1, 1, 2
                                                                // give new, repeat, new; ids 1, 2, 1 treat the
                                                                // second 1 as new again, so it can be counted twice.
                                                                if (lastSequenceId != packet.payload[0])
                                                                {
                                                                    isNewSequenceOp = true;
                                                                }
                                                                else
                                                                {
                                                                    isNewSequenceOp = false;
                                                                }
                                                                lastSequenceId = packet.payload[0];

                                                                // Ids start at 1, so entry id - 1 is used; the range
                                                                // check above keeps this index inside the list.
                                                                switch (AccessOptInfo[(lastSequenceId - 1)].AccessOpType)
                                                                {
                                                                    case 1:
                                                                        {
                                                                            // Every success packet rewrites MemoryBankData and
                                                                            // MemoryBank, but only the first packet per id is
                                                                            // queued and counted. Failures are counted once and
                                                                            // never queued, and IsAccessOperationtagEnqueued is
                                                                            // set either way.
                                                                            if (packet.payload[1] == 0)
                                                                            {
                                                                                logger.Info("Read Access seq success--------------------------------------" + currentTag.TagID);
                                                                                System.String data = System.String.Empty;
                                                                                byte[] tagMemoryBankData = new byte[(packet.payload.Length - 2)];
                                                                                System.Buffer.BlockCopy(packet.payload, 2, tagMemoryBankData, 0, tagMemoryBankData.Length);
                                                                                for (int j = 0; j < tagMemoryBankData.Length; j++)
                                                                                {
                                                                                    data = data + System.Convert.ToByte(tagMemoryBankData[j]).ToString("X2");
                                                                                }
                                                                                currentTag.MemoryBankData = data;
                                                                                // The bank comes from the entry's ReadStruct, not
                                                                                // from SelectedMemoryBankAccessOperation.
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].ReadStruct.membank;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    isNewSequenceOp = false;
                                                                                    logger.Info("MemoryBank success--------------------------------------" + currentTag.MemoryBank);
                                                                                    logger.Info("MemoryBankData --------------------------------------" + currentTag.MemoryBankData);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                    SuccessCount++;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(1, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(1, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].ReadStruct.membank;
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    FailureCount++;
                                                                                    logger.Info("Read Access seq failure--------------------------------------" + currentTag.TagID + " " + currentTag.AccessOptErrorCode);
                                                                                }
                                                                            }
                                                                            IsAccessOperationtagEnqueued = true;
                                                                            break;
                                                                        }
                                                                    case 11:
                                                                        {
                                                                            // Write failures update the status fields and count
                                                                            // once per id but are not queued. Only the first
                                                                            // success per id is queued, with the bank from the
                                                                            // entry's multiWordWriteStruct.
                                                                            if (packet.payload[1] != 0)
                                                                            {

                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(11, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(11, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].multiWordWriteStruct.membank;
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    FailureCount++;
                                                                                    logger.Info("Write Access seq failure--------------------------------------" + currentTag.TagID);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    SuccessCount++;
                                                                                    logger.Info("Write Access seq success--------------------------------------" + currentTag.TagID);
                                                                                    currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].multiWordWriteStruct.membank;
                                                                                    currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    case 3:
                                                                        {
                                                                            // Here FailureCount rises for every failure packet,
                                                                            // repeats of the same id included, and the failure
                                                                            // is not queued. The bank is stamped as
                                                                            // MEMORY_BANK_RESERVED in both branches.
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(3, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(3, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                currentTag.MemoryBank = MEMORY_BANK.MEMORY_BANK_RESERVED;
                                                                                FailureCount++;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    SuccessCount++;
                                                                                    logger.Info("KILL_OP success--------------------------------------" + currentTag.TagID);
                                                                                    currentTag.MemoryBank = MEMORY_BANK.MEMORY_BANK_RESERVED;
                                                                                    currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    case 4:
                                                                        {
                                                                            // Like op 3, each failure packet is counted and none
                                                                            // are queued. The first success per id is queued
                                                                            // with the lock op code and leaves MemoryBank as it
                                                                            // was.
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(4, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(4, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                FailureCount++;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    SuccessCount++;
                                                                                    logger.Info("LOCK_OP success--------------------------------------" + currentTag.TagID);
                                                                                    currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    case 5:
                                                                        // Failures raise FailureCount on every packet,
                                                                        // repeats of the same id included, and are not
                                                                        // queued.
                                                                        if (packet.payload[1] != 0)
                                                                        {
                                                                            logger.Info("ACCESS_OP fail------------------------------------------------------------------------" + currentTag.TagID);
                                                                            if (packet.payload.Length > 2)
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(5, packet.payload[1], packet.payload[2]);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            else
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(5, packet.payload[1], 0);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            currentTag.AccessOptErrorCode = packet.payload[1];
                                                                            FailureCount++;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (isNewSequenceOp == true)
                                                                            {
                                                                                isNewSequenceOp = false;
                                                                                SuccessCount++;
                                                                                logger.Info("ACCESS_OP success---------------------------------------------------------------" + currentTag.TagID);
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].ReadStruct.membank;
                                                                                currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
                                                                                CopyTagData(currentTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                        }
                                                                        break;
                                                                    case 7:
                                                                        {
                                                                            // Failures are mapped by passing 8. The error code
                                                                            // and the count are set only on the first packet of
                                                                            // an id. A success is queued once per id, with the
                                                                            // bank from blockEraseStruct and no TAG_READ_EVENT.
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].blockEraseStruct.membank;
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    FailureCount++;
                                                                                    isNewSequenceOp = false;
                                                                                    logger.Info("BLOCKERASE_OP Access seq FailureCount--------------------------------------" + FailureCount + " " + currentTag.TagID);
                                                                                    currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    SuccessCount++;
                                                                                    logger.Info("BLOCKERASE_OP Access seq success--------------------------------------" + currentTag.TagID);
                                                                                    currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].blockEraseStruct.membank;
                                                                                    currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    case 6:
                                                                        {
                                                                            // Same shape as op 7, with the bank from
                                                                            // blockWriteStruct and the block-write op code.
                                                                            // Successes are queued without a TAG_READ_EVENT.
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].blockWriteStruct.membank;
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    FailureCount++;
                                                                                    isNewSequenceOp = false;
                                                                                    logger.Info("BLOCKWRITE_OP Accessseq  FailureCount--------------------------------------" + FailureCount + " " + currentTag.TagID);
                                                                                    currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    isNewSequenceOp = false;
                                                                                    SuccessCount++;
                                                                                    logger.Info("BLOCKWRITE_OP Access seq success--------------------------------------" + currentTag.TagID);
                                                                                    currentTag.MemoryBank = (MEMORY_BANK)AccessOptInfo[(lastSequenceId - 1)].blockWriteStruct.membank;
                                                                                    currentTag.OpCodeValue = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
                                                                                    TagData queuedTag = CopyTagData(currentTag);
                                                                                    tagQueue.Enqueue(queuedTag);
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    case 8:
                                                                        // A success queues currentTag itself once per id,
                                                                        // with the bank taken from
                                                                        // SelectedMemoryBankAccessOperation rather than from
                                                                        // the list entry and no TAG_READ_EVENT. A failure is
                                                                        // counted once and not queued.
                                                                        if (packet.payload[1] != 0)
                                                                        {
                                                                            if (packet.payload.Length > 2)
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], packet.payload[2]);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            else
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(8, packet.payload[1], 0);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            if (isNewSequenceOp == true)
                                                                            {
                                                                                FailureCount++;
                                                                                isNewSequenceOp = false;
                                                                                logger.Info("block Write Access FailureCount--------------------------------------" + FailureCount);
                                                                                currentTag.AccessOptErrorCode = packet.payload[1];
                                                                            }

                                                                        }
                                                                        else
                                                                        {
                                                                            if (isNewSequenceOp == true)
                                                                            {
                                                                                isNewSequenceOp = false;
                                                                                SuccessCount++;
                                                                                logger.Info("block Write Access success--------------------------------------" + currentTag.TagID);
                                                                                currentTag.MemoryBank = (MEMORY_BANK)SelectedMemoryBankAccessOperation;
                                                                                tagQueue.Enqueue(currentTag);
                                                                                IsAccessOperationtagEnqueued = true;
                                                                            }
                                                                        }
                                                                        break;

                                                                    case 49:
                                                                    case 65:
                                                                        {
                                                                            // Failures set the status fields and count once per
                                                                            // id but are not queued. An entry readWrite value of
                                                                            // 0 selects the read op code; any other value
                                                                            // selects the write op code.
                                                                            if (packet.payload[1] != 0)
                                                                            {
                                                                                if (packet.payload.Length > 2)
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(65, packet.payload[1], packet.payload[2]);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                else
                                                                                {
                                                                                    RADIO_STATUS radioStatus = FinalAccessProcessStatus(65, packet.payload[1], 0);
                                                                                    currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                                }
                                                                                if (isNewSequenceOp == true)
                                                                                {
                                                                                    logger.Info("Imping fall--------------------------------------" + currentTag.TagID);
                                                                                    logger.Info("Imping fall--------------------------------------" + (currentTag.AccessOptErrorCode.ToString("f")));
                                                                                    currentTag.AccessOptErrorCode = packet.payload[1];
                                                                                    currentTag.OpCodeValue = (AccessOptInfo[(lastSequenceId - 1)].ImpinjQTStruct.readWrite == 0) ? ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ : ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
                                                                                    isNewSequenceOp = false;
                                                                                    FailureCount++;
                                                                                    IsAccessOperationtagEnqueued = true;
                                                                                }

                                                                            }
                                                                            else
                                                                            {
                                                                                // Repeats of an id stop here, so only the first
                                                                                // success per id reads the auxiliary word and is
                                                                                // queued.
                                                                                if (packet.payload[1] != 0 || isNewSequenceOp == false)
                                                                                {

                                                                                    continue;
                                                                                }
                                                                                isNewSequenceOp = false;
                                                                                logger.Info("Imping success--------------------------------------" + currentTag.TagID);
                                                                                if (packet.payload.Length >= 4)
                                                                                {
                                                                                    if (System.BitConverter.IsLittleEndian == true)
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[3], packet.payload[2] }), 0);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        currentTag.AuxiliaryWord = System.BitConverter.ToUInt16((new byte[] { packet.payload[2], packet.payload[3] }), 0);
                                                                                    }
                                                                                }
                                                                                currentTag.OpCodeValue = (AccessOptInfo[(lastSequenceId - 1)].ImpinjQTStruct.readWrite == 0) ? ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ : ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
                                                                                currentTag.AccessOperationStatusValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                                                                                SuccessCount++;
                                                                                TagData queuedTag = CopyTagData(currentTag);
                                                                                tagQueue.Enqueue(queuedTag);
                                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.TAG_READ_EVENT);
                                                                                IsAccessOperationtagEnqueued = true;

                                                                            }
                                                                            break;
                                                                        }
                                                                    case 50:
                                                                    case 51:
                                                                        // Repeats of an id are ignored entirely. The first
                                                                        // packet per id counts either a success or a failure
                                                                        // and queues a copy in both cases, without a
                                                                        // TAG_READ_EVENT.
                                                                        if (isNewSequenceOp == false)
                                                                        {
                                                                            break;
                                                                        }
                                                                        if (packet.payload[1] != 0)
                                                                        {
                                                                            if (packet.payload.Length > 2)
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], packet.payload[2]);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            else
                                                                            {
                                                                                RADIO_STATUS radioStatus = FinalAccessProcessStatus(51, packet.payload[1], 0);
                                                                                currentTag.AccessOperationStatusValue = ConvertInternalAccessProcessStatusToAccessProcessStatus(radioStatus);
                                                                            }
                                                                            currentTag.AccessOptErrorCode = packet.payload[1];
                                                                            FailureCount++;
                                                                        }
                                                                        else
                                                                        {
                                                                            SuccessCount++;
                                                                        }
                                                                        // Success and failure both queue a copy, once per
                                                                        // sequence id.
                                                                        tagQueue.Enqueue(CopyTagData(currentTag));
                                                                        IsAccessOperationtagEnqueued = true;
                                                                        break;

                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // 0x0B08 gives the GPI port in byte 0 and its state
                                                            // in byte 1. Other unmatched types fall through with
                                                            // no effect.
                                                            if (packet.type == 0x0B08)
                                                            {
                                                                logger.Info("NGEAPI----------------------------------------Tag Stop Count");
                                                                GPIEventData gpiEvent = new GPIEventData();
                                                                // Only a state byte of exactly 1 counts as true; 0,
                                                                // 2 or any other value gives false.
                                                                gpiEvent.SetGPIEventData(packet.payload[0], (packet.payload[1] == 1) ? true : false);
                                                                gpiEventQueue.Enqueue(gpiEvent);
                                                                eventQueue.Enqueue(NGE_EVENT_TYPE.GPI_EVENT);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public System.Int16 GetPATemperature()
        {
            return paTemperature;
        }

        /// <summary>
        /// Builds a new TagData property by property, so a property added to TagData must also be
        /// copied here or queued results lose it. UiSeenTimeValue is set from SeenTime. A null
        /// input returns null.
        /// </summary>
        private TagData CopyTagData(TagData data)
        {
            TagData d = null;
            if (data != null)
            {
                d = new TagData();
                d.OpCodeValue = data.OpCodeValue;
                d.AccessOptErrorCode = data.AccessOptErrorCode;
                d.ACCESS_OPERATION_STATUS = data.ACCESS_OPERATION_STATUS;
                d.ChannelIndexValue = data.ChannelIndexValue;
                d.CrcValue = data.CrcValue;
                d.MemoryBank = data.MemoryBank;
                d.MemoryBankData = data.MemoryBankData;
                d.MemoryBankDataOffset = data.MemoryBankDataOffset;
                d.AccessOperationStatusValue = data.AccessOperationStatusValue;
                d.OlioIdValue = data.OlioIdValue;
                d.PcValue = data.PcValue;
                d.PeakRssiValue = data.PeakRssiValue;
                d.PhaseInfoValue = data.PhaseInfoValue;
                d.BrandValidValue = data.BrandValidValue;
                d.TagIdentifier = data.TagIdentifier;
                d.EventTimeStampValue = data.EventTimeStampValue;
                d.SeenCountValue = data.SeenCountValue;
                d.XpcWord = data.XpcWord;
                d.XPCW1 = data.XPCW1;
                d.AuxiliaryWord = data.AuxiliaryWord;
                d.SeenTime = data.SeenTime;
                d.SeenCountValue = data.SeenCountValue;
                d.UiSeenTimeValue = data.SeenTime;
                d.AuxiliaryWordValue = data.AuxiliaryWordValue;
            }
            return d;
        }

        /// <summary>
        /// A null payload always fails. Otherwise the check needs at least length bytes, so a
        /// length of 0 passes any non-null payload.
        /// </summary>
        private static bool HasPayload(NGE_packet_s packet, int length)
        {
            return packet.payload != null && packet.payload.Length >= length;
        }

        /// <summary>
        /// Fixed-field byte counts per packet type, used to drop short packets before any indexed
        /// read. Stop packets need 16 bytes for byte 15, alarms need 1, and the antenna, access,
        /// GPI and tag-report types need 2. Every other type needs 0.
        /// </summary>
        private static int MinimumPayloadLength(NGE_packet_s packet)
        {
            if (packet.type == 0x0A91)
            {
                return 16;
            }
            if (packet.type == 0x0B86 || packet.type == 0x0B87 || packet.type == 0x0B85 || packet.type == 0x0B82 || packet.type == 0x0B83 || packet.type == 0x0B84)
            {
                return 1;
            }
            if (packet.type == 0x0c08 || packet.type == 0x0B91 || packet.type == 0x0B0C || packet.type == 0x0B08 ||
                packet.type == 0x0805 || packet.type == 0x0808 || packet.type == 0x0807 || packet.type == 0x0806)
            {
                return 2;
            }
            return 0;
        }

        private bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Maps the radio's error byte, and for error 0x01 also its status byte, to a RADIO_STATUS.
        /// OpCode matters only for errors 0x02 and 0x82, where 5 gives the password error and
        /// anything else gives the no-response error. Error bytes that are not listed keep the
        /// initial RADIO_STATUS_SUCCESS.
        /// </summary>
        private RADIO_STATUS FinalAccessProcessStatus(byte OpCode, byte errorCode, byte statusCode)
        {
            RADIO_STATUS retValue = RADIO_STATUS.RADIO_STATUS_SUCCESS;
            switch (errorCode)
            {
                case 0x01:
                    {
                        // Under error 0x01, status 0x03 gives memory overrun, 0x04 memory locked,
                        // 0x0B insufficient, and 0x00 or 0x0F undefined. Status 0x01, 0x02 and
                        // unlisted values leave RADIO_STATUS_SUCCESS.
                        switch (statusCode)
                        {
                            case 0x1:
                            case 0x2:
                                {
                                    break;
                                }
                            case 0x00:
                                {
                                    retValue = RADIO_STATUS.TAG_ACCESS_UNDEFINED_ERROR;
                                    break;
                                }
                            case 0x03:
                                {
                                    retValue = RADIO_STATUS.TAG_ACCESS_MEMORY_OVERRUN_ERROR;
                                    break;
                                }
                            case 0x04:
                                {
                                    retValue = RADIO_STATUS.TAG_ACCESS_MEMORY_LOCKED_ERROR;
                                    break;
                                }
                            case 0x0B:
                                {
                                    retValue = RADIO_STATUS.TAG_ACCESS_INSUFFICIENT_ERROR;
                                    break;
                                }
                            case 0x0F:
                                {
                                    retValue = RADIO_STATUS.TAG_ACCESS_UNDEFINED_ERROR;
                                    break;
                                }
                        }
                        break;
                    }
                // For example, a kill-type op code 5 with error 0x02 gives
                // TAG_ACCESS_PASSWORD_ERROR, which the converter below turns into
                // ACCESS_ZERO_KILL_PASSWORD_ERROR; op code 1 with the same error gives
                // ACCESS_NO_RESPONSE_FROM_TAG.
                case 0x02:
                    {
                        if (OpCode == 5)
                        {
                            retValue = RADIO_STATUS.TAG_ACCESS_PASSWORD_ERROR;
                            break;
                        }
                        else
                        {
                            retValue = RADIO_STATUS.TAG_ACCESS_NO_RESPONSE_ERROR;
                            break;
                        }
                    }

                case 0x03:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_CRC_ERROR;
                        break;
                    }
                case 0x04:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_READLENGTH_ERROR;
                        break;
                    }
                case 0x05:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_NOMATCHING_ERROR;
                        break;
                    }
                case 0x06:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_UNDEFINED_ERROR;
                        break;
                    }
                case 0x82:
                    {
                        if (OpCode == 5)
                        {
                            retValue = RADIO_STATUS.TAG_ACCESS_PASSWORD_ERROR;
                            break;
                        }
                        else
                        {
                            retValue = RADIO_STATUS.TAG_ACCESS_NO_RESPONSE_ERROR;
                            break;
                        }
                    }
                case 0x83:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_CRC_ERROR;
                        break;
                    }
                case 0x07:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_BARKER_ERROR;
                        break;
                    }
                case 0x08:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_LENGTH_BIT_PARITY_ERROR;
                        break;
                    }
                case 0x21:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR;
                        break;
                    }
                case 0x22:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_OLIO_TIMEOUT_ERROR;
                        break;
                    }
                case 0x23:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_RADIO_DWELL_TIMEOUT_ERROR;
                        break;
                    }
                case 0x24:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_IO_STOP_ERROR;
                        break;
                    }
                case 0x25:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_STOP_REQUEST_ERROR;
                        break;
                    }
                case 0x2F:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_UNKNOWN_CAUSE_ERROR;
                        break;
                    }
                case 0x40:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_IN_PROCESS;
                        break;
                    }
                case 0x48:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_SUCCESS_STORED;
                        break;
                    }
                case 0x49:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_SUCCESS_STORED_LENGTH;
                        break;
                    }
                case 0x4A:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_SUCCESS_SEND;
                        break;
                    }
                case 0x4B:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_SUCCESS_SEND_LENGTH;
                        break;
                    }
                case 0x4C:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_ERROR_STORED;
                        break;
                    }
                case 0x4D:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_ERROR_STORED_LENGTH;
                        break;
                    }
                case 0x4E:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_ERROR_SEND;
                        break;
                    }
                case 0x4F:
                    {
                        retValue = RADIO_STATUS.TAG_ACCESS_FINAL_ERROR_SEND_LENGTH;
                        break;
                    }
            }
            return retValue;
        }
        /// <summary>
        /// Folds the many RADIO_STATUS values into the smaller ACCESS_OPERATION_STATUS set. Only
        /// the listed values keep a specific meaning; success stays success.
        /// </summary>
        private ACCESS_OPERATION_STATUS ConvertInternalAccessProcessStatusToAccessProcessStatus(RADIO_STATUS errorCode)
        {
            ACCESS_OPERATION_STATUS retValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
            switch (errorCode)
            {
                case RADIO_STATUS.RADIO_STATUS_SUCCESS:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_UNDEFINED_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_NO_RESPONSE_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_INSUFFICIENT_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_MEMORY_OVERRUN_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_MEMORY_LOCKED_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_PASSWORD_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR;
                        break;
                    }
                case RADIO_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR:
                    {
                        retValue = ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR;
                        break;
                    }
                // Every other status lands here, including the CRC, timeout and final-state codes.
                // For example, error byte 0x03 gives TAG_ACCESS_CRC_ERROR and then
                // ACCESS_TAG_NON_SPECIFIC_ERROR.
                default:
                    {
                        retValue = ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR;
                        break;
                    }

            }
            return retValue;
        }

        /// <summary>
        /// Runs on every connect. It creates fresh transmit and receive helpers, storage settings,
        /// Commands and Params over the current port, so values set on the old objects are not
        /// carried over. The handler is removed before it is added; on a freshly built Commands the
        /// removal has no effect.
        /// </summary>
        private void InitializeComponents()
        {
            if (olioTable == null)
            {
                olioTable = new System.Collections.Generic.SortedDictionary<ushort, Olio>();
            }
            binaryTx = new BinaryTX(port);
            binaryRx = new BinaryRX(port, true);
            this.TagStorageSettings = new TagStorageSettings();
            this.Commands = new Commands(binaryRx, binaryTx);
            this.Commands.StatusNotify -= OnStatusNotify;
            this.Commands.StatusNotify += OnStatusNotify;
            this.Params = new Params(this.Commands);
        }

        /// <summary>
        /// Clears isRunning first, then waits 200 ms before clearing eventQueue and disposing
        /// binaryRx. The packet thread checks isRunning and a null binaryRx at the top of each
        /// pass, so it stops at the next pass. tagQueue and the other data queues are left
        /// untouched.
        /// </summary>
        private void ReleaseComponents()
        {
            isRunning = false;
            System.Threading.Thread.Sleep(200);
            eventQueue.Clear();
            binaryTx = null;
            if (binaryRx != null)
            {
                binaryRx.Dispose();
            }
            binaryRx = null;
            this.Params = null;
            this.Commands = null;
        }

        /// <summary>
        /// Empties every queue that holds something. After a stop, this discards reads and events
        /// still waiting from the previous run.
        /// </summary>
        public void PurgeQueue()
        {
            if (!tagQueue.IsEmpty)
            {
                tagQueue.Clear();
                // Pending asynchronous packets are discarded only when tagQueue held something.
                // The null-conditional skips the call while disconnected.
                binaryRx?.ClearASyncQueue();
            }
            if (!eventQueue.IsEmpty)
            {
                eventQueue.Clear();
            }
            if (!temperatureAlarmQueue.IsEmpty)
            {
                temperatureAlarmQueue.Clear();
            }
            if (!antennaEventQueue.IsEmpty)
            {
                antennaEventQueue.Clear();
            }
            if (!gpiEventQueue.IsEmpty)
            {
                gpiEventQueue.Clear();
            }
        }

        /// <summary>
        /// Returns null when no record is waiting, so a caller that saw GPI_EVENT can still get
        /// null if another caller drained the queue first.
        /// </summary>
        public GPIEventData GetgpiEventData()
        {
            GPIEventData gpiEventData = null;
            if (gpiEventQueue != null && gpiEventQueue.Count > 0)
            {
                gpiEventQueue.TryDequeue(out gpiEventData);
            }
            return gpiEventData;
        }

        /// <summary>
        /// Returns null when the queue is empty. Because the antenna event is queued before its
        /// record, this can briefly return null right after ANTENNA_EVENT.
        /// </summary>
        public AntennaEventData GetAntennaEventData()
        {
            AntennaEventData antennaEventData = null;
            if (antennaEventQueue != null && antennaEventQueue.Count > 0)
            {
                antennaEventQueue.TryDequeue(out antennaEventData);
            }
            return antennaEventData;
        }

        /// <summary>
        /// Returns null when no alarm is waiting; each call removes one record.
        /// </summary>
        public TemperatureAlarmData GetTemperatureAlarmData()
        {
            TemperatureAlarmData temperatureAlarmData = null;
            if (temperatureAlarmQueue != null && temperatureAlarmQueue.Count > 0)
            {
                temperatureAlarmQueue.TryDequeue(out temperatureAlarmData);
            }
            return temperatureAlarmData;
        }

        /// <summary>
        /// Moves up to MaxTagCount tags, oldest first, into a new list. Exceptions are swallowed,
        /// and whatever was gathered before them is returned.
        /// </summary>
        public System.Collections.Generic.List<TagData> GetTagData(int MaxTagCount)
        {
            System.Collections.Generic.List<TagData> tagList = new System.Collections.Generic.List<TagData>();
            try
            {
                int cnt = 0;
                if (tagQueue != null)
                {
                    // The loop stops when the count reaches MaxTagCount exactly. MaxTagCount 0
                    // returns an empty list at once, and a negative value never matches, so the
                    // whole queue is drained.
                    while (tagQueue.Count > 0 && MaxTagCount != cnt)
                    {
                        TagData d = null;
                        tagQueue.TryDequeue(out d);
                        if (d != null)
                        {
                            tagList.Add(d);
                            cnt++;
                        }
                        else
                        {
                            // A failed dequeue, for example when another caller emptied the queue
                            // between the Count check and TryDequeue, ends the loop early with
                            // what was gathered.
                            break;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            catch
            {

            }
            return tagList;
        }
    }
}
