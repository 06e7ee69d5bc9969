/*
 * Bridges native reader notifications to .NET events. Each reader event type gets an EventHandle
 * whose native handle is registered with the reader through m_rfidApi4Abstract and kept in
 * eventHandles, keyed by that handle. A background event thread waits on stopEvent, refreshEvent
 * and every registered handle, and turns each signal into a queued RFID_EVENT_TYPE plus a set
 * notifyEvent. A second background thread drains that queue, fetches tag, survey or status data
 * from the reader and calls the subscribers. Subscriber counts and the Notify properties drive
 * registration, and Init must run, with the wrapper and reader handle set, before any of it.
 */
using System;
using System.Threading;
using System.Collections;


namespace rfid.api
{
	/// <summary>
	/// Class to handle C API Events
	/// </summary>
	public class CAPIEvents : Events
	{
        #region Private Member Data

        /// <summary>
        /// Handle to the reader
        /// </summary>
        private IntPtr readerHandle;

        /// <summary>
        /// ReaderName
        /// </summary>
        private String hostName;

        /// <summary>
        /// RFID Connection State
        /// </summary>
        internal RfidConnectionState connectionState;

        /// <summary>
        /// Handler that notifies with tag data when reader reads tags
        /// </summary>
        private rfid.api.Events.ReadNotifyHandler readNotifyHandler;

        /// <summary>
        /// Handler that notifies with RF survey data when reader reads any data
        /// </summary>
        private rfid.api.CAPIEvents.RFSurveyReadNotifyHandler rfSurveyNotifyHandler;

        /// <summary>
        /// Variable to hold the count of ReadNotify event subscribers.
        /// </summary>
        internal int readNotifyCount;

        /// <summary>
        /// Variable to hold the count of RF Survey ReadNotify event subscribers.
        /// </summary>
        internal int rfSurveyNotifyCount;

        /// <summary>
        /// Handler that notifies with status data when corresponding event occurs
        /// </summary>
        private rfid.api.Events.StatusNotifyHandler statusNotifyHandler;

        /// <summary>
        /// Variable to hold the count of StatusNotify event subscribers.
        /// </summary>
        internal int statusNotifyCount;

        /// <summary>
        /// Variable to Start the Event Processing Thread of RFID SDK
        /// </summary>
        /// <returns>true if Event Processing Thread of RFID SDK is started </returns>
        private bool eventThreadRunning;

        /// <summary>
        /// Variable to Start the Event notification Thread 
        /// </summary>
        private bool notifyThreadRunning;

        /// <summary>
        /// Variable to Stop the Event Processing Thread of RFID SDK
        /// </summary>
        /// <returns>true if the thread is stopped</returns>
        private bool stopRequested;

        /// <summary>
        /// Internal Event queue
        /// </summary>
        /// <returns>Event ID</returns>
        private System.Collections.Queue eventQueue;

        /// <summary>
        /// Map of Event Type and Event Handle
        /// </summary>
        /// <returns>EventData</returns>
        private System.Collections.Hashtable eventHandles;

        /// <summary>
        /// Synchronise the access to eventHandles Hashtable
        /// </summary>
        private readonly object eventHandlesLock;

        /// <summary>
        /// Synchronise the access to eventQueue Queue
        /// </summary>
        private readonly object eventQueueLock;

        /// <summary>
        /// Synchronise the access to readNotifyHandler Delegate
        /// </summary>
        private readonly object readNotifyLock;

        /// <summary>
        /// Synchronise the access to rfSurveyNotifyHandler ReadNotify Rf survey  Delegate
        /// </summary>
        private readonly object rfSurveyNotifyLock;

        /// <summary>
        /// Synchronise the access to statusNotifyHandler Delegate
        /// </summary>
        private readonly object statusNotifyLock;

        /// <summary>
        /// Event Handle to break the loops.
        /// </summary>
        private IntPtr refreshEvent;

        /// <summary>
        /// All Events processing stopped event handle.
        /// </summary>
        private IntPtr stopEvent;

        /// <summary>
        /// Event handle to signal the notification thread.
        /// </summary>
        private IntPtr notifyEvent;

        /// <summary>
        /// Time interval to wait till all the Events Processing are stopped.
        /// </summary>
        private const int StopWaitTimeout = 0x7A120;

        /// <summary>
        /// Internal Event handle to know that notification thread stopped
        /// </summary>
        private IntPtr notifyThreadStoppedEvent;

        /// <summary>
        /// Flag to know the NotifyHandheldTriggerEvent event registration status
        /// </summary>
        private bool notifyHandheldTrigger;

        /// <summary>
        /// Flag to know the NotifyGPIEvent event registration status
        /// </summary>
        private bool notifyGPI;

        /// <summary>
        /// Flag to know the NotifyBufferFullWarningEvent event registration status
        /// </summary>
        private bool notifyBufferFullWarning;

        /// <summary>
        /// Flag to know the NotifyBufferFullEvent event registration status
        /// </summary>
        private bool notifyBufferFull;

        /// <summary>
        /// Flag to know the NotifyAntennaEvent event registration status
        /// </summary>
        private bool notifyAntenna;

        /// <summary>
        /// Flag to know the NotifyInventoryStartEvent event registration status
        /// </summary>
        private bool notifyInventoryStart;

        /// <summary>
        /// Flag to know the NotifyInventoryStopEvent event registration status
        /// </summary>
        private bool notifyInventoryStop;

        /// <summary>
        /// Flag to know the NotifyRFSurveyStartEvent event registration status
        /// </summary>
        private bool notifyRFSurveyStart;

        /// <summary>
        /// Flag to know the NotifyRFSurveyStopEvent event registration status
        /// </summary>
        private bool notifyRFSurveyStop;

        /// <summary>
        /// Flag to know the NotifyAccessStartEvent event registration status
        /// </summary>
        private bool notifyAccessStart;

        /// <summary>
        /// Flag to know the NotifyAccessStopEvent event registration status
        /// </summary>
        private bool notifyAccessStop;

        /// <summary>
        /// Flag to know the NotifyReaderDisconnectEvent event registration status
        /// </summary>
        private bool notifyReaderDisconnect;

        /// <summary>
        /// Flag to know the NotifyReaderExceptionEvent event registration status
        /// </summary>
        private bool notifyReaderException;

        /// <summary>
        /// Flag to know the NotifyEASAlarmEvent event registration status
        /// </summary>
        private bool notifyEASAlarm;

        /// <summary>
        /// Flag to know the AttachTagDataWithReadEvent event registration status
        /// </summary>
        private bool attachTagData;

        /// <summary>
        /// Flag to know the AttachRFSurveyDataWithReadEvent event registration status
        /// </summary>
        private bool attachRFSurveyData;

        /// <summary>
        /// Flag to know the NotifyDebugInfoEvent event registration status
        /// </summary>
        private bool notifyDebugInfo;

        /// <summary>
        /// Flag to know the NotifyTemperatureAlarmEvent event registration status
        /// </summary>
        private bool notifyTemperatureAlarm;

        /// <summary>
        /// Reference to rfidApi wrapper class.
        /// </summary>
        private RfidApi4Abstract rfidApi;

        /// <summary>
        /// Pointer to tag data of the tag info class in the upper level of the API
        /// </summary>
        internal IntPtr tagDataStruct;

        /// <summary>
        /// Pointer to RF survey data of the RF survey info class in the upper level of the API
        /// </summary>
        internal IntPtr rfSurveyDataStruct;

        /// <summary>
        /// Flag to know whether UTC clock is supported
        /// </summary>
        private bool utcClockSupported;

        /// <summary>
        /// Handle to the reader.
        /// </summary>
        internal override IntPtr m_hReaderHandle
        {
            get
            {
                // Every reader call in this class passes this handle, so it must be set before
                // Init, because Init already registers the disconnection notification with it.
                return readerHandle;
            }
            set
            {
                readerHandle = value;
            }
        }

        /// <summary>
        /// Reader Name
        /// </summary>
        internal override string m_sHostName
        {
            get
            {
                // Only stored and returned here; HostName reads the same field through this
                // property.
                return hostName;
            }
            set
            {
                hostName = value;
            }
        }

