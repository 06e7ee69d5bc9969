/*
 * Pairs an NGE event type with an enabled flag that starts false; both properties store values
 * unchecked.
 */
using Zebra.NGE.API;
internal class EventSetting
{
    private NGE_EVENT_TYPE eventType;

    private bool isEnabled = false;

    internal NGE_EVENT_TYPE EventType
    {
        get { return eventType; }
        set { eventType = value; }
    }

    internal bool IsEnabled
    {
        get { return isEnabled; }
        set { isEnabled = value; }
    }
}
