using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zebra.NGE.API;

#pragma warning disable 1591


namespace rfid.api
{
    /// <summary>
    /// Bridges the reader's event queue to the application's ReadNotify and StatusNotify handlers.
    /// Init must run before any Notify property or handler subscription, because m_eventInfoList is
    /// only created there and RegisterEvent, UnregisterEvent and DeRegisterForNotification use it
    /// without a null check.
    /// </summary>
    public class PixieEvents : Events
    {
        /// <summary>
        /// The logger is keyed to NGEApi rather than to this class.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(NGEApi));
        private RfidConnectionState m_RfidConnectionState;
        internal override RfidConnectionState RfidConnectionState
        {
            get
            {
                return m_RfidConnectionState;
            }
            set
            {
                m_RfidConnectionState = value;
            }
        }

        //Event flags by user
        private bool m_bOptHandheldTriggerEvent = false;
        private bool m_bOptGpiEvent = false;
        private bool m_bOptBufferFullWarnEvent = false;
        private bool m_bOptBufferFullEvent = false;
        private bool m_bOptAntennaEvent = false;
        private bool m_bOptInventoryStartEvent = false;
        private bool m_bOptInventoryStopEvent = false;
        private bool m_bOptRFSurveyStartEvent = false;
        private bool m_bOptRFSurveyStopEvent = false;
        private bool m_bOptAccessStartEvent = false;
        private bool m_bOptEASAlarmEvent = false;
        private bool m_bOptDebugInfoEvent = false;
        private bool m_bOptAccessStopEvent = false;
        private bool m_bOptReaderExceptionEvent = false;
        private bool m_bOptReaderDisconnectEvent = false;
        private bool m_bTemperatureAlarmEvent = false;

        private bool m_bAttachTagDataWithReadEvent = false;
        private int m_iReadEventRefCount = 0;
        private int m_iEventRefCount = 0;

        private ReadNotifyHandler m_readNotifyHandler;
        /// <summary>
        /// Guards changes to m_readNotifyHandler. Invocation calls a copy taken under this lock,
        /// so a handler removed during a call may still run once.
        /// </summary>
        private readonly object m_syncChangeReadEvent;
        private readonly object m_syncChangeStatusEvent;
        private IntPtr m_hReader;

        /// <summary>
        /// Hostname on which the event handler is listening to.
        /// </summary>
        private string m_hostName;

        /// <summary>
        /// Flag to check whether UTCClock is Supported in Tag data.
        /// </summary>
        private bool m_bIsUTCClockSupported;

        private bool m_bEventThreadIdle = true;

        private RfidApi4Abstract m_rfidApi;

        internal override bool m_IsUTCClockSupported
        {
            get
            {
                return m_bIsUTCClockSupported;
            }
            set
            {
                m_bIsUTCClockSupported = value;
            }
        }

        /// <summary>
        /// Declaration of read notification event
        /// </summary>
        private event ReadNotifyHandler m_eReadNotify
        {
            add
            {
                // Lock-free add through compare-exchange. The loop retries until no other thread
                // has replaced the delegate between the read and the swap.
                ReadNotifyHandler snapshot = m_readNotifyHandler;
                ReadNotifyHandler was;

                do
                {
                    was = snapshot;
                    ReadNotifyHandler now = (ReadNotifyHandler)Delegate.Combine(was, value);
                    snapshot = Interlocked.CompareExchange(ref m_readNotifyHandler, now, was);
                } while (snapshot != was);
            }

            remove
            {
                ReadNotifyHandler snapshot = m_readNotifyHandler;
                ReadNotifyHandler was;

                do
                {
                    was = snapshot;
                    ReadNotifyHandler now = (ReadNotifyHandler)Delegate.Remove(was, value);
                    snapshot = Interlocked.CompareExchange(ref m_readNotifyHandler, now, was);
                } while (snapshot != was);
            }
        }

        internal override IntPtr m_hReaderHandle
        {
            get
            {
                return m_hReader;
            }
            set
            {
                m_hReader = value;
            }
        }
        internal override string m_sHostName
        {
            get
            {
                return m_hostName;
            }
            set
            {
                m_hostName = value;
            }
        }

        internal override RfidApi4Abstract m_rfidApi4Abstract
        {
            get
            {
                return m_rfidApi;
            }
            set
            {
                m_rfidApi = value;
            }
        }


        private StatusNotifyHandler m_statusNotifyHandler;
        private List<EventHandle> m_eventInfoList;
        private readonly object m_syncEventInfoList;
        /// <summary>
        /// Not used in this class.
        /// </summary>
        private const int PIXIE_EVENT_TIMEOUT_DEFAULT = 50;

