/*
 * Payload that hands an existing measurement point view model, rather than raw data, to the point
 * menu view.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementPointMenuViewNavigationModel : BaseNavigationData
    {
        public MeasurementPointViewModel MeasurementPointViewModel { get; set; }
    }
}
