/*
 * Holds one asset record as settable properties on a sealed PutBase subclass with no logic, so
 * readers see exactly what callers assigned.
 */
namespace Sydabex.Sync.Models.Put.Assets;

public sealed class Asset : PutBase
{
    public int SiteId { get; set; }
    public int ProductId { get; set; }
    public string AssetName { get; set; }
    public string AssetDescription { get; set; }
    public string AssetMaker { get; set; }
    public string SerialNumber { get; set; }
    public string AssetTag { get; set; }
    public string AssetUser { get; set; }
    public string EquipmentId { get; set; }
    /// <summary>
    /// Nullable, so an unset creator stays null, while the non-nullable SiteId, ProductId and
    /// ChildrenCount read 0 when never set.
    /// </summary>
    public int? CreatedById { get; set; }
    public int? CreatedByCompanyId { get; set; }
    public Core.Lib.Enums.AssetRecordType RecordType { get; set; }
    public int ChildrenCount { get; set; }
    public Core.Lib.Enums.AssetStatus AssetStatus { get; set; }
}
