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
    /// Set for an entry that is not to be added to the order.
    /// </summary>
    public bool Skip { get; set; }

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

    /// <summary>
    /// Two views are equal when they name the same asset and segment, whatever their other values.
    /// </summary>
    public override bool Equals(object obj) =>
      obj is AssetSegmentView other && other.AssetId == AssetId && other.ScheduleSegmentId == ScheduleSegmentId;

    public override int GetHashCode() => (AssetId, ScheduleSegmentId).GetHashCode();
  }
}
