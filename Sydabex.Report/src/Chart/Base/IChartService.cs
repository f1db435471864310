using System.Collections.Generic;
using Sydabex.Report.Chart.Models;
using Syncfusion.SfChart.XForms;

namespace Sydabex.Report.Chart.Base
{
    /// <summary>
    /// Sydabex chart service.
    /// </summary>
    public interface IChartService
    {
        /// <summary>
        /// Create a Sydabex performance chart.
        /// </summary>
        /// <param name="pointModels">List of point model.</param>
        /// <param name="settings">Performance chart settings.</param>
        /// <returns>Chart.</returns>
        SfChart GetInstrumentPerformanceChart(ICollection<MeasurementChartModel> pointModels, PerformanceChartSetting settings);
    }
}
