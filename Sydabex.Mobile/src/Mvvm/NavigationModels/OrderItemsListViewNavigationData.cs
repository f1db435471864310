/*
 * Payload carrying a service order id directly, without deriving from the order base class.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderItemsListViewNavigationData : BaseNavigationData
    {
        public int ServiceOrderId { get; set; }
    }
}
