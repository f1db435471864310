/*
 * Adds order, item, category and asset service record ids to the shared asset item view, plus an
 * optional root category and original order item.
 */
using Sydabex.Core.Shared.Models.Assets;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class ServiceOrderAssetView : AssetItemView
  {
    public int ServiceOrderId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public int? RootCategoryId { get; set; }
    public int CategoryId { get; set; }
    public int? OriginalOrderItemId { get; set; }
    public int AssetServiceRecordId { get; set; }
  }
}
