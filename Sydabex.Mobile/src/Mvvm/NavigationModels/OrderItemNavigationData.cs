/*
 * Order item payload that adds the service order id, a custom order number and item identification
 * text.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderItemNavigationData : BaseOrderItemNavigationData
    {
        public int ServiceOrderId { get; set; }

        public string CustomOrderNumber { get; set; }

        public string ItemIdentification { get; set; }
    }
}
