/*
 * Popup payload that identifies the measurement point by its id alone.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementNotTakenPopupViewNavigationModel : BaseNavigationData
    {
        public int MeasurementPointId { get; set; }
    }
}
