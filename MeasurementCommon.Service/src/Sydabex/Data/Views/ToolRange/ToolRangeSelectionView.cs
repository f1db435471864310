using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.ToolRange
{
    /// <summary>
    /// Tool ranges offered for measurement points: single ranges, or range combinations (groups)
    /// when the tools are applicable in range mode.
    /// </summary>
    public sealed class ToolRangeSelectionView
    {
        public ToolApplicationMode ToolApplicationMode { get; set; }
        public List<ToolRangeSelectorView> ToolRangeSelectorViews { get; set; } = new List<ToolRangeSelectorView>();
        public List<ToolRangeSelectorGroupView> ToolRangeSelectorGroupViews { get; set; } = new List<ToolRangeSelectorGroupView>();
    }
}
