namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    /// <summary>
    /// Keyless query type registered with the database context; no member of it is read.
    /// </summary>
    public class ReadingConversionRule
    {
    }
}
