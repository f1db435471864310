/*
 * Identifies an order item's asset by display part number, serial number, asset tag and equipment
 * id.
 */
namespace Sydabex.Data.Views.Orders
{
    public sealed class ServiceOrderItemAddedView
    {
        public string DisplayPartNumber { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string EquipmentId { get; set; }
    }
}
