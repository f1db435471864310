/*
 * Environment condition payload that also carries the measurement batch id.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SandboxConditionNavigationModel : EnvironmentConditionNavigationModel
    {
        public int MeasurementBatchId { get; set; }
    }
}
