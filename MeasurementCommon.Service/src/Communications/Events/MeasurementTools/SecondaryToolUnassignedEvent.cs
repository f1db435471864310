/*
 * MediatR notification holding only a service order item ID, set once by the constructor.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public class SecondaryToolUnassignedEvent : INotification
    {
        public int ServiceOrderItemId { get; }

        public SecondaryToolUnassignedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }
    }
}
