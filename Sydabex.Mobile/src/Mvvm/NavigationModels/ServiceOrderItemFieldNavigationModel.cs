/*
 * Payload passing a single service order item field model to its target view.
 */
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ServiceOrderItemFieldNavigationModel : BaseNavigationData
    {
        public ServiceOrderItemFieldModel ServiceOrderItemFieldModel { get; set; }
    }
}
