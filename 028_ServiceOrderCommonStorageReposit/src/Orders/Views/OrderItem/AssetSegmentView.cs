using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class AssetSegmentView
  {
    public int AssetId { get; set; }
    public int? ScheduleSegmentId { get; set; }
    public bool IsDeleted { get; set; }
    public int? ServiceOrderItemId { get; set; }

    /// <summary>
    /// Sets only the asset and segment. IsDeleted starts false and ServiceOrderItemId starts null.
    /// </summary>
    public static AssetSegmentView Create(int assetId, int? scheduleSegmentId)
    {
      return new AssetSegmentView()
      {
        AssetId = assetId,
        ScheduleSegmentId = scheduleSegmentId
      };
    }

    /// <summary>
    /// Reads through item.AssetServiceRecord, so that record must be loaded first. A null record
    /// throws here.
    /// </summary>
    public static AssetSegmentView Create(ServiceOrderItem item)
    {
      return new AssetSegmentView()
      {
        AssetId = item.AssetServiceRecord.AssetId,
        ScheduleSegmentId = item.AssetServiceRecord.ServiceScheduleSegmentId
      };
    }
  }
}
