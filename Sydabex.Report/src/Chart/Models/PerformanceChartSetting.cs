/*
 * Groups size, title, axis titles, grid and legend options for a performance chart. Being a
 * mutable struct, it is copied on assignment and when passed by value, so changing a copy leaves
 * the original unchanged.
 */
namespace Sydabex.Report.Chart.Models
{
    public struct PerformanceChartSetting
    {
        public int ChartWidth { get; set; }

        public int ChartHeight { get; set; }

        public string ChartTitle { get; set; }

        public bool DisplayCellGrid { get; set; }

        public string TitleAxisX { get; set; }

        public string TitleAxisY { get; set; }

        public string PrimaryLegendTitle { get; set; }

        public string PrimaryMultichannelLegendTitle { get; set; }

        public string SecondaryLegendTitle { get; set; }

        public string OtherLegendTitle { get; set; }

        public bool DisplayLegend { get; set; }
    }
}
