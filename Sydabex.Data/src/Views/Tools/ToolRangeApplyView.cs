/*
 * Holds an optional tool range resolution and whether a tool range was applied.
 */
namespace Sydabex.Data.Views.Tools
{
    public sealed class ToolRangeApplyView
    {
        public decimal? ToolRangeResolution { get; set; }
        public bool IsToolRangeApplied { get; set; }
    }
}
