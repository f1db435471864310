/*
 * MediatR notification pairing a tool ID with a service order item ID. Both are plain ints fixed
 * at construction.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public sealed class PrimaryToolSelectedEvent : INotification
    {
        public int ToolId { get; }
        public int ServiceOrderItemId { get; }

        public PrimaryToolSelectedEvent(int toolId, int serviceOrderItemId)
        {
            ToolId = toolId;
            ServiceOrderItemId = serviceOrderItemId;
        }
    }
}
