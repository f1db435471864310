using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Report.Views;

namespace Sydabex.Report.Interfaces
{
    /// <summary>
    /// Sydabex report.
    /// </summary>
    public interface ISydabexReport
    {
        /// <summary>
        /// Render report by using rdlc file.
        /// </summary>
        /// <param name="rdlcTemplate">Report designer template.</param>
        /// <param name="datasetView">Dataset with source list.</param>
        /// <returns>Report create by Sydabex reporting.</returns>
        Task<byte[]> RenderAsync(byte[] rdlcTemplate, ReportDatasetView datasetView);

        /// <summary>
        /// Render report by using rdlc file.
        /// </summary>
        /// <param name="rdlcTemplate">Report designer template.</param>
        /// <param name="datasetViews">List of dataset with source list.</param>
        /// <returns>Report create by Sydabex reporting.</returns>
        Task<byte[]> RenderAsync(byte[] rdlcTemplate, ICollection<ReportDatasetView> datasetViews);
    }
}
