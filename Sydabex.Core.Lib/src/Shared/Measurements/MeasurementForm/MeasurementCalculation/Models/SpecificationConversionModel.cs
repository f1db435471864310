namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    /// <summary>
    /// What is needed to convert the calculated expected value and the specification limits of a measurement point with the set's conversion rules.
    /// </summary>
    public class SpecificationConversionModel : BaseConversionModel
    {
        public bool UseExpectedValue { get; set; }
        public int? DecimalPlaces { get; set; }
        public MeasurementConversionRule CalculatedExpectedValueConversionRule { get; set; }
        public MeasurementConversionRule SpecificationConversionRule { get; set; }
    }
}
