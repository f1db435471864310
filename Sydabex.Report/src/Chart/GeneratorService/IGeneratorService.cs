using System.Threading.Tasks;
using Sydabex.Report.Chart.Base;
using Syncfusion.SfChart.XForms;

namespace Sydabex.Report.Chart.GeneratorService
{
    /// <summary>
    /// Turns a given chart into image bytes in the chosen format, which lets a chart built by
    /// IChartService be embedded in a report.
    /// </summary>
    public interface IGeneratorService
    {
        /// <summary>
        /// Create an image from chart.
        /// </summary>
        /// <param name="chart">Syncfusion chart.</param>
        /// <param name="imageFormat">The output format choice BMP - 0, JPEG - 1, PNG - 2, GIF - 3.</param>
        /// <returns>The file output as a byte array.</returns>
        Task<byte[]> GenerateImageAsync(SfChart chart, ImageFormat imageFormat);
    }
}
