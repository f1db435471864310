/*
 * Links an order item to its asset service record, its asset and an optional schedule segment.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class OrderAssetServiceRecordView
  {
    public int AssetServiceRecordId { get; set; }
    public int? ServiceScheduleSegmentId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public int AssetId { get; set; }
  }
}
