/*
 * Holds the service charge, time spent, hourly flag, price and task name for one option on a
 * service order item.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderItemOptionReport
    {
        public int ServiceOrderItemId { get; set; }

        public decimal? ServiceCharge { get; set; }
        public decimal? TimeSpent { get; set; }
        public bool IsHourly { get; set; }
        public decimal? Price { get; set; }
        public string? TaskName { get; set; }
    }
}
