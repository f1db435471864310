using System.Threading.Tasks;
using Syncfusion.SfChart.XForms;

namespace Sydabex.Report.Chart.Base
{
    /// <summary>
    /// Represents a SfChart.
    /// </summary>
    public interface IChart
    {
        /// <summary>
        /// Create an image.
        /// </summary>
        /// <param name="imageFormat">The output format choice BMP - 0, JPEG - 1, PNG - 2, GIF - 3.</param>
        /// <returns>The file output as a byte array.</returns>
        Task<byte[]> GenerateImageAsync(ImageFormat imageFormat);
    }
}
