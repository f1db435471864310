/*
 * MediatR notification that wraps one measurement tool update descriptor in a get-only property.
 */
using MediatR;
using MeasurementCommon.Service.Descriptors;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public sealed class MeasurementToolUpdatedEvent : INotification
    {
        public MeasurementToolUpdateDescriptor MeasurementToolUpdateDescriptor { get; }

        public MeasurementToolUpdatedEvent(MeasurementToolUpdateDescriptor measurementToolUpdateDescriptor)
        {
            // Stored as passed, with no null check.
            MeasurementToolUpdateDescriptor = measurementToolUpdateDescriptor;
        }
    }
}
