/*
 * Order item navigation payload that adds a sandbox flag and a measurement batch type.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Mvvm.NavigationModels.Base
{
    public class EnvironmentConditionNavigationModel : BaseOrderItemNavigationData
    {
        public bool IsSandbox { get; set; }

        public MeasurementBatchType BatchType { get; set; }
    }
}
