/*
 * The asset of an order item with the client and asset company ids, the order and client vendor
 * ids, and optional standard, service group and service level ids.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class OrderItemAssetView
  {
    public int AssetId { get; set; }
    public int ClientCompanyId { get; set; }
    public int ProductId { get; set; }
    public int AssetCompanyId { get; set; }
    public int ServiceOrderId { get; set; }
    public int ClientVendorId { get; set; }
    public int? StandardId { get; set; }
    public int? ServiceGroupId { get; set; }
    public int? ServiceLevelId { get; set; }
  }
}
