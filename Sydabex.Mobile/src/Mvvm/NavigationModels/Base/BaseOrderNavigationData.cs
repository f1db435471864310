/*
 * Navigation payload base that carries only a service order id, settable after construction.
 */
namespace Sydabex.Mobile.Mvvm.NavigationModels.Base
{
    public class BaseOrderNavigationData : BaseNavigationData
    {
        public int ServiceOrderId { get; set; }
    }
}
