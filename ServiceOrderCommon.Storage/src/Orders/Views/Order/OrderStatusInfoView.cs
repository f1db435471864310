/*
 * An order's status read in one row with its internal and provider flags.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.Order
{
  public sealed class OrderStatusInfoView
  {
    public ServiceOrderStatus OrderStatus { get; set; }
    public bool IsInternal { get; set; }
    public bool AsProvider { get; set; }
  }
}
