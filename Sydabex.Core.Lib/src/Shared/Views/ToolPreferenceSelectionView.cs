using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Views
{
    /// <summary>
    /// A tool that a tool preference offers for an asset, with the range, parameter and auto-select role it is preferred for.
    /// </summary>
    public class ToolPreferenceSelectionView
    {
        public int ToolId { get; set; }
        public int? CustodianId { get; set; }
        public decimal? RangeMin { get; set; }
        public decimal? RangeMax { get; set; }
        public int? ParameterId { get; set; }
        public ToolPreferenceAutoSelect AutoSelect { get; set; }
    }
}
