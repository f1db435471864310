using Sydabex.Report.Chart.Enums;

namespace Sydabex.Report.Chart
{
    /// <summary>
    /// Chart kinds as the integer the MeasurementChartReport dataset stores in its ChartType column.
    /// </summary>
    public static class ChartType
    {
        public const int Performance = (int)MeasurementChartType.PerformanceChart;
    }
}
