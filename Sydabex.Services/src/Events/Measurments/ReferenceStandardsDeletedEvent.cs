/*
 * Immutable event for reference standards deleted from a service order item, carrying the ids of
 * the measurement points involved.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class ReferenceStandardsDeletedEvent
    {
        public ReferenceStandardsDeletedEvent(int serviceOrderItemId, int[] measurementPointIds)
        {
            ServiceOrderItemId = serviceOrderItemId;
            MeasurementPointIds = measurementPointIds;
        }

        public int ServiceOrderItemId { get; }

        public int[] MeasurementPointIds { get; }
    }
}
