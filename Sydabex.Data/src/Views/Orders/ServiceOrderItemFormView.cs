/*
 * Links an order item to its asset and to an optional completer id and name.
 */
namespace Sydabex.Data.Views.Orders
{
    public class ServiceOrderItemFormView
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetId { get; set; }

        public int? CompletedById { get; set; }

        public string CompletedByName { get; set; }
    }
}
