/*
 * Payload for the measurement set view bundling the set model, the measurement batch data model
 * and the asset display priority model, all settable after construction.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementSetViewNavigationModel : BaseNavigationData
    {
        public MeasurementSetModel MeasurementSetModel { get; set; }
        public MeasurementBatchDataModel MeasurementBatchModel { get; set; }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }
    }
}
