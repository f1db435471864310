namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Shipment state of an order.
    /// </summary>
    public enum ShipmentStatus
    {
        NotShipped = 0,
        ShipmentNotSent = NotShipped,
        NA = 1,
        BackOrder = 2,
        FullyShipped = 3,
        FullyDelivered = 4
    }
}
