/*
 * Input for adding a task to a service order item, with as-found and as-left detail text.
 */
namespace Sydabex.Services.Descriptors.OrderItemTask
{
    public class AddOrderItemTaskDescriptor
    {
        public int ServiceOrderItemId { get; set; }
        public string TaskName { get; set; }
        public string AsFoundDetails { get; set; }
        public string AsLeftDetails { get; set; }
    }
}
