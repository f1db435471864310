/*
 * Navigation data giving a custom field history popup its measurement field model.
 */
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class СustomFieldHistoryPopupViewNavigationModel : BaseNavigationData
    {
        public MeasurementFieldModel Model { get; set; }
    }
}