        /// <summary>
        /// Declaration of status notification event
        /// </summary>
        private event StatusNotifyHandler m_eStatusNotify
        {
            add
            {
                StatusNotifyHandler snapshot = m_statusNotifyHandler;
                StatusNotifyHandler was;

                do
                {
                    was = snapshot;
                    StatusNotifyHandler now = (StatusNotifyHandler)Delegate.Combine(was, value);
                    snapshot = Interlocked.CompareExchange(ref m_statusNotifyHandler, now, was);
                } while (snapshot != was);
            }

            remove
            {
                StatusNotifyHandler snapshot = m_statusNotifyHandler;
                StatusNotifyHandler was;

                do
                {
                    was = snapshot;
                    StatusNotifyHandler now = (StatusNotifyHandler)Delegate.Remove(was, value);
                    snapshot = Interlocked.CompareExchange(ref m_statusNotifyHandler, now, was);
                } while (snapshot != was);
            }
        }

        private bool m_bRunEventThread;

        #region Constructor

        public PixieEvents()
        {
            m_syncChangeReadEvent = new object();
            m_syncChangeStatusEvent = new object();
            m_syncEventInfoList = new object();
            m_bAttachTagDataWithReadEvent = false;
        }
        #endregion

        #region Internal APIs

        private void ResumeEventThread()
        {
            // m_bEventThreadIdle keeps a second polling thread from starting while one is already
            // active. These flags are plain fields, so the guard assumes calls come from one
            // thread at a time.
            if (m_bEventThreadIdle)
            {
                m_bEventThreadIdle = false;
                Thread eventThread = new Thread(new ThreadStart(RunQueueThread));
                // m_bRunEventThread is the loop's run flag: true keeps
                // RunQueueThread running and false ends it. It is set before Start so the new
                // thread does not see false on its first check and exit at once.
                m_bRunEventThread = true;
                eventThread.IsBackground = true;
                eventThread.Start();
            }
        }

        private void PauseEventThread()
        {
            // Clearing the run flag only asks the loop to stop at its next check. The 100 ms sleep
            // gives the loop time to finish its current GetNGEEvents call, but nothing waits for
            // the thread itself. A resume right after a pause can therefore overlap an exiting
            // thread.
            m_bEventThreadIdle = true;
            m_bRunEventThread = false;
            Thread.Sleep(100);
        }

