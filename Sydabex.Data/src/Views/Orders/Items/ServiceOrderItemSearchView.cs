/*
 * Maps a custom order number to its order and order item ids.
 */
namespace Sydabex.Data.Views.Orders.Items
{
    public class ServiceOrderItemSearchView
    {
        public int ServiceOrderId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public string CustomOrderNumber { get; set; }
    }
}
