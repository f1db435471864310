/*
 * MediatR notification naming a service order item and an array of measurement point IDs.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public class PrimaryToolUnassignedEvent : INotification
    {
        public PrimaryToolUnassignedEvent(int serviceOrderItemId, int[] measurementPointIds)
        {
            ServiceOrderItemId = serviceOrderItemId;
            // The array reference is kept as passed and not copied.
            MeasurementPointIds = measurementPointIds;
        }

        public int ServiceOrderItemId { get; }
        public int[] MeasurementPointIds { get; }
    }
}
