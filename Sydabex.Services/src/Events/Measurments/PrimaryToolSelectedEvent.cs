/*
 * Immutable event naming the tool chosen as primary for one service order item; both ids are plain
 * integers.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class PrimaryToolSelectedEvent
    {
        public PrimaryToolSelectedEvent(int toolId, int serviceOrderItemId)
        {
            ToolId = toolId;
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ToolId { get; }

        public int ServiceOrderItemId { get; }
    }
}
