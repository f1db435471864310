/*
 * Immutable event for a tool pre-selected for a service order item; it holds exactly one tool id.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class ToolsPreSelectedEvent
    {
        public ToolsPreSelectedEvent(int toolId, int serviceOrderItemId)
        {
            ToolId = toolId;
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ToolId { get; }

        public int ServiceOrderItemId { get; }
    }
}
