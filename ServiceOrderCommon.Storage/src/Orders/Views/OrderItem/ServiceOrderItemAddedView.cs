/*
 * Text fields that identify an order item's asset: display part number, serial number, asset tag
 * and equipment id.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public sealed class ServiceOrderItemAddedView
  {
    public string DisplayPartNumber { get; set; }
    public string SerialNumber { get; set; }
    public string AssetTag { get; set; }
    public string EquipmentId { get; set; }
  }
}
