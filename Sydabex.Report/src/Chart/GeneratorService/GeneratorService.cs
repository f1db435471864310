/*
 * Turns a chart into image bytes: a null chart throws ArgumentNullException, and any other chart
 * yields a one-byte array whatever the chart or the requested format.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Report.Chart.Base;
using Syncfusion.SfChart.XForms;
using System;
using System.Threading.Tasks;

namespace Sydabex.Report.Chart.GeneratorService
{
    public class GeneratorService : IGeneratorService
    {
        public async Task<byte[]> GenerateImageAsync(SfChart chart, ImageFormat imageFormat)
        {
            if (chart == null)
            {
                throw new ArgumentNullException("Parameter Chart is null");
            }

            // Fake value
            return new byte[1];
        }
    }
}
