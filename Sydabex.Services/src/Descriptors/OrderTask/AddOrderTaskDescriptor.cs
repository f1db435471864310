/*
 * Input for adding a task to a service order: name, details, required time spent, optional price
 * and an hourly flag.
 */
namespace Sydabex.Services.Descriptors.OrderTask
{
    public sealed class AddOrderTaskDescriptor
    {
        public int ServiceOrderId { get; set; }
        public string TaskName { get; set; }
        public string TaskDetails { get; set; }
        public decimal TimeSpent { get; set; }
        public decimal? Price { get; set; }
        public bool IsHourly { get; set; }
    }
}
