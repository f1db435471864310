/*
 * Pairs one order item with one service option id.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.Order
{
  public sealed class ServiceOrderOptionView
  {
    public int ServiceOrderItemId { get; set; }
    public int ServiceOptionId { get; set; }
  }
}
