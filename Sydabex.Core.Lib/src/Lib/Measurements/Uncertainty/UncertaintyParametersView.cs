namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    /// <summary>
    /// What is known of a measurement when the parameters of an uncertainty budget are composed
    /// for it: its point, set and batch, the reference standard, and the measured results.
    /// </summary>
    public class UncertaintyParametersView
    {
        public int UncertaintyBudgetId { get; set; }
        public int MeasurementSetId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementPointId { get; set; }
        public string MeasurementName { get; set; }
        public string MeasurementPointName { get; set; }
        public int AssetId { get; set; }
        public int Readings { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public int? ReferenceStandardToolRangeId { get; set; }
        public double? Mean { get; set; }
        public int MeasurementPointParameterId { get; set; }
        public double? CalculatedExpectedValue { get; set; }
        public double? SD { get; set; }
        public string MuParameters { get; set; }
        public int ParameterId { get; set; }
        public int? DecimalPlaces { get; set; }
        public double? Range { get; set; }
        public double? Delta { get; set; }
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }
    }
}
