namespace Zebra.NGE.API
{
    /// <summary>
    /// Inventory stop carries no data beyond its event type.
    /// </summary>
    public class InventoryStopEventData
    {
        internal InventoryStopEventData() { }
    }
}
