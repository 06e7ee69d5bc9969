/*
 * Wraps one NGE event with either a status or a read payload and raises it to subscribers. The
 * raise methods invoke handlers synchronously and do nothing when none are attached.
 */
using System;
using rfid.api;
using Zebra.NGE.API;

internal class ReaderEvent
{
	public NGE_EVENT_TYPE EventType;

	public StatusEventArgs StatusEventArgs;

	public ReadEventArgs ReadEventArgs;

	public event EventHandler<StatusEventArgs> StatusNotify;

	public event EventHandler<ReadEventArgs> ReadNotify;

	public void OnStatusNotify(StatusEventArgs e)
	{
		if (this.StatusNotify != null)
		{
			this.StatusNotify(this, e);
		}
	}

	public void OnReadNotify(ReadEventArgs e)
	{
		if (this.ReadNotify != null)
		{
			this.ReadNotify(this, e);
		}
	}

    public ReaderEvent()
    {
    }

    /// <summary>
    /// Each typed constructor sets only its own payload, leaving the other null.
    /// </summary>
    public ReaderEvent(NGE_EVENT_TYPE eventType, StatusEventArgs statusEventArgs)
	{
		this.EventType = eventType;
		this.StatusEventArgs = statusEventArgs;
	}

    public ReaderEvent(NGE_EVENT_TYPE eventType, ReadEventArgs readEventArgs)
    {
		this.EventType = eventType;
		this.ReadEventArgs = readEventArgs;
	}
}
