namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One measurement of a batch with its point links and results, to compare linked points in
    /// the set's point order.
    /// </summary>
    public class MeasurementSetParameterView
    {
        public int MeasurementSetId { get; set; }
        public string MeasurementSetName { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementId { get; set; }
        public int? LinkedMeasurementPointId { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        public HysteresisPoint HysteresisPoint { get; set; }
        public decimal? Nominal { get; set; }
        public double? Mean { get; set; }
        public double? Sd { get; set; }
        public double? Error { get; set; }
        public double? Delta { get; set; }
        public double? Range { get; set; }
        public decimal? Hysteresis { get; set; }
    }
}
