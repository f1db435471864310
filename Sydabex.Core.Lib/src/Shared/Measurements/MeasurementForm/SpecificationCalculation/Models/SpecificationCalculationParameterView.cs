namespace Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models
{
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;

    /// <summary>
    /// A named value for the range, tolerance and precision formulas of a specification.
    /// ValueUnit names which part of an input the value is (e.g. its value or its unit).
    /// </summary>
    public class SpecificationCalculationParameterView : CalculationParameterView
    {
        public string ValueUnit { get; set; }
    }
}
