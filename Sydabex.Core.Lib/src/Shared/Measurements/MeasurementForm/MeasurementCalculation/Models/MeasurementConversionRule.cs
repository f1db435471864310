namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A conversion rule of a measurement set (nominal, specification, reading, TAR, ...): how a value is converted and then rounded.
    /// </summary>
    public class MeasurementConversionRule
    {
        public ConversionLogic? ConversionLogic { get; set; }
        public string RuleExpression { get; set; }
        public RoundingType? RoundingType { get; set; }
        public RoundingMethod? RoundingMethod { get; set; }
        public string RoundingParameter { get; set; }
        public int? RoundingShift { get; set; }
    }
}