        /// <summary>
        /// Body of the background event thread. It runs while m_bRunEventThread is true, asks the
        /// reader for one event type per pass and turns it into read or status callbacks. Callbacks
        /// run on this thread and under the handler lock, so a handler that blocks stalls all later
        /// events.
        /// </summary>
        private void RunQueueThread()
        {
            NGE_EVENT_TYPE eNGEEventType;
            while (m_bRunEventThread)
            {
                eNGEEventType = m_rfidApi4Abstract.GetNGEEvents();

                switch (eNGEEventType)
                {
                    case NGE_EVENT_TYPE.INVENTORY_START_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_START_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.INVENTORY_STOP_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.ACCESS_START_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.ACCESS_START_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.ACCESS_STOP_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.ACCESS_STOP_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.ANTENNA_EVENT:
                        {
                            // Antenna, GPI and temperature events drain every pending data record
                            // for the type. Each record becomes its own callback, and the loop
                            // ends on the first nonzero result from RFID_GetEventData. The
                            // StatusEventData is built fresh on each pass so handlers never share
                            // one instance.
                            while (true)
                            {
                                StatusEventData statusEvent = new StatusEventData();
                                statusEvent.StatusEventType = STATUS_EVENT_TYPE.ANTENNA_EVENT;
                                if (m_rfidApi4Abstract.RFID_GetEventData(NGE_EVENT_TYPE.ANTENNA_EVENT, statusEvent.AntennaEventData) != RFIDResults.RFID_API_SUCCESS)
                                {
                                    break;
                                }
                                StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                                InvokeStatusEvent(eventArgs);
                            }
                            break;
                        }
                    case NGE_EVENT_TYPE.GPI_EVENT:
                        {
                            while (true)
                            {
                                StatusEventData statusEvent = new StatusEventData();
                                statusEvent.StatusEventType = STATUS_EVENT_TYPE.GPI_EVENT;
                                if (m_rfidApi4Abstract.RFID_GetEventData(NGE_EVENT_TYPE.GPI_EVENT, statusEvent.GPIEventData) != RFIDResults.RFID_API_SUCCESS)
                                {
                                    break;
                                }
                                StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                                InvokeStatusEvent(eventArgs);
                            }
                            break;
                        }
                    case NGE_EVENT_TYPE.BUFFER_FULL_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                        {
                            while (true)
                            {
                                StatusEventData statusEvent = new StatusEventData();
                                statusEvent.StatusEventType = STATUS_EVENT_TYPE.TEMPERATURE_ALARM_EVENT;
                                if (m_rfidApi4Abstract.RFID_GetEventData(NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT, statusEvent.TemperatureAlarmEventData) != RFIDResults.RFID_API_SUCCESS)
                                {
                                    break;
                                }
                                StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                                InvokeStatusEvent(eventArgs);
                            }
                            break;
                        }
                    case NGE_EVENT_TYPE.DISCONNECTION_EVENT:
                        {
                            StatusEventData statusEvent = new StatusEventData();
                            statusEvent.StatusEventType = STATUS_EVENT_TYPE.DISCONNECTION_EVENT;
                            statusEvent.DisconnectionEventData = new DisconnectionEventData();
                            statusEvent.DisconnectionEventData.SetEventInfo(DISCONNECTION_EVENT_TYPE.CONNECTION_LOST);
                            StatusEventArgs eventArgs = new StatusEventArgs(statusEvent);
                            InvokeStatusEvent(eventArgs);
                            break;
                        }
                    case NGE_EVENT_TYPE.TAG_READ_EVENT:
                        {
                            if (m_bAttachTagDataWithReadEvent)
                            {
                                TagData[] tagDataArr = null;
                                while (true)
                                {
                                    // Pulls tags in batches until the reader returns null. Every
                                    // tag in a batch raises its own read callback, so one TAG_READ
                                    // event can yield any number of callbacks. An empty array
                                    // raises none but keeps the loop going; only null ends it.
                                    tagDataArr = m_rfidApi4Abstract.GetReadTags(m_hReaderHandle, 100, m_IsUTCClockSupported);

                                    if (tagDataArr == null)
                                    {
                                        break;
                                    }
                                    for (int iIndex = 0; iIndex < tagDataArr.Length; iIndex++)
                                    {
                                        ReadEventData readEvent = new ReadEventData(tagDataArr[iIndex]);
                                        InvokeReadEvent(new ReadEventArgs(readEvent));
                                    }
                                }
                            }
                            else
                            {
                                // Without attached tag data the application still gets one
                                // notification per read event, carrying a ReadEventData built from
                                // null. It must then fetch the tags itself.
                                InvokeReadEvent(new ReadEventArgs(new ReadEventData(null)));
                            }
                            break;
                        }
                    // These event types are accepted but raise no callback here. Setting their
                    // Notify flags registers them with the reader and counts them as listeners,
                    // yet no status event is delivered for them.
                    case NGE_EVENT_TYPE.NO_EVENT_SET:
                        {
                            break;
                        }
                    case NGE_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                        {
                            break;
                        }
                    case NGE_EVENT_TYPE.DEBUG_INFO_EVENT:
                        {
                            break;
                        }
                    case NGE_EVENT_TYPE.READER_EXCEPTION_EVENT:
                        {
                            break;
                        }
                    case NGE_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                        {
                            break;
                        }

                } //switch
            } //while
        }

        private void ReceiveReadEvent()
        {
            if (m_bAttachTagDataWithReadEvent)
            {
                TagData[] tagDataArr = null;
                while (true)
                {
                    tagDataArr = m_rfidApi4Abstract.GetReadTags(m_hReaderHandle, 100, m_IsUTCClockSupported);

                    if (tagDataArr == null)
                    {
                        break;
                    }
                    for (int iIndex = 0; iIndex < tagDataArr.Length; iIndex++)
                    {
                        ReadEventData readEvent = new ReadEventData(tagDataArr[iIndex]);
                        InvokeReadEvent(new ReadEventArgs(readEvent));
                    }
                }
            }
            else
            {
                InvokeReadEvent(new ReadEventArgs(new ReadEventData(null)));
            }
        }
        #endregion

