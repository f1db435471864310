namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters
{
    using System.Collections.Generic;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

    /// <summary>
    /// The inputs of the conversion rules of one measurement: its parameters, the values for the
    /// rules' rounding, and the measurement's own results and readings.
    /// </summary>
    public class MeasurementExpressionSetting
    {
        public RoundingTypeParameters RoundingTypeParameters { get; set; }
        public List<MeasurementCalculationParameterView> Parameters { get; set; } = new List<MeasurementCalculationParameterView>();
        public double? CalculatedExpectedValue { get; set; }
        public double? Mean { get; set; }
        public double? StandardDeviation { get; set; }
        public double? Error { get; set; }
        public double?[] Values { get; set; }
    }
}
