/*
 * Names a measurement set and its optional decimal-place and significant-figure precision
 * settings.
 */
namespace Sydabex.Services.Descriptors.Measurements
{
    public class MeasurementSetDescriptor
    {
        public int MeasurementSetId { get; set; }

        public int? DecimalPlaces { get; set; }

        public int? SignificantFigures { get; set; }
    }
}
