using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A tool range that applies to a measurement point, with the range's title, limits and unit.
    /// </summary>
    public class MeasurementPointToolRangeModel
    {
        public int MeasurementPointId { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        public int ToolRangeId { get; set; }
        public string ToolRangeTitle { get; set; }
        public decimal? ToolRangeMin { get; set; }
        public decimal? ToolRangeMax { get; set; }
        public ToolRangeMode ToolRangeMode { get; set; }
        public string UnitOfMeasure { get; set; }
    }
}
