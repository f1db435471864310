/*
 * Flat row joining an order item to its asset service record, the record's optional schedule
 * segment, the asset, its product, the vendor tag and document fields.
 */
namespace ServiceOrderCommon.Storage.Repositories.Assets.Views
{
  public class AsrItemView
  {
    public int ServiceOrderItemId { get; set; }
    public int AssetServiceRecordId { get; set; }
    public int? ServiceScheduleSegmentId { get; set; }
    public int AssetId { get; set; }
    public string VendorTag { get; set; }
    public int ProductId { get; set; }
    public string AssetDocumentNumber { get; set; }
    public string AssetDocumentSection { get; set; }
  }
}
