/*
 * Stores one task line of a service group: its description, time spent, price and hourly flag,
 * plus an integer TaskOrder for sequencing.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ServiceGroupRequest : BaseEntity
    {
        public int ServiceGroupId { get; set; }

        public string TaskDescription { get; set; }

        public decimal TimeSpent { get; set; }

        public decimal Price { get; set; }

        public bool IsHourly { get; set; }

        /// <summary>
        /// Plain int; nothing here keeps values unique or gap-free within a group.
        /// </summary>
        public int TaskOrder { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }
    }
}
