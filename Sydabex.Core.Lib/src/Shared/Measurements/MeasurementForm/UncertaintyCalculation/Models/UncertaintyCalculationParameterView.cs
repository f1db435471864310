namespace Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;

    /// <summary>
    /// A named value for the component formulas of an uncertainty budget.
    /// </summary>
    public class UncertaintyCalculationParameterView : CalculationParameterView
    {
        public CalculatorParameterType ParameterType { get; set; }
    }
}
