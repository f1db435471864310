namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    /// <summary>
    /// What is needed to convert the expected value of a measurement point with the set's nominal conversion rule.
    /// </summary>
    public class ExpectedValueConversionModel : BaseConversionModel
    {
        public MeasurementConversionRule ExpectedValueConversionRule { get; set; }
    }
}
