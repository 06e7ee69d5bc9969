namespace Zebra.NGE.API
{
    /// <summary>
    /// Inventory start carries no data beyond its event type.
    /// </summary>
    public class InventoryStartEventData
    {
        internal InventoryStartEventData() { }
    }
}
