namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model
{
    /// <summary>
    /// The value of one custom field of a measurement point.
    /// </summary>
    public class MeasurementFieldView
    {
        public int? MeasurementPointId { get; set; }
        public string FieldId { get; set; }
        public string Value { get; set; }
    }
}
