/*
 * Agreement-side keys of one order item: pricing, group, level, asset, product and agreement ids,
 * each of which may be null.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public sealed class OrderItemAgreementView
  {
    public int ServiceOrderItemId { get; set; }
    public int? ServicePricingId { get; set; }
    public int? ServiceGroupId { get; set; }
    public int? ServiceLevelId { get; set; }
    public int? AssetId { get; set; }
    public int? ProductId { get; set; }
    public int? ServiceAgreementId { get; set; }
  }
}
