namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementFieldCalculation.Models
{
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;

    /// <summary>
    /// A named value for the formula of a calculated measurement field.
    /// </summary>
    public class MeasurementFieldCalculationParameterView : CalculationParameterView
    {
    }
}
