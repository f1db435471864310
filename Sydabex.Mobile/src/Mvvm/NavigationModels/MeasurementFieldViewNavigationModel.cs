/*
 * Payload passing a single measurement field model to the measurement field view.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementFieldViewNavigationModel : BaseNavigationData
    {
        public MeasurementFieldModel MeasurementFieldModel { get; set; }
    }
}
