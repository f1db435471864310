/*
 * Popup payload with a measurement data model and an optional id of the last service measurement
 * batch.
 */
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MuChangePopupViewNavigationModel : BaseNavigationData
    {
        public MeasurementDataModel MeasurementModel { get; set; }

        public int? LastServiceMeasurementBatchId { get; set; }
    }
}
