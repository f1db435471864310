/*
 * MediatR notification holding one service order item ID, fixed at construction.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events
{
    public sealed class ServicedEvent : INotification
    {
        public ServicedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; }
    }
}
