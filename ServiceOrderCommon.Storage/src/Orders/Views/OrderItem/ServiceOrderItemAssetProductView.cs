/*
 * Minimal row tying an order item to its asset and product.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class ServiceOrderItemAssetProductView
  {
    public int ServiceOrderItemId { get; set; }
    public int AssetId { get; set; }
    public int ProductId { get; set; }
  }
}
