/*
 * MediatR notification carrying a service order item ID and measurement point IDs. The constructor
 * sets both without validation.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public class ReferenceStandardsDeletedEvent : INotification
    {
        public int ServiceOrderItemId { get; }
        public int[] MeasurementPointIds { get; }

        public ReferenceStandardsDeletedEvent(int serviceOrderItemId, int[] measurementPointIds)
        {
            ServiceOrderItemId = serviceOrderItemId;
            MeasurementPointIds = measurementPointIds;
        }
    }
}
