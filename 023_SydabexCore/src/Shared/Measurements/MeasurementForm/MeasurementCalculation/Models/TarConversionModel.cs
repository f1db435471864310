namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// What is needed to convert the test accuracy ratio (TAR) of a measurement with the set's TAR conversion rule.
    /// </summary>
    public class TarConversionModel
    {
        public int AssetId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementSetId { get; set; }
        public int ToolRangeId { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public int ReadingCount { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? ExpectedValue { get; set; }
        public bool UseExpectedValue { get; set; }
        public int? DecimalPlaces { get; set; }
        public int? SignificantFigures { get; set; }
        public MeasurementConversionRule TarConversionRule { get; set; }
    }
}
