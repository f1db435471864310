/*
 * Holds one order-level task, positioned by TaskOrder, with non-nullable TimeSpent, optional start
 * and finish times, an optional price and an hourly flag. No duration is derived from the times.
 */
using System;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderTask : PutBase
    {
        public int ServiceOrderId { get; set; }
        public string TaskName { get; set; }
        public int TaskOrder { get; set; }
        public string TaskDetails { get; set; }
        public decimal TimeSpent { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public decimal? Price { get; set; }
        public bool IsHourly { get; set; }
    }
}
