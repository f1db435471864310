/*
 * Navigation data giving the tolerance popup a reference to the caller's measurement point view
 * model.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EditTolerancePopupViewNavigationModel : BaseNavigationData
    {
        public SpecificationMeasurementPointViewModel SpecificationMeasurementPointViewModel { get; set; }
    }
}
