/*
 * Describes one order task with its name, details, timing, optional price and a TaskOrder
 * position. TimeSpent cannot be null, while Price and the start and finish times can.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.OrderTasks
{
    public sealed class OrderTaskView : IQueryView
    {
        public int ServiceOrderTaskId { get; set; }

        public string TaskName { get; set; }

        public string TaskDetails { get; set; }

        public decimal TimeSpent { get; set; }

        public decimal? Price { get; set; }

        public bool IsHourly { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? FinishTime { get; set; }

        public int TaskOrder { get; set; }
    }
}
