/*
 * Input for updating an existing service order task by id, including its position through
 * TaskOrder, time spent, optional price and hourly flag.
 */
namespace Sydabex.Services.Descriptors.OrderTask
{
    public sealed class UpdateOrderTaskDescriptor
    {
        public int ServiceOrderTaskId { get; set; }
        public string TaskName { get; set; }
        public string TaskDetails { get; set; }
        public decimal TimeSpent { get; set; }
        public int TaskOrder { get; set; }
        public decimal? Price { get; set; }
        public bool IsHourly { get; set; }
    }
}
