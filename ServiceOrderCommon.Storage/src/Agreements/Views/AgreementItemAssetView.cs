/*
 * Flat row linking one agreement item to an optional asset and category.
 */
namespace ServiceOrderCommon.Storage.Repositories.Agreements.Views
{
  public sealed class AgreementItemAssetView
  {
    public int ServiceAgreementItemId { get; set; }
    public int? AssetId { get; set; }
    public int? CategoryId { get; set; }
  }
}
