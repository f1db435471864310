/*
 * Immutable event for a primary tool removed from a service order item, listing the affected
 * measurement point ids as an array.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class PrimaryToolUnassignedEvent
    { 
        public PrimaryToolUnassignedEvent(int serviceOrderItemId, int[] measurementPointIds)
        { 
            ServiceOrderItemId = serviceOrderItemId;
            MeasurementPointIds = measurementPointIds;
        }

        public int ServiceOrderItemId { get; }

        public int[] MeasurementPointIds { get; }
    }
}
