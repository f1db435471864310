namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;

    /// <summary>
    /// A named value for the conversion rules of a measurement.
    /// </summary>
    public class MeasurementCalculationParameterView : CalculationParameterView
    {
    }
}
