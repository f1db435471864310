namespace Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models
{
    /// <summary>
    /// The expanded uncertainty of a budget: the combined standard uncertainty times the coverage
    /// factor, and that value rounded to the budget's significant digits for display.
    /// </summary>
    public class UncertaintyCalculationResult
    {
        public double? ExpandedUncertainty { get; set; }
        public string RoundedExpandedUncertainty { get; set; }
    }
}
