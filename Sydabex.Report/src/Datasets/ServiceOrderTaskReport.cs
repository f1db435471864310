/*
 * Serializable service-order task line: name, order, details, price and hourly flag, with time
 * spent as a total plus separate hours and minutes that this class does not derive.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderTaskReport
    {
        public string TaskName { get; set; }

        public int TaskOrder { get; set; }

        public string TaskDetails { get; set; }

        public decimal TimeSpent { get; set; }

        public decimal TimeSpentHours { get; set; }

        public decimal TimeSpentMinutes { get; set; }

        public decimal? Price { get; set; }

        public bool IsHourly { get; set; }
    }
}
