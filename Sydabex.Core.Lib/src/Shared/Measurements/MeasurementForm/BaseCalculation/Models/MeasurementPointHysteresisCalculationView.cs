namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models
{
    /// <summary>
    /// The mean of one channel of a point, to work out the hysteresis against a linked point.
    /// </summary>
    public class MeasurementPointHysteresisCalculationView
    {
        public int MeasurementPointId { get; set; }
        public int? Channel { get; set; }
        public double? Mean { get; set; }
    }
}
