namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models
{
    /// <summary>
    /// The measurement and the tool a calculation is made for.
    /// </summary>
    public record CalculationContext(int MeasurementId, int ToolId);
}
