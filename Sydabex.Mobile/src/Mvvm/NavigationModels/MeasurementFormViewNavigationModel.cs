/*
 * Order item payload for the measurement form, adding the measurement batch id and its batch type.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementFormViewNavigationModel : BaseOrderItemNavigationData
    {
        public MeasurementBatchType MeasurementBatchType { get; set; }

        public int MeasurementBatchId { get; set; }
    }
}
