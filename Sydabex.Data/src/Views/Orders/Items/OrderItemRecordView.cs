/*
 * Pairs an order item id with its asset service record id.
 */
namespace Sydabex.Data.Views.Orders.Items
{
    public class OrderItemRecordView
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetServiceRecordId { get; set; }
    }
}
