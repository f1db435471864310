/*
 * For one order item, the client, vendor and asset company ids side by side.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class OrderItemCompanyView
  {
    public int ServiceOrderItemId { get; set; }
    public int ClientCompanyId { get; set; }
    public int VendorCompanyId { get; set; }
    public int AssetCompanyId { get; set; }
  }
}
