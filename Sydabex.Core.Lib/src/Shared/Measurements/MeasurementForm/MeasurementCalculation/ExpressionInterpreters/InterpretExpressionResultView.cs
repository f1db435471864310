namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters
{
    /// <summary>
    /// The outcome of a conversion rule. Evaluated is false when there was no rule (Value is the
    /// value given) or the rule failed (Value is null and EmptyVariables names the parameters
    /// without a value, or holds the formula's error).
    /// </summary>
    public class InterpretExpressionResultView
    {
        public double? Value { get; set; }
        public bool Evaluated { get; set; }
        public int? DecimalPlaces { get; set; }
        public string EmptyVariables { get; set; }
    }
}
