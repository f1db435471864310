namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One named value a formula may use: a number in Value or, for text types, a text in Text.
    /// </summary>
    public class CalculationParameterView
    {
        public string ParameterName { get; set; }
        public decimal? Value { get; set; }
        public string Text { get; set; }
        public string Unit { get; set; }
        public CustomFieldType ValueType { get; set; } = CustomFieldType.NumericDecimal;
    }
}
