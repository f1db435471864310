using System;

using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Storage.Repositories.Schedules.Views
{
  /// <summary>
  /// Due-service row for one asset on one schedule segment, along with that schedule's due-date and
  /// grace-period settings.
  /// </summary>
  public class AssetDueServiceView
  {
    public int AssetId { get; set; }
    public int ScheduleSegmentId { get; set; }
    public int ServiceScheduleId { get; set; }
    public string ScheduleName { get; set; }
    public string SegmentName { get; set; }
    
    public int? ClientVendorId { get; set; }
    /// <summary>
    /// Null when the segment has no next service date.
    /// </summary>
    public DateTime? NextServiceDate { get; set; }
    
    public OriginalDueDateBasedOn OriginalDueDateBasedOn { get; set; }
    public PastDueGracePeriod PastDueGracePeriod { get; set; }

    public int DaysAfterDue { get; set; }
    
    public int? OwnerId { get; set; }

    public int? ClientServicePricingId { get; set; }

    /// <summary>
    /// Marks a segment of the asset's next service group; such a segment is preferred when the due
    /// segment is picked.
    /// </summary>
    public bool IsNextGroup { get; set; }
  }
}
