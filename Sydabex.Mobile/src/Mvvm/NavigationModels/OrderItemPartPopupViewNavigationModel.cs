/*
 * Order item payload that passes a service order item part popup view to the popup.
 */
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderItemPartPopupViewNavigationModel : BaseOrderItemNavigationData
    {
        public ServiceOrderItemPartPopupView ItemPartPopupView { get; set; }
    }
}