        /// <summary>
        /// ReadNotify event from reader
        /// </summary>
        private event rfid.api.Events.ReadNotifyHandler m_eReadNotify
        {
            // Combines without a lock. The new delegate is built from a snapshot and published
            // only if the field still holds that snapshot; otherwise the loop retries with the
            // value another thread wrote, so no concurrent add is lost. This path takes no
            // readNotifyLock and keeps duplicates, unlike AddReadHandler.
            add
            {
                rfid.api.Events.ReadNotifyHandler previous;
                var current = readNotifyHandler;
                do
                {
                    previous = current;
                    var combined = (rfid.api.Events.ReadNotifyHandler)Delegate.Combine(previous, value);
                    // CompareExchange returns the value it found in the field; when that equals
                    // previous, the swap took place and the loop ends.
                    current = System.Threading.Interlocked.CompareExchange(ref readNotifyHandler, combined, previous);
                }
                while (current != previous);
            }
            // Same retry loop with Delegate.Remove, which drops the last occurrence of value,
            // leaves the list unchanged when value is absent and yields null once the last handler
            // is gone.
            remove
            {
                rfid.api.Events.ReadNotifyHandler previous;
                var current = readNotifyHandler;
                do
                {
                    previous = current;
                    var remaining = (rfid.api.Events.ReadNotifyHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref readNotifyHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// RF survey data ReadNotify event from reader
        /// </summary>
        private event rfid.api.CAPIEvents.RFSurveyReadNotifyHandler m_eRFSurveyNotify
        {
            // Same lock-free combine loop as m_eReadNotify, applied to rfSurveyNotifyHandler.
            add
            {
                rfid.api.CAPIEvents.RFSurveyReadNotifyHandler previous;
                var current = rfSurveyNotifyHandler;
                do
                {
                    previous = current;
                    var combined = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref rfSurveyNotifyHandler, combined, previous);
                }
                while (current != previous);
            }
            // Same lock-free removal loop as m_eReadNotify, applied to rfSurveyNotifyHandler.
            remove
            {
                rfid.api.CAPIEvents.RFSurveyReadNotifyHandler previous;
                var current = rfSurveyNotifyHandler;
                do
                {
                    previous = current;
                    var remaining = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref rfSurveyNotifyHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// StatusNotify event from reader
        /// </summary>
        private event rfid.api.Events.StatusNotifyHandler m_eStatusNotify
        {
            // Same lock-free combine loop as m_eReadNotify, applied to statusNotifyHandler.
            add
            {
                rfid.api.Events.StatusNotifyHandler previous;
                var current = statusNotifyHandler;
                do
                {
                    previous = current;
                    var combined = (rfid.api.Events.StatusNotifyHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref statusNotifyHandler, combined, previous);
                }
                while (current != previous);
            }
            // Same lock-free removal loop as m_eReadNotify, applied to statusNotifyHandler.
            remove
            {
                rfid.api.Events.StatusNotifyHandler previous;
                var current = statusNotifyHandler;
                do
                {
                    previous = current;
                    var remaining = (rfid.api.Events.StatusNotifyHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref statusNotifyHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Instance reference to RfidApi wrapper
        /// </summary>
        internal override RfidApi4Abstract m_rfidApi4Abstract
        {
            get
            {
                // Every native event creation, wait, signal and reader call in this class goes
                // through this wrapper, so it must be set before Init runs.
                return rfidApi;
            }
            set
            {
                rfidApi = value;
            }
        }

        /// <summary>
        /// flag to know whether UTC clock is supported
        /// </summary>
        internal override bool m_IsUTCClockSupported
        {
            get
            {
                // Passed to GetReadTags and GetRFSurveyData on each fetch by the notification
                // thread, so a change applies from the next batch fetched.
                return utcClockSupported;
            }
            set
            {
                utcClockSupported = value;
            }
        }

        #endregion Private Member Data

        /// <summary>
        /// Constructor
        /// </summary>
        internal CAPIEvents()
        {
            // Only the lock objects are made here. The queue, the handle table and the native
            // events are created by Init, so members that use them find them null until Init has
            // run.
            eventHandlesLock = new object();
            eventQueueLock = new object();
            readNotifyLock = new object();
            rfSurveyNotifyLock = new object();
            statusNotifyLock = new object();

        }

        /// <summary>
        /// RFID Connection State
        /// </summary>
        internal override RfidConnectionState RfidConnectionState
        {
            get
            {
                // The notification thread writes connectionState when a disconnection record
                // arrives, and DeregisterNotification reads it to decide whether the reader is
                // still called.
                return connectionState;
            }
            set
            {
                connectionState = value;
            }
        }

        /// <summary>
        /// Initialisations
        /// </summary>
        internal override void Init()
        {
            // Resets the thread flags, counts and collections, then creates the four native events
            // shared by the two threads. The order matters: stopEvent and refreshEvent must exist
            // before the RegisterEvent call at the end, because that call starts the event thread,
            // which puts both into its wait array at once.
            notifyThreadRunning = false;
            eventThreadRunning = false;
            stopRequested = false;
            // eventHandles maps each native handle, as an IntPtr key, to its EventHandle;
            // eventQueue carries boxed RFID_EVENT_TYPE values from the event thread to the
            // notification thread.
            eventHandles = new System.Collections.Hashtable();
            eventQueue = new System.Collections.Queue();
            refreshEvent = IntPtr.Zero;
            stopEvent = IntPtr.Zero;
            notifyThreadStoppedEvent = IntPtr.Zero;
            notifyEvent = IntPtr.Zero;
            readNotifyCount = 0;
            rfSurveyNotifyCount = 0;
            statusNotifyCount = 0;
            // Each of these events is reset by this class after it is signalled: stopEvent in
            // StopEventThreads, refreshEvent and each reader handle in the event thread,
            // notifyEvent in the notification thread, and notifyThreadStoppedEvent after a
            // successful stop wait.
            stopEvent = m_rfidApi4Abstract.rfidUtils_CreateEvent(IntPtr.Zero, 1, 0, null);
            refreshEvent = m_rfidApi4Abstract.rfidUtils_CreateEvent(IntPtr.Zero, 1, 0, null);
            notifyThreadStoppedEvent = m_rfidApi4Abstract.rfidUtils_CreateEvent(IntPtr.Zero, 1, 0, null);
            notifyEvent = m_rfidApi4Abstract.rfidUtils_CreateEvent(IntPtr.Zero, 1, 0, null);
            // notifyBufferFull, notifyEASAlarm, notifyDebugInfo and attachRFSurveyData are not set
            // here and keep their earlier values, which are false on a new instance.
            notifyHandheldTrigger = false;
            notifyGPI = false;
            notifyBufferFullWarning = false;
            notifyAntenna = false;
            notifyInventoryStart = false;
            notifyInventoryStop = false;
            notifyRFSurveyStart = false;
            notifyRFSurveyStop = false;
            notifyAccessStart = false;
            notifyAccessStop = false;
            notifyReaderDisconnect = false;
            notifyReaderException = false;
            notifyTemperatureAlarm = false;
            // Tag data is fetched and attached by default. With this false, the notification
            // thread raises one read event with null tag data per queued item and fetches no tags.
            attachTagData = true;
            tagDataStruct = default(IntPtr);
            tagDataStruct = System.IntPtr.Zero;
            rfSurveyDataStruct = default(IntPtr);
            rfSurveyDataStruct = IntPtr.Zero;
            // Registers a disconnection entry with notifyApplication false, so connectionState
            // follows the reader from the start without raising status events. Going through
            // RegisterEvent's general branch, this also starts both threads;
            // NotifyReaderDisconnectEvent = true later reuses this same entry.
            RegisterEvent(EVENT_TYPE.DISCONNECTION_EVENT, false);
        }

        /// <summary>
        /// Initializes the tag storage pointer
        /// </summary>
        /// <param name="pTagDataStruct">Tag Data Pointer</param>
        internal override void InitTagStorage(ref IntPtr pTagDataStruct)
        {
            // Only the pointer value is kept; the caller's variable is not written back despite
            // the ref parameter.
            tagDataStruct = pTagDataStruct;
        }

        /// <summary>
        /// Initializes the RF survey storage pointer
        /// </summary>
        /// <param name="pRFSurveyDataStruct">RF survey Pointer</param>
        internal override void InitRFSurveyStorage(ref IntPtr pRFSurveyDataStruct)
        {
            // Only the pointer value is kept; the caller's variable is not written back despite
            // the ref parameter.
            rfSurveyDataStruct = pRFSurveyDataStruct;
        }

        /// <summary>
        /// Finalisations
        /// </summary>
        ~CAPIEvents()
        {
        }

        /// <summary>
        /// Hostname
        /// </summary>
        public override String HostName
        {
            get
            {
                return m_sHostName;
            }
        }

        #region VB Compatible Reader Event Functions

        /// <summary>
        /// Method to notify read event
        /// </summary>
        /// <param name="args">Read Event data</param>
        private void NotifyRead(rfid.api.Events.ReadEventArgs args)
        {
            try
            {
                // The handler list is copied under the lock and called outside it, so a subscriber
                // may add or remove a read handler on another thread while it runs. An exception
                // from one subscriber is swallowed and also skips the subscribers after it in the
                // invocation list.
                rfid.api.Events.ReadNotifyHandler handler;
                lock (readNotifyLock)
                {
                    handler = readNotifyHandler;
                }
                // The notification thread always passes a new ReadEventArgs, so args is null only
                // for other callers, and such a call is ignored.
                if (handler != null && args != null)
                {
                    handler(this, args);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To notify rf survey data on read event
        /// </summary>
        /// <param name="args">RF survey data</param>
        private void NotifyRFSurvey(rfid.api.Events.RFSurveyEventArgs args)
        {
            // Unlike NotifyRead, the handlers run while rfSurveyNotifyLock is held, so adding or
            // removing an RF survey handler on another thread waits until every subscriber has
            // returned. A thrown exception ends the call without reaching the remaining
            // subscribers.
            try
            {
                lock (rfSurveyNotifyLock)
                {
                    if (rfSurveyNotifyHandler != null && args != null)
                    {
                        rfSurveyNotifyHandler(this, args);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To notify status data on status event
        /// </summary>
        /// <param name="args">Status data</param>
        private void NotifyStatus(rfid.api.Events.StatusEventArgs args)
        {
            // The handlers run while statusNotifyLock is held, so StatusNotify add or remove on
            // another thread waits for them. C# locks are re-entrant per thread, so a status
            // handler may itself subscribe or unsubscribe on this thread without blocking on this
            // lock. An exception ends the call for the remaining subscribers.
            try
            {
                lock (statusNotifyLock)
                {
                    if (statusNotifyHandler != null && args != null)
                    {
                        statusNotifyHandler(this, args);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To add the ReadEvent Delegate
        /// </summary>
        /// <param name="target">Fills the Read event Delegate</param>
        /// <param name="handler">Read Event Delegate</param>
        private void AddReadHandler(ref rfid.api.Events.ReadNotifyHandler target, rfid.api.Events.ReadNotifyHandler handler)
        {
            // Works on the field passed by ref under readNotifyLock and covers four cases by
            // nullness of target and handler. Example: target holds A; adding A returns at the
            // duplicate check, adding B yields A then B, and adding null removes both A and B,
            // leaving target null.
            lock (readNotifyLock)
            {
                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    target = handler;
                    return;
                }
                if (target != null && handler != null)
                {
                    // Delegate equality compares target object and method, so a new delegate
                    // wrapping the same method on the same instance counts as a duplicate.
                    foreach (rfid.api.Events.ReadNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            return;
                        }
                    }
                    // Combine appends, so handlers run in the order they were first added.
                    target = (rfid.api.Events.ReadNotifyHandler)Delegate.Combine(target, handler);
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        // GetInvocationList returns a separate array, so reassigning target inside
                        // this loop does not disturb the iteration.
                        foreach (rfid.api.Events.ReadNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.Events.ReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To remove the ReadEvent Delegate
        /// </summary>
        /// <param name="target">Fills the Read event Delegate</param>
        /// <param name="handler">Read Event Delegate</param>
        private void RemoveReadHandler(ref rfid.api.Events.ReadNotifyHandler target, rfid.api.Events.ReadNotifyHandler handler)
        {

            // Removes every entry equal to handler, or all entries when handler is null; an absent
            // handler or a null target leaves target unchanged. Example: with A then B, removing B
            // leaves A, and removing null then leaves null.
            lock (readNotifyLock)
            {

                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    return;
                }
                if (target != null && handler != null)
                {
                    foreach (rfid.api.Events.ReadNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            // Since AddReadHandler keeps no duplicates, at most one entry matches
                            // here, but the loop checks them all.
                            target = (rfid.api.Events.ReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                    }
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        foreach (rfid.api.Events.ReadNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.Events.ReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To add the ReadEvent Delegate
        /// </summary>
        /// <param name="target">Fills the RF survey read object</param>
        /// <param name="handler">RF survey read object</param>
        private void AddRFSurveyHandler(ref rfid.api.CAPIEvents.RFSurveyReadNotifyHandler target, rfid.api.CAPIEvents.RFSurveyReadNotifyHandler handler)
        {

            // Same four cases as AddReadHandler, under rfSurveyNotifyLock, for the RF survey
            // delegate.
            lock (rfSurveyNotifyLock)
            {
                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    target = handler;
                    return;
                }
                if (target != null && handler != null)
                {
                    foreach (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            return;
                        }
                    }
                    target = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Combine(target, handler);
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        foreach (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To remove the RFSurveyReadEvent Delegate
        /// </summary>
        /// <param name="target">Fills the RF survey read object</param>
        /// <param name="handler">RF survey read object</param>
        private void RemoveRFSurveyHandler(ref rfid.api.CAPIEvents.RFSurveyReadNotifyHandler target, rfid.api.CAPIEvents.RFSurveyReadNotifyHandler handler)
        {

            // Same rules as RemoveReadHandler, under rfSurveyNotifyLock, for the RF survey
            // delegate.
            lock (rfSurveyNotifyLock)
            {

                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    return;
                }
                if (target != null && handler != null)
                {
                    foreach (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            target = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                    }
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        foreach (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.CAPIEvents.RFSurveyReadNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To add the StatusEvent Delegate
        /// </summary>
        /// <param name="target">Fills the Status Event Delegate</param>
        /// <param name="handler">Status Event Delegate</param>
        private void AddStatusHandler(ref rfid.api.Events.StatusNotifyHandler target, rfid.api.Events.StatusNotifyHandler handler)
        {

            // Same four cases as AddReadHandler, under statusNotifyLock, for the status delegate.
            lock (statusNotifyLock)
            {
                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    target = handler;
                    return;
                }
                if (target != null && handler != null)
                {
                    foreach (rfid.api.Events.StatusNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            return;
                        }
                    }
                    target = (rfid.api.Events.StatusNotifyHandler)Delegate.Combine(target, handler);
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        foreach (rfid.api.Events.StatusNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.Events.StatusNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To remove the StatusEvent Delegate
        /// </summary>
        /// <param name="target">Fills the Status Event Delegate</param>
        /// <param name="handler">Status Event Delegate</param>
        private void RemoveStatusHandler(ref rfid.api.Events.StatusNotifyHandler target, rfid.api.Events.StatusNotifyHandler handler)
        {

            // Same rules as RemoveReadHandler, under statusNotifyLock, for the status delegate.
            lock (statusNotifyLock)
            {

                if (target == null && handler == null)
                {
                    return;
                }
                if (target == null && handler != null)
                {
                    return;
                }
                if (target != null && handler != null)
                {
                    foreach (rfid.api.Events.StatusNotifyHandler existing in target.GetInvocationList())
                    {
                        if (handler == existing)
                        {
                            target = (rfid.api.Events.StatusNotifyHandler)Delegate.Remove(target, existing);
                        }
                    }
                    return;
                }
                else
                {
                    if (target != null && handler == null)
                    {
                        foreach (rfid.api.Events.StatusNotifyHandler existing in target.GetInvocationList())
                        {
                            target = (rfid.api.Events.StatusNotifyHandler)Delegate.Remove(target, existing);
                        }
                        return;
                    }
                }
            }
        }

        #endregion VB Compatible Reader Event Functions

        #region Reader Events

        /// <summary>
        /// Registers and unregisters when the tag data is read by reader 
        /// </summary>
        /// <param name="value"> Delegate Function</param>
        /// <returns>Tag Data</returns>
		public override event rfid.api.Events.ReadNotifyHandler ReadNotify
		{
            // The count tracks add calls, not distinct delegates: AddReadHandler drops a
            // duplicate, yet the count still rises. Example: adding A twice gives one delegate and
            // a count of 2; one removal of A then clears the delegate but keeps the count at 1 and
            // the registration in place.
            add
            {
                AddReadHandler(ref readNotifyHandler, value);
                readNotifyCount++;
                // Only the step from 0 to 1 registers a tag read entry with the reader, so later
                // subscribers share that one registration.
                if (readNotifyCount == 1)
                {
                    RegisterEvent(EVENT_TYPE.TAG_READ_EVENT, true);
                }
            }
            // The count never goes below 0. Each removal that leaves it at 0 calls
            // DeregisterEvent, which also stops both threads when no status or RF survey
            // subscriber is counted; removing while the count is already 0 repeats that call.
            remove
            {
                RemoveReadHandler(ref readNotifyHandler, value);
                if (readNotifyCount > 0)
                    readNotifyCount--;
                if (readNotifyCount == 0)
                {
                    DeregisterEvent(EVENT_TYPE.TAG_READ_EVENT);
                }

            }
        }

        /// <summary>
        /// Registers and unregisters when the status event is reported by reader 
        /// </summary>
        /// <param name="value"> Delegate Function</param>
        /// <returns>Status Data</returns>
		public override event rfid.api.Events.StatusNotifyHandler StatusNotify
		{
            // STATUS_EVENT has no entry of its own: RegisterEvent's general branch registers any
            // enabled entry not yet registered and starts or refreshes the threads. Which status
            // events arrive depends on the Notify properties, not on this subscription.
            add
            {
                AddStatusHandler(ref statusNotifyHandler, value);
                statusNotifyCount++;
                if (statusNotifyCount == 1)
                {
                    RegisterEvent(EVENT_TYPE.STATUS_EVENT, true);
                }
            }
            // The status count follows the same add-call counting as ReadNotify; only a removal
            // that leaves it at 0 reaches DeregisterEvent.
            remove
            {
                RemoveStatusHandler(ref statusNotifyHandler, value);
                if (statusNotifyCount > 0)
                    statusNotifyCount--;
                if (statusNotifyCount == 0)
                {
                    DeregisterEvent(EVENT_TYPE.STATUS_EVENT);
                }
            }
        }

        #endregion Reader Events

        #region Event Notification

        /// <summary>
        /// Common method to register for events
        /// </summary>
        /// <param name="eventType">Event Type enum</param>
        /// <param name="notifyApplication"> Registration flag</param>
        /// <returns>Boolean</returns>
        internal bool RegisterEvent(EVENT_TYPE eventType, bool notifyApplication)
        {
            // Three paths. Tag read and RF survey each create and register a fresh entry on every
            // call, while every other type reuses any table entry of that type and then registers
            // all enabled entries not yet registered. Each call that finishes returns true.
            RFID_EVENT_TYPE rfidEventType;

            if (eventType == EVENT_TYPE.TAG_READ_EVENT)
            {
                rfidEventType = ToRfidEventType(eventType);
                var eventHandle = new Events.EventHandle(m_rfidApi4Abstract);
                eventHandle.eventType = rfidEventType;
                eventHandle.notifyApplication = notifyApplication;
                eventHandle.isEnabled = true;

                // Registration with the reader comes before the table add, so if
                // ResultChecker.ThrowFailure throws, the new entry never reaches the table.
                RegisterNotification(ref eventHandle);
                lock (eventHandlesLock)
                {
                    eventHandles.Add(eventHandle.handle, eventHandle);
                }
                // ReadNotify's add raises the count before calling here, so on that path the
                // threads are always started or refreshed.
                if (readNotifyCount > 0)
                {
                    StartEventThreads();
                }
            }
            else if (eventType == EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT)
            {
                rfidEventType = ToRfidEventType(eventType);
                var eventHandle = new Events.EventHandle(m_rfidApi4Abstract)
                {
                    eventType = rfidEventType,
                    notifyApplication = notifyApplication,
                    isEnabled = true
                };
                RegisterNotification(ref eventHandle);
                lock (eventHandlesLock)
                {
                    eventHandles.Add(eventHandle.handle, eventHandle);
                }
                // Threads are started or refreshed here only while rfSurveyNotifyCount is above 0.
                if (rfSurveyNotifyCount > 0)
                {
                    StartEventThreads();
                }
            }
            else
            {
                // The whole general branch holds eventHandlesLock, so the event thread cannot
                // rebuild its wait array midway; the inner lock on the same object below re-enters
                // without blocking.
                lock (eventHandlesLock)
                {
                    if (eventType != EVENT_TYPE.STATUS_EVENT)
                    {
                        rfidEventType = ToRfidEventType(eventType);
                        Events.EventHandle eventHandle;
                        var found = false;
                        // Every entry of the type is enabled and given the new notifyApplication;
                        // the loop does not stop at the first match. The changes made through the
                        // cast reach the stored entry itself.
                        foreach (System.Collections.DictionaryEntry entry in eventHandles)
                        {
                            if (((Events.EventHandle)entry.Value).eventType == rfidEventType)
                            {
                                ((Events.EventHandle)entry.Value).isEnabled = true;
                                found = true;
                                eventHandle = (Events.EventHandle)entry.Value;
                                eventHandle.notifyApplication = notifyApplication;
                            }
                        }
                        // A new entry is added unregistered, and the loop below registers it
                        // because it is enabled. Example: the first NotifyGPIEvent = true adds a
                        // GPI entry here, the loop registers it, and StartEventThreads makes the
                        // running event thread rebuild its wait array to include it.
                        if (!found)
                        {
                            eventHandle = new Events.EventHandle(m_rfidApi4Abstract);
                            eventHandle.eventType = rfidEventType;
                            eventHandle.notifyApplication = notifyApplication;
                            eventHandle.isEnabled = true;
                            lock (eventHandlesLock)
                            {
                                eventHandles.Add(eventHandle.handle, eventHandle);
                            }
                        }
                    }
                    // For STATUS_EVENT this is the only work: any entry that is enabled but not
                    // registered, such as one added by an earlier call whose registration did not
                    // finish, is registered now.
                    if (eventHandles.Count > 0)
                    {
                        foreach (System.Collections.DictionaryEntry entry in eventHandles)
                        {
                            if (!((Events.EventHandle)entry.Value).isRegistered && ((Events.EventHandle)entry.Value).isEnabled)
                            {
                                var activeHandle = (Events.EventHandle)entry.Value;
                                // RegisterNotification does not change the table, so calling it
                                // during this enumeration is allowed.
                                RegisterNotification(ref activeHandle);
                            }

                        }
                        // Reached on every general call with a non-empty table, whatever the
                        // subscriber counts; with an empty table the threads are left as they are.
                        StartEventThreads();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Common method to unregister for Events
        /// </summary>
        /// <param name="eventType">Event Type enum</param>
        /// <returns>Boolean</returns>
        internal bool DeregisterEvent(EVENT_TYPE eventType)
        {
            // Clears enabled and notifyApplication on the matching entry, unregisters it with the
            // reader, closes its handle and drops it from the table. STATUS_EVENT instead tears
            // down the registered entries once no subscriber is counted. Any exception is
            // swallowed and true is returned in every case.
            try
            {
                RFID_EVENT_TYPE rfidEventType;

                if (eventType == EVENT_TYPE.TAG_READ_EVENT)
                {
                    rfidEventType = ToRfidEventType(eventType);
                    lock (eventHandlesLock)
                    {
                        foreach (System.Collections.DictionaryEntry entry in eventHandles)
                        {

                            // The loop breaks right after DeregisterNotification because that call
                            // removes the entry from the table being enumerated, and a Hashtable
                            // enumerator throws on its next step after the table changes. An entry
                            // found unregistered only has its flags cleared, and the search goes
                            // on.
                            if (((Events.EventHandle)entry.Value).eventType == rfidEventType)
                            {
                                ((Events.EventHandle)entry.Value).notifyApplication = false;
                                ((Events.EventHandle)entry.Value).isEnabled = false;
                                if (((Events.EventHandle)entry.Value).isRegistered)
                                {
                                    var eventHandle = (Events.EventHandle)entry.Value;
                                    DeregisterNotification(ref eventHandle);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (eventType == EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT)
                {
                    // Same handling as the tag read path, applied to the RF survey entry.
                    rfidEventType = ToRfidEventType(eventType);
                    lock (eventHandlesLock)
                    {
                        foreach (System.Collections.DictionaryEntry entry in eventHandles)
                        {
                            if (((Events.EventHandle)entry.Value).eventType == rfidEventType)
                            {
                                ((Events.EventHandle)entry.Value).notifyApplication = false;
                                ((Events.EventHandle)entry.Value).isEnabled = false;
                                if (((Events.EventHandle)entry.Value).isRegistered)
                                {
                                    var eventHandle = (Events.EventHandle)entry.Value;
                                    DeregisterNotification(ref eventHandle);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    lock (eventHandlesLock)
                    {
                        // Unlike the two paths above, the first entry of the type is unregistered
                        // whether or not isRegistered is set, and the loop breaks for the same
                        // table-change reason. Example: NotifyReaderDisconnectEvent = false
                        // removes the disconnection entry Init added, so connectionState stops
                        // following disconnections until the property is set to true again.
                        if (eventType != EVENT_TYPE.STATUS_EVENT)
                        {
                            rfidEventType = ToRfidEventType(eventType);
                            foreach (System.Collections.DictionaryEntry entry in eventHandles)
                            {
                                if (rfidEventType == ((Events.EventHandle)entry.Value).eventType)
                                {
                                    var eventHandle = (Events.EventHandle)entry.Value;
                                    eventHandle.notifyApplication = false;
                                    eventHandle.isEnabled = false;
                                    DeregisterNotification(ref eventHandle);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // While any count is still above 0, removing status interest changes
                            // nothing here: the Notify entries stay registered and keep queuing,
                            // and NotifyStatus just finds no handler.
                            if (statusNotifyCount == 0 && readNotifyCount == 0 && rfSurveyNotifyCount == 0)
                            {
                                lock (eventHandlesLock)
                                {
                                    var enumHashTable = eventHandles.GetEnumerator();
                                    while (enumHashTable.MoveNext())
                                    {
                                        if (((Events.EventHandle)enumHashTable.Value).isRegistered)
                                        {
                                            var eventHandle = (Events.EventHandle)enumHashTable.Value;
                                            DeregisterNotification(ref eventHandle);
                                            // The enumerator is restarted after each removal
                                            // because DeregisterNotification changes the table.
                                            // With no read, RF survey or status subscribers left,
                                            // every registered handle is unregistered here, tag read and
                                            // disconnection handles included.
                                            enumHashTable = eventHandles.GetEnumerator();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This check follows every deregistration, so with no subscriber counted even
                // switching off one Notify property stops both threads, and StopEventThreads, when
                // its stop wait succeeds, then deregisters what remains in the table.
                if (readNotifyCount == 0 && statusNotifyCount == 0 && rfSurveyNotifyCount == 0)
                {
                    StopEventThreads();
                }
                // Wakes the event thread so it rebuilds its wait array without the handles just
                // removed and closed.
                m_rfidApi4Abstract.rfidUtils_SetEvent(refreshEvent);
            }
            catch (System.Exception)
            {

            }
            return true;
        }

        /// <summary>
        /// Register event notification by calling wrapper method
        /// </summary>
        /// <param name="eventHandle"> Event Data </param>
        private void RegisterNotification(ref rfid.api.Events.EventHandle eventHandle)
        {
            // On a non-success result ResultChecker.ThrowFailure is called with the result and the
            // operation name; the handle is marked registered only when that call returns.
            RFIDResults rfResults = m_rfidApi4Abstract.RegisterEventNotification(m_hReaderHandle, eventHandle);
            if (rfResults != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(m_hReaderHandle, "RegisterForNotification", rfResults, true, m_rfidApi4Abstract);
            }
            // isRegistered marks the handle as registered with the reader, not as fired.
            // DeregisterNotification clears it, and CollectActiveHandles waits only on handles
            // that carry it.
            eventHandle.isRegistered = true;
        }

        /// <summary>
        /// Unregister event notification by calling wrapper method
        /// </summary>
        /// <param name="eventHandle"> Event Data </param>
        private void DeregisterNotification(ref rfid.api.Events.EventHandle eventHandle)
        {
            // After CONNECTION_LOST or READER_INITIATED_DISCONNECTION the reader call is skipped
            // while the local cleanup below still runs; after READER_EXCEPTION the reader is still
            // called.
            if (this.connectionState != rfid.api.RfidConnectionState.CONNECTION_LOST && this.connectionState != rfid.api.RfidConnectionState.READER_INITIATED_DISCONNECTION)
            {
                RFIDResults rfResults = m_rfidApi4Abstract.DeregisterEventNotification(m_hReaderHandle, eventHandle);
                if (rfResults != RFIDResults.RFID_API_SUCCESS)
                {
                    ResultChecker.ThrowFailure(m_hReaderHandle, "UnRegisterForNotification", rfResults, true, m_rfidApi4Abstract);
                }
            }
            // Every caller holds eventHandlesLock here, since this removes the entry from the
            // table, and stops enumerating the table right after the call.
            eventHandle.isRegistered = false;
            // Removal uses the native handle as the key, which is why it comes before the handle
            // is closed and zeroed below.
            eventHandles.Remove(eventHandle.handle);
            m_rfidApi4Abstract.rfidUtils_CloseHandle(eventHandle.handle);
            eventHandle.handle = System.IntPtr.Zero;
        }

        /// <summary>
        /// Starts the thread which notifies events
        /// </summary>
        internal void StartEventThreads()
        {
            // A running event thread is told through refreshEvent to rebuild its wait array, which
            // is how newly registered handles start being watched.
            if (!eventThreadRunning)
            {
                new System.Threading.Thread(EventProcessingThread) { IsBackground = true }.Start();
                // Set before the notification thread starts, which matters because that thread's
                // loop runs only while this flag is true.
                eventThreadRunning = true;
            }
            else
            {
                m_rfidApi4Abstract.rfidUtils_SetEvent(refreshEvent);
            }

            if (!notifyThreadRunning)
            {
                // The notification thread is started at most once per running period; it clears
                // notifyThreadRunning itself when it exits.
                new System.Threading.Thread(NotificationThread) { IsBackground = true }.Start();
                notifyThreadRunning = true;
            }
        }

        /// <summary>
        /// Un registers the events which was registered earlier and stops the Event Notification Thread
        /// </summary>
        internal void StopEventThreads()
        {
            // Sets stopEvent, which sits at index 0 of both threads' wait arrays, so each thread
            // sets stopRequested and leaves its loop. The notification thread sets
            // notifyThreadStoppedEvent only after the event thread has also exited, so a 0 result
            // from the wait, which this code treats as signalled, means both are gone.
            try
            {
                if (eventThreadRunning || notifyThreadRunning)
                {
                    m_rfidApi4Abstract.rfidUtils_SetEvent(stopEvent);
                    System.Threading.Thread.Sleep(200);
                    // StopWaitTimeout, 0x7A120 or 500000, bounds this wait. Only on a 0 result are
                    // the counts zeroed and the entries unregistered; on any other result they
                    // stay as they were and only stopEvent is reset.
                    if (m_rfidApi4Abstract.rfidUtils_WaitForSingleObject(notifyThreadStoppedEvent, StopWaitTimeout) == 0)
                    {
                        m_rfidApi4Abstract.rfidUtils_ResetEvent(notifyThreadStoppedEvent);
                        // Each count is zeroed before its DeregisterEvent call, so by the
                        // STATUS_EVENT call all three are 0 and every registered entry is
                        // unregistered. The StopEventThreads call nested in each DeregisterEvent
                        // does nothing, because both running flags were cleared before
                        // notifyThreadStoppedEvent was set. The delegate lists themselves are left
                        // attached.
                        readNotifyCount = 0;
                        DeregisterEvent(EVENT_TYPE.TAG_READ_EVENT);
                        rfSurveyNotifyCount = 0;
                        DeregisterEvent(EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT);
                        statusNotifyCount = 0;
                        DeregisterEvent(EVENT_TYPE.STATUS_EVENT);
                    }
                    // Reset last so that the next pair of threads does not find stopEvent set and
                    // stop at once.
                    m_rfidApi4Abstract.rfidUtils_ResetEvent(stopEvent);
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Thread which listens to all the events which are active and notifies them.
        /// </summary>
        private void EventProcessingThread()
        {
            // Producer side of the queue. The wait array is built once, then rebuilt only when
            // refreshEvent fires; slot 0 is stopEvent, slot 1 is refreshEvent, and each later slot
            // maps back through eventHandles to an event type.
            try
            {
                IntPtr[] hHandles = null;
                uint signaled = 0;
                uint iHandles = 0;

                while (!stopRequested)
                {
                    lock (eventHandlesLock)
                    {
                        // hHandles is null only on the first pass. refreshEvent is reset before,
                        // not after, the array is built, so any refresh signalled after the reset
                        // still wakes the wait below and causes another rebuild.
                        if (hHandles == null)
                        {
                            m_rfidApi4Abstract.rfidUtils_ResetEvent(refreshEvent);
                            hHandles = CollectActiveHandles(hHandles, ref iHandles);
                        }
                    }

                    // Only the first iHandles slots are waited on; the array may be longer, with
                    // trailing zero slots. A result at or above the array length is ignored and
                    // the loop waits again.
                    signaled = m_rfidApi4Abstract.rfidUtils_WaitForMultipleObjects(iHandles, hHandles, false, StopWaitTimeout);
                    if (signaled < hHandles.Length)
                    {
                        // 0 and 1 are the two control events; any higher value is the slot of a
                        // signalled reader handle.
                        switch (signaled)
                        {
                            case 0:
                                // stopEvent stays set until StopEventThreads resets it, so both
                                // threads see it and each sets stopRequested on its own.
                                stopRequested = true;
                                break;
                            case 1:
                                // A rebuild picks up entries registered or removed since the last
                                // build; an entry in the table but not registered is left out.
                                m_rfidApi4Abstract.rfidUtils_ResetEvent(refreshEvent);
                                lock (eventHandlesLock)
                                {
                                    hHandles = CollectActiveHandles(hHandles, ref iHandles);
                                }
                                break;
                            default:
                                lock (eventQueueLock)
                                {
                                    lock (eventHandlesLock)
                                    {
                                        try
                                        {
                                            // A handle removed from the table after the array was
                                            // built makes this lookup null, and the resulting
                                            // exception is swallowed, so nothing is queued for it.
                                            // Several signals of one handle before its reset below
                                            // give a single queued item.
                                            var eventHandle = (Events.EventHandle)eventHandles[hHandles[signaled]];
                                            eventQueue.Enqueue(eventHandle.eventType);
                                            m_rfidApi4Abstract.rfidUtils_SetEvent(notifyEvent);
                                        }
                                        catch (System.Exception)
                                        {

                                        }
                                    }
                                }
                                m_rfidApi4Abstract.rfidUtils_ResetEvent(hHandles[signaled]);
                                break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Cleared on every exit, including an exception; the notification thread waits for
                // this before it signals notifyThreadStoppedEvent.
                eventThreadRunning = false;
            }
        }

        /// <summary>
        /// Collects the active Event Handles
        /// </summary>
        /// <param name="handles">Event Handles IntPtr Array</param>
        /// <param name="count">Number of handles returned</param>
        /// <returns>Active Event Handles</returns>
        private IntPtr[] CollectActiveHandles(IntPtr[] handles, ref uint count) 
        {
            // The array is sized for every table entry plus stopEvent and refreshEvent, but only
            // registered (isRegistered) handles are copied, and count tells the wait how many slots
            // hold handles. Example: 3 entries with 2 registered give an array of 5 and a count of
            // 4, with the last slot left as IntPtr.Zero. The array passed in is never reused.
            // Callers hold eventHandlesLock while this walks the table.
            handles = new IntPtr[eventHandles.Count + 2];
            // stopEvent must stay at slot 0 and refreshEvent at slot 1, because the event thread's
            // switch treats those indexes as stop and rebuild.
            handles[0] = stopEvent;
            handles[1] = refreshEvent;
            count = 2;
            foreach (System.Collections.DictionaryEntry entry in eventHandles)
            {
                if (((Events.EventHandle)entry.Value).isRegistered)
                {
                    handles[count] = ((Events.EventHandle)entry.Value).handle;
                    count++;
                }
            }
            return handles;
        }


        /// <summary>
        /// Thread to notify each event by raising particular events.
        /// </summary>
        private void NotificationThread()
        {
            // Consumer side: waits on stopEvent, slot 0, and notifyEvent, slot 1, and on each wake
            // drains the whole queue. Every subscriber callback runs on this thread one at a time,
            // so a slow handler delays all later events of every type.
            try
            {
                var waitHandles = new IntPtr[2];
                waitHandles[0] = stopEvent;
                waitHandles[1] = notifyEvent;

                // The loop also ends once the event thread has exited, since nothing else fills
                // the queue; both conditions are checked only after a wait returns.
                while (!stopRequested && eventThreadRunning)
                {
                    var signaled = m_rfidApi4Abstract.rfidUtils_WaitForMultipleObjects((uint)waitHandles.Length, waitHandles, false, 0xFFFFFFFF);
                    if (signaled < waitHandles.Length)
                    {
                        // Stopping takes priority: the queue is left undrained and the loop exits
                        // on its next check.
                        if (signaled == 0)
                        {
                            stopRequested = true;
                            continue;
                        }

                        // notifyEvent is cleared before the queue is drained. The event thread
                        // sets it again for each new item.
                        m_rfidApi4Abstract.rfidUtils_ResetEvent(notifyEvent);

                        // Count is read outside eventQueueLock; only this thread dequeues, so a
                        // count above 0 still holds when the Dequeue below runs.
                        while (eventQueue.Count > 0)
                        {
                            RFID_EVENT_TYPE rfidEventType;

                            lock (eventQueueLock)
                            {
                                rfidEventType = (RFID_EVENT_TYPE)eventQueue.Dequeue();
                            }

                            // An RFID_EVENT_TYPE value with no case below is dequeued and dropped
                            // without raising any event.
                            switch (rfidEventType)
                            {
                                case RFID_EVENT_TYPE.TAG_READ_EVENT:

                                    {
                                        if (attachTagData)
                                        {
                                            TagData[] tags = null;
                                            // Tags are fetched in batches until GetReadTags
                                            // returns null, so one queued item covers every tag
                                            // available until then, and each tag is raised with
                                            // its own ReadEventArgs.
                                            while ((tags = m_rfidApi4Abstract.GetReadTags(m_hReaderHandle, 100, m_IsUTCClockSupported)) != null)
                                            {
                                                for (int index = 0; index < tags.Length; index++)
                                                {
                                                    rfid.api.Events.ReadEventData readData = new Events.ReadEventData(tags[index]);
                                                    NotifyRead(new rfid.api.Events.ReadEventArgs(readData));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without attached data, subscribers get one event per
                                            // queued item with null tag data, and no tags are
                                            // fetched here.
                                            NotifyRead(new rfid.api.Events.ReadEventArgs(new rfid.api.Events.ReadEventData(null)));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT:

                                    {
                                        if (attachRFSurveyData)
                                        {
                                            RFSurveyData[] surveyData = null;
                                            // Same batching as tag reads, until GetRFSurveyData
                                            // returns null, with one RFSurveyEventArgs per record.
                                            while ((surveyData = m_rfidApi4Abstract.GetRFSurveyData(m_hReaderHandle, 100, m_IsUTCClockSupported)) != null)
                                            {
                                                for (int index = 0; index < surveyData.Length; index++)
                                                {
                                                    var surveyEventData = new Events.RFSurveyEventData(surveyData[index]);
                                                    NotifyRFSurvey(new Events.RFSurveyEventArgs(surveyEventData));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without attached survey data, one event with null
                                            // data is raised per queued item; attachRFSurveyData
                                            // starts false on a new instance, so this is the
                                            // default path.
                                            NotifyRFSurvey(new Events.RFSurveyEventArgs(new Events.RFSurveyEventData(null)));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.ACCESS_START_EVENT:
                                    {
                                        // Access, buffer, inventory and RF survey start and stop
                                        // events carry no data: each queued item becomes exactly
                                        // one status event with only StatusEventType set.
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.ACCESS_START_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.ACCESS_STOP_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.ANTENNA_EVENT:
                                    {
                                        // Data-bearing status events loop on GetEventData until it
                                        // stops returning success, raising one event per record,
                                        // so one queued item delivers every pending record. A new
                                        // StatusEventData is made on each pass because each record
                                        // is read into it and that object is then handed to
                                        // subscribers.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.ANTENNA_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.AntennaEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.GPI_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // GPI records into GPIEventData.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.GPI_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.GPIEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // trigger records into HandheldTriggerEventData.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.HANDHELD_TRIGGER_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.HandheldTriggerEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.INVENTORY_START_EVENT:
                                    {
                                        // Like access start, one event with no data per queued
                                        // item.
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_START_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                // Note the mapping from RF_SURVEY_START_EVENT to
                                // STATUS_EVENT_TYPE.RFSURVEY_START_EVENT; the stop case below maps
                                // the same way.
                                case RFID_EVENT_TYPE.RF_SURVEY_START_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.RFSURVEY_START_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.RF_SURVEY_STOP_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.RFSURVEY_STOP_EVENT;
                                        NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        break;
                                    }
                                case RFID_EVENT_TYPE.READER_EXCEPTION_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // reader exception records.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.READER_EXCEPTION_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.ReaderExceptionEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                                    {
                                        var statusData = new rfid.api.Events.StatusEventData();
                                        statusData.StatusEventType = STATUS_EVENT_TYPE.DISCONNECTION_EVENT;
                                        // Unlike the looped types, a disconnection record is read
                                        // once per queued item; if that read fails, neither
                                        // connectionState nor any subscriber hears of it.
                                        if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.DisconnectionEventData) == RFIDResults.RFID_API_SUCCESS)
                                        {
                                            var disconnectType = statusData.DisconnectionEventData.DisconnectEventInfo;
                                            // READER_EXCEPTION also changes connectionState but,
                                            // unlike the other two, still lets
                                            // DeregisterNotification call the reader. Any other
                                            // disconnect type leaves connectionState unchanged
                                            // while the event is still raised below.
                                            switch (disconnectType)
                                            {
                                                case DISCONNECTION_EVENT_TYPE.CONNECTION_LOST:
                                                    connectionState = rfid.api.RfidConnectionState.CONNECTION_LOST;
                                                    break;
                                                case DISCONNECTION_EVENT_TYPE.READER_EXCEPTION:
                                                    connectionState = rfid.api.RfidConnectionState.READER_EXCEPTION;
                                                    break;
                                                case DISCONNECTION_EVENT_TYPE.READER_INITIATED_DISCONNECTION:
                                                    connectionState = rfid.api.RfidConnectionState.READER_INITIATED_DISCONNECTION;
                                                    break;
                                            }
                                            // Subscribers hear of a disconnection only through a
                                            // disconnection handle with notifyApplication set. Init
                                            // registers one with pending false, so the event is
                                            // raised only after NotifyReaderDisconnectEvent is set
                                            // to true.
                                            System.Collections.Hashtable handlesSnapshot;
                                            lock (eventHandlesLock)
                                            {
                                                // The table is copied under the lock so subscribers
                                                // run without holding it. One event is raised per
                                                // matching entry, so two disconnection entries with
                                                // notifyApplication set would give two events.
                                                handlesSnapshot = (System.Collections.Hashtable)eventHandles.Clone();
                                            }
                                            foreach (System.Collections.DictionaryEntry entry in handlesSnapshot)
                                            {
                                                if (((Events.EventHandle)entry.Value).eventType == RFID_EVENT_TYPE.DISCONNECTION_EVENT && ((Events.EventHandle)entry.Value).notifyApplication)
                                                {
                                                    NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // EAS alarm records.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.NXP_EAS_ALARM_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.NXPEASAlarmEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.DEBUG_INFO_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // debug info records.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.DEBUG_INFO_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.DebugInfoEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                                case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                                    {
                                        // Same fetch-until-failure loop as antenna events, reading
                                        // temperature alarm records.
                                        while (true)
                                        {
                                            var statusData = new rfid.api.Events.StatusEventData();
                                            statusData.StatusEventType = STATUS_EVENT_TYPE.TEMPERATURE_ALARM_EVENT;
                                            if (m_rfidApi4Abstract.GetEventData(m_hReaderHandle, rfidEventType, statusData.TemperatureAlarmEventData) != RFIDResults.RFID_API_SUCCESS)
                                            {
                                                break;
                                            }
                                            NotifyStatus(new rfid.api.Events.StatusEventArgs(statusData));
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs on every exit. It polls every 100 ms until the event thread has finished
                // before signalling notifyThreadStoppedEvent, so StopEventThreads sees both
                // threads gone when its wait succeeds.
                notifyThreadRunning = false;
                while (eventThreadRunning)
                {
                    System.Threading.Thread.Sleep(100);
                }
                m_rfidApi4Abstract.rfidUtils_SetEvent(notifyThreadStoppedEvent);
                // Cleared only after notifyThreadStoppedEvent is set; a thread pair started before
                // this line would still find stopRequested true and exit at once.
                stopRequested = false;
            }
        }
        #endregion common Events

        #region Reader Events

        /// <summary>
        /// To register/unregister Handheld Trigger event.
        /// </summary>
        public override bool NotifyHandheldTriggerEvent
        {
            get
            {
                // Returns the stored flag; it is not checked against the reader or the table.
                return notifyHandheldTrigger;
            }
            set
            {
                // True reuses or adds the entry for this type and registers it; false removes the
                // entry entirely. The flag is stored after the call, so if RegisterEvent throws it
                // keeps its old value, and it records the last value set rather than the reader's
                // state.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.HANDHELD_TRIGGER_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.HANDHELD_TRIGGER_EVENT);
                }
                notifyHandheldTrigger = value;
            }
        }

        /// <summary>
        /// To register/unregister  GPI event.
        /// </summary>
        public override bool NotifyGPIEvent
        {
            get
            {
                return notifyGPI;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; GPI records are then raised one
                // event each.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.GPI_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.GPI_EVENT);
                }
                notifyGPI = value;
            }
        }

        /// <summary>
        /// To register/unregister  Buffer full warning event.
        /// </summary>
        public override bool NotifyBufferFullWarningEvent
        {
            get
            {
                return notifyBufferFullWarning;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; each warning is raised as one event
                // without data.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                }
                notifyBufferFullWarning = value;
            }
        }

        /// <summary>
        /// To register/unregister  Buffer full event.
        /// </summary>
        public override bool NotifyBufferFullEvent
        {
            get
            {
                return notifyBufferFull;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; each buffer full signal becomes one
                // event without data.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.BUFFER_FULL_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.BUFFER_FULL_EVENT);
                }
                notifyBufferFull = value;
            }
        }

        /// <summary>
        /// To register/unregister  Antenna event.
        /// </summary>
        public override bool NotifyAntennaEvent
        {
            get
            {
                return notifyAntenna;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; antenna records are raised one event
                // each.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.ANTENNA_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.ANTENNA_EVENT);
                }
                notifyAntenna = value;
            }
        }

        /// <summary>
        /// To register/unregister  Inventory start event.
        /// </summary>
        public override bool NotifyInventoryStartEvent
        {
            get
            {
                return notifyInventoryStart;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for inventory start.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.INVENTORY_START_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.INVENTORY_START_EVENT);
                }
                notifyInventoryStart = value;
            }
        }

        /// <summary>
        /// To register/unregister  Inventory stop event.
        /// </summary>
        public override bool NotifyInventoryStopEvent
        {
            get
            {
                return notifyInventoryStop;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for inventory stop.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.INVENTORY_STOP_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.INVENTORY_STOP_EVENT);
                }
                notifyInventoryStop = value;
            }
        }

        /// <summary>
        /// To register/unregister  RF Survey start event.
        /// </summary>
        public override bool NotifyRFSurveyStartEvent
        {
            get
            {
                return notifyRFSurveyStart;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for RF survey start.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.RF_SURVEY_START_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.RF_SURVEY_START_EVENT);
                }
                notifyRFSurveyStart = value;
            }
        }

        /// <summary>
        /// To register/unregister  RF Survey stop event.
        /// </summary>
        public override bool NotifyRFSurveyStopEvent
        {
            get
            {
                return notifyRFSurveyStop;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for RF survey stop.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.RF_SURVEY_STOP_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.RF_SURVEY_STOP_EVENT);
                }
                notifyRFSurveyStop = value;
            }
        }

        /// <summary>
        /// To register/unregister  Access start event.
        /// </summary>
        public override bool NotifyAccessStartEvent
        {
            get
            {
                return notifyAccessStart;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for access start.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.ACCESS_START_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.ACCESS_START_EVENT);
                }
                notifyAccessStart = value;
            }
        }

        /// <summary>
        /// To register/unregister  EAS Alarm event.
        /// </summary>
        public override bool NotifyEASAlarmEvent
        {
            get
            {
                return notifyEASAlarm;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; EAS alarm records are raised one
                // event each.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.NXP_EAS_ALARM_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.NXP_EAS_ALARM_EVENT);
                }
                notifyEASAlarm = value;
            }
        }

        /// <summary>
        /// To register/unregister  Debug Info event.
        /// </summary>
        public override bool NotifyDebugInfoEvent
        {
            get
            {
                return notifyDebugInfo;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; debug info records are raised one
                // event each.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.DEBUG_INFO_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.DEBUG_INFO_EVENT);
                }
                notifyDebugInfo = value;
            }
        }

        /// <summary>
        /// To register/unregister  Access stop event.
        /// </summary>
        public override bool NotifyAccessStopEvent
        {
            get
            {
                return notifyAccessStop;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent, for access stop.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.ACCESS_STOP_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.ACCESS_STOP_EVENT);
                }
                notifyAccessStop = value;
            }
        }

        /// <summary>
        /// To register/unregister  Reader Exception event.
        /// </summary>
        public override bool NotifyReaderExceptionEvent
        {
            get
            {
                return notifyReaderException;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; this is separate from the
                // READER_EXCEPTION disconnect type, which arrives through disconnection events.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.READER_EXCEPTION_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.READER_EXCEPTION_EVENT);
                }
                notifyReaderException = value;
            }
        }

        /// <summary>
        /// To register/unregister  Reader Disconnect event.
        /// </summary>
        public override bool NotifyReaderDisconnectEvent
        {
            get
            {
                return notifyReaderDisconnect;
            }
            set
            {
                // True reuses the entry Init registered and only sets its notifyApplication, so
                // subscribers start hearing of disconnections. False removes that entry, after
                // which connectionState no longer follows disconnections either.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.DISCONNECTION_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.DISCONNECTION_EVENT);
                }
                notifyReaderDisconnect = value;
            }
        }

        /// <summary>
        /// Whether the read tag data is fetched and attached to the read event
        /// </summary>
        public override bool AttachTagDataWithReadEvent
        {
            get
            {
                return attachTagData;
            }
            set
            {
                // Read by the notification thread on each tag read item, so a change applies from
                // the next queued item; it does not change any registration.
                attachTagData = value;
            }
        }

        /// <summary>
        /// Status of subscribing the RF survey read event
        /// </summary>
        public override bool AttachRFSurveyDataWithReadEvent
        {
            get
            {
                return attachRFSurveyData;
            }
            set
            {
                // Read by the notification thread on each RF survey item, so a change applies from
                // the next queued item.
                attachRFSurveyData = value;
            }
        }

        /// <summary>
        /// To register/unregister  Temperature alarm event
        /// </summary>
        public override bool NotifyTemperatureAlarmEvent
        {
            get
            {
                return notifyTemperatureAlarm;
            }
            set
            {
                // Same pattern as NotifyHandheldTriggerEvent; temperature alarm records are raised
                // one event each.
                if (value == true)
                {
                    RegisterEvent(EVENT_TYPE.TEMPERATURE_ALARM_EVENT, true);
                }
                else
                {
                    DeregisterEvent(EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                }
                notifyTemperatureAlarm = value;
            }
        }

        #endregion Reader Events

        /// <summary>
        /// Associate the Reader Events with the internal event IDs.
        /// </summary>
        /// <param name="eventType"> Event Types</param>
        /// <returns>Event ID</returns>
        internal RFID_EVENT_TYPE ToRfidEventType(EVENT_TYPE eventType)
        {
            // A one-to-one mapping by name. TAG_READ_EVENT and any value not listed fall to the
            // default TAG_READ_EVENT; RegisterEvent and DeregisterEvent never pass STATUS_EVENT
            // here.
            switch (eventType)
            {
                case EVENT_TYPE.ACCESS_START_EVENT:
                    return RFID_EVENT_TYPE.ACCESS_START_EVENT;
                case EVENT_TYPE.ACCESS_STOP_EVENT:
                    return RFID_EVENT_TYPE.ACCESS_STOP_EVENT;
                case EVENT_TYPE.ANTENNA_EVENT:
                    return RFID_EVENT_TYPE.ANTENNA_EVENT;
                case EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                    return RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                case EVENT_TYPE.BUFFER_FULL_EVENT:
                    return RFID_EVENT_TYPE.BUFFER_FULL_EVENT;
                case EVENT_TYPE.GPI_EVENT:
                    return RFID_EVENT_TYPE.GPI_EVENT;
                case EVENT_TYPE.INVENTORY_START_EVENT:
                    return RFID_EVENT_TYPE.INVENTORY_START_EVENT;
                case EVENT_TYPE.INVENTORY_STOP_EVENT:
                    return RFID_EVENT_TYPE.INVENTORY_STOP_EVENT;
                case EVENT_TYPE.DISCONNECTION_EVENT:
                    return RFID_EVENT_TYPE.DISCONNECTION_EVENT;
                case EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                    return RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT;
                case EVENT_TYPE.DEBUG_INFO_EVENT:
                    return RFID_EVENT_TYPE.DEBUG_INFO_EVENT;
                case EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                    return RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT;
                case EVENT_TYPE.READER_EXCEPTION_EVENT:
                    return RFID_EVENT_TYPE.READER_EXCEPTION_EVENT;
                case EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                    return RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT;
                case EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT:
                    return RFID_EVENT_TYPE.RF_SURVEY_DATA_READ_EVENT;
                case EVENT_TYPE.RF_SURVEY_START_EVENT:
                    return RFID_EVENT_TYPE.RF_SURVEY_START_EVENT;
                case EVENT_TYPE.RF_SURVEY_STOP_EVENT:
                    return RFID_EVENT_TYPE.RF_SURVEY_STOP_EVENT;
                default:
                    return RFID_EVENT_TYPE.TAG_READ_EVENT;
            }
        }

        /// <summary>
        /// Close all the events
        /// </summary>
        internal override void Dispose()
        {
            // Stops the threads before closing the events they wait on. Entries in eventHandles
            // are closed only through the deregistration StopEventThreads runs when its stop wait
            // succeeds.
            StopEventThreads();
            if (stopEvent != System.IntPtr.Zero)
            {
                m_rfidApi4Abstract.rfidUtils_CloseHandle(stopEvent);
            }
            if (refreshEvent != System.IntPtr.Zero)
            {
                m_rfidApi4Abstract.rfidUtils_CloseHandle(refreshEvent);
            }
            if (notifyThreadStoppedEvent != System.IntPtr.Zero)
            {
                m_rfidApi4Abstract.rfidUtils_CloseHandle(notifyThreadStoppedEvent);
            }
            if (notifyEvent != System.IntPtr.Zero)
            {
                m_rfidApi4Abstract.rfidUtils_CloseHandle(notifyEvent);
            }
            // Zeroing the fields after closing lets a second Dispose skip the close calls through
            // the checks above.
            refreshEvent = System.IntPtr.Zero;
            stopEvent = System.IntPtr.Zero;
            notifyThreadStoppedEvent = System.IntPtr.Zero;
            notifyEvent = System.IntPtr.Zero;
            tagDataStruct = System.IntPtr.Zero;
            rfSurveyDataStruct = System.IntPtr.Zero;
            this.connectionState = rfid.api.RfidConnectionState.CONNECTION_IDLE;
        }

        /// <summary>
        /// Delegate to notify the RF survey read event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">RF survey event args</param>
		public delegate void RFSurveyReadNotifyHandler(object sender, Events.RFSurveyEventArgs e);
    }
}
