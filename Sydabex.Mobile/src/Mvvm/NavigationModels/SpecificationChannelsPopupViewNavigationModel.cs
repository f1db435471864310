/*
 * Popup payload that hands an existing specification measurement point view model to the channels
 * popup.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SpecificationChannelsPopupViewNavigationModel : BaseNavigationData
    {
        public SpecificationMeasurementPointViewModel SpecificationMeasurementPointViewModel { get; set; }
    }
}
