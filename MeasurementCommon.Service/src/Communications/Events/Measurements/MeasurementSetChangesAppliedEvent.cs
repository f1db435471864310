/*
 * MediatR notification holding only a service order item ID, assigned in the constructor and
 * read-only afterward.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public sealed class MeasurementSetChangesAppliedEvent : INotification
    {
        public int ServiceOrderItemId { get; }

        public MeasurementSetChangesAppliedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }
    }
}
