namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// What is needed to convert the expected value of a measurement point with the set's nominal conversion rule.
    /// </summary>
    public class ExpectedValueConversionModel
    {
        public int AssetId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementSetId { get; set; }
        public int ToolRangeId { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public int ReadingCount { get; set; }
        public MeasurementConversionRule ExpectedValueConversionRule { get; set; }
    }
}
