/*
 * Payload for the measurement point view. It combines the point's data model, the measurement set
 * as both a view model and a data model, and the asset display priority model.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementPointViewNavigationModel : BaseNavigationData
    {
        public MeasurementPointModel MeasurementPointModel { get; set; }

        public MeasurementSetViewModel MeasurementSetViewModel { get; set; }

        public MeasurementSetModel MeasurementSetModel { get; set; }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }
    }
}
