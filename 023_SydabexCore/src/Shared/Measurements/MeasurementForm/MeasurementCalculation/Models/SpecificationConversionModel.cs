namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// What is needed to convert the calculated expected value and the specification limits of a measurement point with the set's conversion rules.
    /// </summary>
    public class SpecificationConversionModel
    {
        public int AssetId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementSetId { get; set; }
        public bool UseExpectedValue { get; set; }
        public int ToolRangeId { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public int ReadingCount { get; set; }
        public int? DecimalPlaces { get; set; }
        public MeasurementConversionRule CalculatedExpectedValueConversionRule { get; set; }
        public MeasurementConversionRule SpecificationConversionRule { get; set; }
    }
}
