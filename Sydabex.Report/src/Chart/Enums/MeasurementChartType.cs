using System;

namespace Sydabex.Report.Chart.Enums
{
    /// <summary>
    /// Type of measurement chart.
    /// </summary>
    public enum MeasurementChartType
    {
        /// <summary>
        /// Only one chart type is defined here.
        /// </summary>
        PerformanceChart,
    }
}
