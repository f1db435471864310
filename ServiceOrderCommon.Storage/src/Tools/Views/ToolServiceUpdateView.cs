/*
 * Row joining an asset service record to its tool, service level and service category, with an
 * optional tool service record id and an optional as-left batch id.
 */
namespace ServiceOrderCommon.Storage.Repositories.Tools.Views
{
  public sealed class ToolServiceUpdateView
  {
    public int AssetServiceRecordId { get; set; }
    public int AssetId { get; set; }
    public int ToolId { get; set; }
    public int ServiceLevelId { get; set; }
    
    public int ServiceCategoryId { get; set; }
    public string ServiceCategoryName { get; set; }

    public int? ToolServiceRecordId { get; set; }
    public int? AsLeftBatchId { get; set; }

    /// <summary>
    /// True when the category id is 1 or the name matches the given text exactly, so either match
    /// is enough; the name check is case-sensitive.
    /// </summary>
    public bool IsCalibrationLevel => ServiceCategoryId == 1 || ServiceCategoryName == "Verification & Calibration";
  }
}
