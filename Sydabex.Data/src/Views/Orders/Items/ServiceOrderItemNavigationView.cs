/*
 * Holds an optional order item id with nullable as-found and as-left existence flags.
 */
namespace Sydabex.Data.Views.Orders.Items
{
    public class ServiceOrderItemNavigationView
    {
        public int? OrderItemId { get; set; }

        public bool? AsFoundExist { get; set; }

        public bool? AsLeftExist { get; set; }
    }
}
