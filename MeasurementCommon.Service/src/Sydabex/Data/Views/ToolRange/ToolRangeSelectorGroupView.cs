using System.Collections.Generic;

namespace Sydabex.Data.Views.ToolRange
{
    /// <summary>
    /// One combination of tool ranges for a measurement point.
    /// </summary>
    public sealed class ToolRangeSelectorGroupView
    {
        public int MeasurementPointId { get; set; }
        public List<ToolRangeSelectorView> ToolRangeSelectorViews { get; set; }
    }
}
