/*
 * Event carrying the id of one service order item field, fixed at construction by a get-only
 * property.
 */
namespace Sydabex.Services.Events.OrderItemTasks
{
    public class UpdatedOrderItemFieldValueEvent
    {
        public int ServiceOrderItemFieldId { get; }

        public UpdatedOrderItemFieldValueEvent(int serviceOrderItemFieldId)
        {
            ServiceOrderItemFieldId = serviceOrderItemFieldId;
        }
    }
}
