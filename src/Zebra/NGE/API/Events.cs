namespace Zebra.NGE.API
{
    /// <summary>
    /// The layer's event holder, NGEApi.Events. Events reach callers through NGEApi.GetNGEEvent
    /// and the Get...EventData queues; nothing sets or reads this holder, so it has no members.
    /// </summary>
    public class Events
    {
    }
}
