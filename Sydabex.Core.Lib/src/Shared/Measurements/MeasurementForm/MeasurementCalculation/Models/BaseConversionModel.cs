namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// What every conversion of a measurement point needs to gather its rounding rules and
    /// parameters: the point, its set, batch and asset, the reference tool and its range, and
    /// how the readings are entered.
    /// </summary>
    public class BaseConversionModel
    {
        public int AssetId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementSetId { get; set; }
        public int ToolRangeId { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public int ReadingCount { get; set; }
    }
}
