/*
 * Navigation data passing the caller's measurement point view model reference, not a copy, to the
 * name-editing popup.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EditMeasurementPointNamePopupViewNavigationModel : BaseNavigationData
    {
        public SpecificationMeasurementPointViewModel SpecificationMeasurementPointViewModel { get; set; }
    }
}
