/*
 * Flat, data-only record of one selectable tool range: the point and parameter it is offered for,
 * its tool, title, bounds, mode, resolution, unit and conversion group.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.ToolRange
{
    /// <summary>
    /// A tool range that can be selected for a measurement point.
    /// </summary>
    public sealed class ToolRangeSelectorView
    {
        public int MeasurementPointId { get; set; }
        public int ParameterId { get; set; }
        public string RangeTitle { get; set; }
        public int ToolRangeId { get; set; }
        public int ToolId { get; set; }
        public decimal? Resolution { get; set; }
        public ToolRangeMode RangeMode { get; set; }
        public decimal? RangeMax { get; set; }
        public decimal? RangeMin { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public string UnitOfMeasure { get; set; }
        public string ConversionGroup { get; set; }
    }
}
