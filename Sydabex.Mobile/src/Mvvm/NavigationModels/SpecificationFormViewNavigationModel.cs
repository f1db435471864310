/*
 * Order item payload for the specification form, carrying the measurement batch id and the batch
 * type.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SpecificationFormViewNavigationModel : BaseOrderItemNavigationData
    {
        public int MeasurementBatchId { get; set; }

        public MeasurementBatchType BatchType { get; set; }
    }
}
