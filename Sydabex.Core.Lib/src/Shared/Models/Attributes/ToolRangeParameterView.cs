/*
 * Ties a measurement point to a tool range and its tool type. Resolution and uncertainty are
 * nullable, so either may be absent.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Models.Attributes
{
    public class ToolRangeParameterView
    {
        public int MeasurementPointId { get; set; }
        public int ToolRangeId { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        public decimal? ToolResolution { get; set; }
        public decimal? ToolUncertainty { get; set; }
    }
}
