/*
 * Payload for the measurement view. MeasurementPointModel holds a point view model, not a data
 * model, and sits alongside the measurement model.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementViewNavigationModel : BaseNavigationData
    {
        public MeasurementModel MeasurementModel { get; set; }

        public MeasurementPointViewModel MeasurementPointModel { get; set; }
    }
}
