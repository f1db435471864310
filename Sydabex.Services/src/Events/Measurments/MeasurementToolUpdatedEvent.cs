/*
 * Immutable event wrapping the descriptor of a measurement tool update, so handlers receive the
 * whole descriptor rather than separate fields.
 */
using MeasurementCommon.Service.Descriptors;

namespace Sydabex.Services.Events.Measurments
{
    public class MeasurementToolUpdatedEvent
    {
        public MeasurementToolUpdatedEvent(MeasurementToolUpdateDescriptor measurementToolUpdateDescriptor)
        {
            MeasurementToolUpdateDescriptor = measurementToolUpdateDescriptor;
        }

        public MeasurementToolUpdateDescriptor MeasurementToolUpdateDescriptor { get; }
    }
}
