namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    /// <summary>
    /// A calibration and measurement capability (CMC) row of a parameter: its value, comment, the expression that computes it and the clarification that decides whether it applies.
    /// </summary>
    public class CmcView
    {
        public int MeasurementSetId { get; set; }
        public double? CmcValue { get; set; }
        public string CmcComment { get; set; }
        public string CmcExpression { get; set; }
        public string CmcClarification { get; set; }
    }
}
