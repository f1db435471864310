/*
 * Wraps measurement point ids; the constructor keeps the caller's array reference and does not
 * copy it.
 */
namespace Sydabex.Services.Descriptors.Measurements
{
    public class UpdateMeasurementsToolRangeDescriptor
    {
        public int[] MeasurementPointIds { get; set; }

        public UpdateMeasurementsToolRangeDescriptor(int[] measurementPointIds)
        {
            MeasurementPointIds = measurementPointIds;
        }
    }
}