        #region Reader event notification
        private void AddReadHandler(ref ReadNotifyHandler dstEvent, ReadNotifyHandler srcEvent)
        {
            lock (m_syncChangeReadEvent)
            {
                // Adds a read handler under the read lock. A handler already in the invocation
                // list is not added twice. Passing null clears every subscriber, one delegate at a
                // time.
                if (dstEvent == null && srcEvent == null)
                {
                    //DO nothing
                }
                else if (dstEvent == null && srcEvent != null)
                {
                    dstEvent = srcEvent;
                }
                else if (dstEvent != null && srcEvent != null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        if (srcEvent == t)
                        {
                            return;
                        }
                    }
                    // Reached only when srcEvent was not found among the current subscribers, so
                    // each distinct delegate appears at most once.
                    dstEvent = (ReadNotifyHandler)Delegate.Combine(dstEvent, srcEvent);
                }
                else if (dstEvent != null && srcEvent == null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        dstEvent = (ReadNotifyHandler)Delegate.Remove(dstEvent, t);
                    }
                }
            }
        }
        /// <summary>
        /// Removes one read handler if it is present, or all handlers when null is passed. Removing
        /// from an empty list does nothing.
        /// </summary>
        private void RemoveReadEvent(ref ReadNotifyHandler dstEvent, ReadNotifyHandler srcEvent)
        {
            lock (m_syncChangeReadEvent)
            {
                if (dstEvent == null && srcEvent == null)
                {
                    //DO nothing
                }
                else if (dstEvent == null && srcEvent != null)
                {
                    //DO nothing
                }
                else if (dstEvent != null && srcEvent != null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        if (srcEvent == t)
                        {
                            dstEvent = (ReadNotifyHandler)Delegate.Remove(dstEvent, t);
                        }
                    }
                }
                else if (dstEvent != null && srcEvent == null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        dstEvent = (ReadNotifyHandler)Delegate.Remove(dstEvent, t);
                    }
                }
            }
        }
        /// <summary>
        /// Status counterpart of AddReadHandler. It uses the same rules: no duplicates, and null
        /// clears every handler.
        /// </summary>
        private void AddStatusHandler(ref StatusNotifyHandler dstEvent, StatusNotifyHandler srcEvent)
        {
            lock (m_syncChangeStatusEvent)
            {
                if (dstEvent == null && srcEvent == null)
                {
                    //DO nothing
                }
                else if (dstEvent == null && srcEvent != null)
                {
                    dstEvent = srcEvent;
                }
                else if (dstEvent != null && srcEvent != null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        if (srcEvent == t)
                        {
                            return;
                        }
                    }
                    dstEvent = (StatusNotifyHandler)Delegate.Combine(dstEvent, srcEvent);
                }
                else if (dstEvent != null && srcEvent == null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        dstEvent = (StatusNotifyHandler)Delegate.Remove(dstEvent, t);
                    }
                }
            }
        }
        /// <summary>
        /// Status counterpart of RemoveReadEvent.
        /// </summary>
        private void RemoveStatusEvent(ref StatusNotifyHandler dstEvent, StatusNotifyHandler srcEvent)
        {
            lock (m_syncChangeStatusEvent)
            {
                if (dstEvent == null && srcEvent == null)
                {
                    //DO nothing
                }
                else if (dstEvent == null && srcEvent != null)
                {
                    //DO nothing
                }
                else if (dstEvent != null && srcEvent != null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        if (srcEvent == t)
                        {
                            dstEvent = (StatusNotifyHandler)Delegate.Remove(dstEvent, t);
                        }
                    }
                }
                else if (dstEvent != null && srcEvent == null)
                {
                    Delegate[] tmp = dstEvent.GetInvocationList();
                    foreach (var t in tmp)
                    {
                        dstEvent = (StatusNotifyHandler)Delegate.Remove(dstEvent, t);
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions thrown by application handlers are swallowed so that one bad handler cannot
        /// end the polling thread. It also means those failures are silent and later handlers in
        /// the same multicast call are skipped. The handler list is copied under the lock and
        /// called outside it.
        /// </summary>
        private void InvokeReadEvent(ReadEventArgs eventArgs)
        {
            try
            {
                ReadNotifyHandler handler;
                lock (m_syncChangeReadEvent)
                {
                    handler = m_readNotifyHandler;
                }
                if (handler != null && eventArgs != null)
                {
                    handler(this, eventArgs);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same exception rules as InvokeReadEvent, applied to status handlers, which are called
        /// under the lock.
        /// </summary>
        private void InvokeStatusEvent(StatusEventArgs eventArgs)
        {
            try
            {
                lock (m_syncChangeStatusEvent)
                {
                    if (m_statusNotifyHandler != null && eventArgs != null)
                    {
                        m_statusNotifyHandler(this, eventArgs);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps at most one EventHandle per reader event type. A second request for a type already
        /// in the list is dropped, so only the first handle is ever registered.
        /// </summary>
        private void AddEventQInList(EventHandle eventInfoNew)
        {
            EventHandle eventInfoExist = m_eventInfoList.FirstOrDefault(e => e.eventType == eventInfoNew.eventType);
            if (eventInfoExist == null)
            {
                m_eventInfoList.Add(eventInfoNew);
            }
        }

        /// <summary>
        /// This API registers for read or status notifications
        /// and starts the event thread.
        /// </summary>
        internal bool RegisterEvent(EVENT_TYPE eventType)
        {
            // For reads, the handle is registered with the reader before it is added to the list.
            // If registration throws, the list is left unchanged.
            if (eventType == EVENT_TYPE.TAG_READ_EVENT)
            {
                EventHandle eventInfo = new EventHandle(m_rfidApi4Abstract);
                eventInfo.eventType = ToRfidEventType(eventType);
                RegisterForNotification(ref eventInfo);
                lock (m_syncEventInfoList)
                {
                    AddEventQInList(eventInfo);
                }
                // The thread starts only once a read handler is counted. ReadNotify.add increments
                // the count before dispatching, so this is true on that path.
                if (m_iReadEventRefCount > 0)
                    ResumeEventThread();
            }
            else
            {
                lock (m_syncEventInfoList)
                {
                    // STATUS_EVENT is a request to register whatever is already queued, not a
                    // reader event type itself. So it adds no handle of its own.
                    if (eventType != EVENT_TYPE.STATUS_EVENT)
                    {
                        EventHandle eventInfo = new EventHandle(m_rfidApi4Abstract);
                        eventInfo.eventType = ToRfidEventType(eventType);
                        AddEventQInList(eventInfo);
                    }
                    if (m_eventInfoList.Count > 0)
                    {
                        foreach (EventHandle events in m_eventInfoList)
                        {
                            // Only handles not yet registered are sent to the reader, so repeated
                            // dispatches do not register the same handle twice. A registration
                            // failure throws out of the loop, and handles after it stay
                            // unregistered.
                            if (!events.isRegistered)
                            {
                                EventHandle pendingEvent = events;
                                RegisterForNotification(ref pendingEvent);
                            }
                        }
                        ResumeEventThread();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This API is used the un-register for the specific read or status events
        /// </summary>
        internal bool UnregisterEvent(EVENT_TYPE eventType)
        {
            try
            {
                if (eventType == EVENT_TYPE.TAG_READ_EVENT)
                {
                    RFID_EVENT_TYPE rfidEventType = ToRfidEventType(eventType);
                    lock (m_syncEventInfoList)
                    {
                        foreach (EventHandle events in m_eventInfoList)
                        {
                            // Only a registered read handle is removed, and only the first match.
                            // DeRegisterForNotification takes it out of the list, so the loop must
                            // break before enumerating again.
                            if (events.eventType == rfidEventType && events.isRegistered)
                            {
                                EventHandle registeredEvent = events;
                                DeRegisterForNotification(ref registeredEvent);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    lock (m_syncEventInfoList)
                    {
                        if (eventType != EVENT_TYPE.STATUS_EVENT)
                        {
                            RFID_EVENT_TYPE rfidEventType = ToRfidEventType(eventType);
                            foreach (EventHandle events in m_eventInfoList)
                            {
                                // The first handle of the given type is removed whether or not it
                                // was registered. The break is required because the list is
                                // changed during the foreach.
                                if (rfidEventType == events.eventType)
                                {
                                    EventHandle registeredEvent = events;
                                    DeRegisterForNotification(ref registeredEvent);
                                    break;
                                }
                            }
                        }
                        else if (m_iEventRefCount == 0)
                        {
                            // ToList copies the list because DeRegisterForNotification removes
                            // items while this loop runs. Without the copy, enumeration would
                            // throw on the next step.
                            foreach (EventHandle events in m_eventInfoList.ToList())
                            {
                                if (events.isRegistered && (events.eventType != RFID_EVENT_TYPE.TAG_READ_EVENT || m_iReadEventRefCount == 0))
                                {
                                    EventHandle registeredEvent = events;
                                    DeRegisterForNotification(ref registeredEvent);
                                }
                            }
                        }
                    }
                }
                // The polling thread is paused only when both the read count and the status count
                // have reached zero.
                if (m_iReadEventRefCount == 0 && m_iEventRefCount == 0)
                    PauseEventThread();
            }
            catch (Exception)
            {
            }

            return true;
        }


        /// <summary>
        /// This API registers the different status / read event with
        /// with the mobile reader low level api
        /// </summary>
        private void RegisterForNotification(ref EventHandle eventInfo)
        {
            RFIDResults eResult = m_rfidApi4Abstract.RegisterEventNotification(m_hReaderHandle, eventInfo);
            if (eResult != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(m_hReaderHandle, "RegisterForNotification", eResult, true, m_rfidApi4Abstract);
            }
            // isRegistered is set only after success. A failed registration throws before this line,
            // leaving the handle marked unregistered so a later dispatch retries it.
            eventInfo.isRegistered = true;
        }

        /// <summary>
        /// This API un-registers the different status / read event with
        /// the mobile reader low level api and removes it from the list
        /// </summary>
        private void DeRegisterForNotification(ref EventHandle eventInfo)
        {
            RFIDResults eResult = m_rfidApi4Abstract.DeregisterEventNotification(m_hReaderHandle, eventInfo);
            if (eResult != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(m_hReaderHandle, "UnRegisterForNotification", eResult, true, m_rfidApi4Abstract);
            }
            // The handle is dropped from the list only after the reader accepts deregistration. A
            // failure throws first and keeps it listed.
            eventInfo.isRegistered = false;
            m_eventInfoList.Remove(eventInfo);
        }

        /// <summary>
        ///  This API is to get the mobile reader internal event
        ///  type dependeing on the event type defined in the Events Interface
        /// </summary>
        internal RFID_EVENT_TYPE ToRfidEventType(EVENT_TYPE eventType)
        {
            switch (eventType)
            {
                case EVENT_TYPE.ACCESS_START_EVENT: return RFID_EVENT_TYPE.ACCESS_START_EVENT;
                case EVENT_TYPE.ACCESS_STOP_EVENT: return RFID_EVENT_TYPE.ACCESS_STOP_EVENT;
                case EVENT_TYPE.ANTENNA_EVENT: return RFID_EVENT_TYPE.ANTENNA_EVENT;
                case EVENT_TYPE.BUFFER_FULL_WARNING_EVENT: return RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                case EVENT_TYPE.BUFFER_FULL_EVENT: return RFID_EVENT_TYPE.BUFFER_FULL_EVENT;
                case EVENT_TYPE.GPI_EVENT: return RFID_EVENT_TYPE.GPI_EVENT;
                case EVENT_TYPE.INVENTORY_START_EVENT: return RFID_EVENT_TYPE.INVENTORY_START_EVENT;
                case EVENT_TYPE.INVENTORY_STOP_EVENT: return RFID_EVENT_TYPE.INVENTORY_STOP_EVENT;
                case EVENT_TYPE.DISCONNECTION_EVENT: return RFID_EVENT_TYPE.DISCONNECTION_EVENT;
                case EVENT_TYPE.NXP_EAS_ALARM_EVENT: return RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT;
                case EVENT_TYPE.DEBUG_INFO_EVENT: return RFID_EVENT_TYPE.DEBUG_INFO_EVENT;
                case EVENT_TYPE.HANDHELD_TRIGGER_EVENT: return RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT;
                case EVENT_TYPE.READER_EXCEPTION_EVENT: return RFID_EVENT_TYPE.READER_EXCEPTION_EVENT;
                case EVENT_TYPE.TEMPERATURE_ALARM_EVENT: return RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT;
                case EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT: return RFID_EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT;
                case EVENT_TYPE.RF_SURVEY_START_EVENT: return RFID_EVENT_TYPE.RF_SURVEY_START_EVENT;
                case EVENT_TYPE.RF_SURVEY_STOP_EVENT: return RFID_EVENT_TYPE.RF_SURVEY_STOP_EVENT;
            }
            // Any value without an explicit case, including TAG_READ_EVENT and STATUS_EVENT, maps
            // to the tag read type.
            return RFID_EVENT_TYPE.TAG_READ_EVENT;
        }
        #endregion

        #region Notify event
        /// <summary>
        /// This API is for status notification event to user
        /// for invoke the user define event
        /// </summary>
        public override event StatusNotifyHandler StatusNotify
        {
            add
            {
                AddStatusHandler(ref m_statusNotifyHandler, value);
                // The count tracks status subscriptions and the Notify flags together. Only the
                // change from 0 to 1 dispatches; later subscribers share the existing
                // registration.
                m_iEventRefCount++;
                if (m_iEventRefCount == 1)
                {
                    RegisterEvent(EVENT_TYPE.STATUS_EVENT);
                }
            }
            remove
            {
                RemoveStatusEvent(ref m_statusNotifyHandler, value);
                // The count is floored at zero so an extra remove cannot make it negative.
                // Removing a handler that was never added still lowers the count, though.
                if (m_iEventRefCount > 0)
                {
                    m_iEventRefCount--;
                }
                if (m_iEventRefCount == 0)
                {
                    UnregisterEvent(EVENT_TYPE.STATUS_EVENT);
                }
            }
        }


        /// <summary>
        /// Declaration of read notification event
        /// </summary>
        public override event ReadNotifyHandler ReadNotify
        {
            add
            {
                // Adding the same read handler twice is ignored by AddReadHandler, but the count
                // still rises. Each add therefore needs its own remove before reads are
                // unregistered.
                AddReadHandler(ref m_readNotifyHandler, value);
                m_iReadEventRefCount++;
                if (m_iReadEventRefCount == 1)
                {
                    RegisterEvent(EVENT_TYPE.TAG_READ_EVENT);
                }
            }
            remove
            {
                RemoveReadEvent(ref m_readNotifyHandler, value);
                if (m_iReadEventRefCount > 0)
                {
                    m_iReadEventRefCount--;
                }
                // At zero the reader's read registration is removed, and the thread pauses if no
                // status listener remains.
                if (m_iReadEventRefCount == 0)
                {
                    UnregisterEvent(EVENT_TYPE.TAG_READ_EVENT);
                }
            }
        }

        /// <summary>
        /// This is the flag used get notified when a handheld trigger changes
        /// states
        /// </summary>
        public override bool NotifyHandheldTriggerEvent
        {
            set
            {
                // Each true adds one to the shared status count and each false takes one away,
                // with no check of the previous flag value. Setting true twice and false once
                // leaves the count at one, which keeps the polling thread alive.
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.HANDHELD_TRIGGER_EVENT);
                }
                else
                {
                    // This decrement is not floored at zero, unlike the StatusNotify remove path.
                    // Setting false without a prior true can make the count negative, and then the
                    // thread never pauses.
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.HANDHELD_TRIGGER_EVENT);
                }
                m_bOptHandheldTriggerEvent = value;
            }
            get
            {
                return m_bOptHandheldTriggerEvent;
            }
        }

        /// <summary>
        /// This is the flag used get notification when a GPI event is detected
        /// </summary>
        public override bool NotifyGPIEvent
        {
            get
            {
                return m_bOptGpiEvent;
            }
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.GPI_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.GPI_EVENT);
                }
                m_bOptGpiEvent = value;
            }
        }

        /// <summary>
        /// This is the flag used get notification when the tags in mobile
        /// reader memory equals warning level. Typically warning level = 90%
        /// of total capacity.
        /// </summary>
        public override bool NotifyBufferFullWarningEvent
        {

            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                }
                m_bOptBufferFullWarnEvent = value;
            }
            get
            {
                return m_bOptBufferFullWarnEvent;
            }
        }

        /// <summary>
        /// This is the flag used get notified when the tags in mobile reader
        /// memory is full.
        /// </summary>
        public override bool NotifyBufferFullEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.BUFFER_FULL_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.BUFFER_FULL_EVENT);
                }
                m_bOptBufferFullEvent = value;
            }
            get
            {
                return m_bOptBufferFullEvent;
            }
        }

        /// <summary>
        ///  This is the flag used get notified when an antenna is connected
        /// or disconnected on any port on the mobile reader
        /// </summary>
        public override bool NotifyAntennaEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.ANTENNA_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.ANTENNA_EVENT);
                }
                m_bOptAntennaEvent = value;
            }
            get
            {
                return m_bOptAntennaEvent;
            }
        }

        /// <summary>
        ///   This is the flag used  to get notified when inventory
        /// is started by any other application on the mobile reader
        /// or from the remote host
        /// </summary>
        public override bool NotifyInventoryStartEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.INVENTORY_START_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.INVENTORY_START_EVENT);
                }
                m_bOptInventoryStartEvent = value;
            }
            get
            {
                return m_bOptInventoryStartEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when inventory
        /// is stopped by any other application on the mobile reader
        /// or from the remote host
        /// </summary>
        public override bool NotifyInventoryStopEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.INVENTORY_STOP_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.INVENTORY_STOP_EVENT);
                }
                m_bOptInventoryStopEvent = value;
            }
            get
            {
                return m_bOptInventoryStopEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when RF Survey
        /// is started by any other application on the mobile reader
        /// or from the remote host
        /// </summary>
        public override bool NotifyRFSurveyStartEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.RF_SURVEY_START_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.RF_SURVEY_START_EVENT);
                }
                m_bOptRFSurveyStartEvent = value;
            }
            get
            {
                return m_bOptRFSurveyStartEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when RF Survey
        /// is stopped by any other application on the mobile reader
        /// or from the remote host
        /// </summary>
        public override bool NotifyRFSurveyStopEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.RF_SURVEY_STOP_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.RF_SURVEY_STOP_EVENT);
                }
                m_bOptRFSurveyStopEvent = value;
            }
            get
            {
                return m_bOptRFSurveyStopEvent;
            }
        }

        /// <summary>
        ///  This is the flag used  to get notified when Tag Access operation
        /// is started by any other application on the mobile reader
        /// or from the remote host
        /// </summary>
        public override bool NotifyAccessStartEvent
        {

            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.ACCESS_START_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.ACCESS_START_EVENT);
                }
                m_bOptAccessStartEvent = value;
            }
            get
            {
                return m_bOptAccessStartEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when a tag gets into an
        /// alarm state
        /// </summary>
        public override bool NotifyEASAlarmEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.NXP_EAS_ALARM_EVENT);

                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.NXP_EAS_ALARM_EVENT);
                }
                m_bOptEASAlarmEvent = value;
            }
            get
            {
                return m_bOptEASAlarmEvent;

            }
        }

        /// <summary>
        /// This is the flag used  to get notified when debug information
        /// is available from the mobile reader
        /// </summary>
        public override bool NotifyDebugInfoEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.DEBUG_INFO_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.DEBUG_INFO_EVENT);
                }
                m_bOptDebugInfoEvent = value;
            }
            get
            {
                return m_bOptDebugInfoEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when    a Tag Access
        /// operation is stopped by any other application on the mobile reader
        /// or from the remote host.
        /// </summary>
        public override bool NotifyAccessStopEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.ACCESS_STOP_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.ACCESS_STOP_EVENT);
                }
                m_bOptAccessStopEvent = value;
            }
            get
            {
                return m_bOptAccessStopEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when the mobile reader gets
        /// into an exception state
        /// </summary>
        public override bool NotifyReaderExceptionEvent
        {
            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.READER_EXCEPTION_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.READER_EXCEPTION_EVENT);
                }
                m_bOptReaderExceptionEvent = value;
            }
            get
            {
                return m_bOptReaderExceptionEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when a client application
        ///connected senses a broken connection with the mobile reader
        /// </summary>
        public override bool NotifyReaderDisconnectEvent
        {

            set
            {
                if (value == true)
                {
                    m_iEventRefCount++;
                    RegisterEvent(EVENT_TYPE.DISCONNECTION_EVENT);
                }
                else
                {
                    m_iEventRefCount--;
                    UnregisterEvent(EVENT_TYPE.DISCONNECTION_EVENT);
                }
                m_bOptReaderDisconnectEvent = value;
            }
            get
            {
                return m_bOptReaderDisconnectEvent;
            }
        }

        /// <summary>
        /// With this value set to true, all read notification will
        /// have the tag data fields set.
        /// The tag data returned will depend on the events added
        /// in the call to AddEvent
        /// </summary>
        public override bool AttachTagDataWithReadEvent
        {
            set
            {
                // Read on every TAG_READ event, so a change takes effect on the next event without
                // re-registering.
                m_bAttachTagDataWithReadEvent = value;
            }
            get
            {
                return m_bAttachTagDataWithReadEvent;
            }
        }

        /// <summary>
        /// With this value set to true, all read notification will
        /// have the tag data fields set.
        /// The tag data returned will depend on the events added
        /// in the call to AddEvent
        /// </summary>
        public override bool AttachRFSurveyDataWithReadEvent
        {
            set
            {
                // Shares its field with AttachTagDataWithReadEvent, so setting either property
                // changes both.
                m_bAttachTagDataWithReadEvent = value;
            }
            get
            {
                return m_bAttachTagDataWithReadEvent;
            }
        }

        /// <summary>
        /// This is the flag used  to get notified when temperature exceeds pre-set temperature limits.
        /// </summary>
        public override bool NotifyTemperatureAlarmEvent
        {
            set
            {
                if (value == true)
                {
                    // Unlike the other Notify flags, this one leaves m_iEventRefCount unchanged.
                    // It does not keep the thread running by itself, and turning it off can pause
                    // the thread if no other listener is counted.
                    RegisterEvent(EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                }
                else
                {
                    UnregisterEvent(EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                }
                m_bTemperatureAlarmEvent = value;
            }
            get
            {
                return m_bTemperatureAlarmEvent;
            }
        }
        #endregion

        #region Getter And Stter Methods
        /// <summary>
        /// This property is used to get the host name that the library is currently
        /// listening on. It can change during subsequent calls to
        /// GetAvailableReadersAt and Connect if the reader is dynamic
        /// </summary>
        public override string HostName
        {
            get
            {
                return m_sHostName;
            }
        }
        #endregion

        #region Method Defined in Parent Class
        /// <summary>
        /// Resets the listener state before the object is used. This must run before any Notify
        /// flag or handler is set.
        /// </summary>
        internal override void Init()
        {
            // A new list drops any handles from before without deregistering them. The read
            // listener count and the read handlers are not reset here.
            m_eventInfoList = new List<EventHandle>();
            m_iEventRefCount = 0;
            m_bOptHandheldTriggerEvent = false;
            m_bOptGpiEvent = false;
            m_bOptBufferFullWarnEvent = false;
            m_bOptAntennaEvent = false;
            m_bOptInventoryStartEvent = false;
            m_bOptInventoryStopEvent = false;
            m_bOptRFSurveyStartEvent = false;
            m_bOptRFSurveyStopEvent = false;
            m_bOptAccessStartEvent = false;
            m_bOptAccessStopEvent = false;
            m_bOptReaderDisconnectEvent = false;
            m_bOptReaderExceptionEvent = false;
            m_bTemperatureAlarmEvent = false;
            m_bAttachTagDataWithReadEvent = false;
        }

        internal override void Dispose()
        {
            //Wait for event thread to exit here
            m_bRunEventThread = false;
            // Same as PauseEventThread, except m_bEventThreadIdle is left false, so
            // ResumeEventThread will not start a new thread after Dispose.
            Thread.Sleep(100);
        }

        internal override void InitTagStorage(ref IntPtr pTagDataStruct)
        {
            //nothing to do
        }

        internal override void InitRFSurveyStorage(ref IntPtr pRFSurveyDataStruct)
        {
            //nothing to do
        }
        #endregion
    }
}
