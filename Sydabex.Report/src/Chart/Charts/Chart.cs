using System;
using System.IO;
using System.Threading.Tasks;
using Sydabex.Report.Chart.Base;
using Syncfusion.SfChart.XForms;

namespace Sydabex.Report.Chart.Charts
{
    /// <summary>
    /// Represents a SfChart.
    /// </summary>
    public class Chart : SfChart, IChart
    {
        /// <summary>
        /// Create an image.
        /// </summary>
        /// <param name="imageFormat">The output format choice BMP - 0, JPEG - 1, PNG - 2, GIF - 3.</param>
        /// <returns>The file output as a byte array.</returns>
        public async Task<byte[]> GenerateImageAsync(ImageFormat imageFormat)
        {
            // GetStreamAsync comes from the SfChart base; the returned stream is copied once into
            // memory and is not disposed here.
            Stream stream = await GetStreamAsync();
            using (MemoryStream ms = new MemoryStream())
            {
                // Render chart as image and return image as byte array
                stream.CopyTo(ms);
                // ToArray copies the buffer, so the returned bytes stay valid after the
                // MemoryStream is disposed.
                return ms.ToArray();
            }
        }
    }
}
