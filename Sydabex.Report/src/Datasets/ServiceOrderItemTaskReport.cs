/*
 * Serializable row for one task on a service-order item: charge, nullable time spent and price,
 * hourly flag, as-found and as-left details, name, description, level and custom text, plus the
 * item id it carries.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderItemTaskReport
    {
        public int Id { get; set; }

        public int ServiceOrderItemId { get; set; }

        public decimal? ServiceCharge { get; set; }

        public decimal? TimeSpent { get; set; }

        public bool IsHourly { get; set; }

        public string AsFoundDetails { get; set; }

        public string AsLeftDetails { get; set; }

        public decimal? Price { get; set; }

        public string TaskName { get; set; }

        public string TaskDescription { get; set; }

        public string LevelDescription { get; set; }

        public string CustomTextValue { get; set; }

        [Obsolete("Don't use it anymore")]
        public bool Override { get; set; }
    }
}
