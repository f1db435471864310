/*
 * Describes one task on a service order with its name, order, details, time spent, optional start
 * and finish times, price and hourly flag, plus a version array and a UTC update time.
 */
using System;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class ServiceOrderTask : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public int        ServiceOrderId     { get; set; }
        public string     TaskName           { get; set; }
        public int        TaskOrder          { get; set; }
        public string     TaskDetails        { get; set; }
        /// <summary>
        /// TimeSpent is a non-nullable decimal that reads 0 when unset and is not derived from
        /// StartTime and FinishTime here.
        /// </summary>
        public decimal    TimeSpent          { get; set; }
        public DateTime?  StartTime          { get; set; }
        public DateTime?  FinishTime         { get; set; }
        public decimal?   Price              { get; set; }
        public bool       IsHourly           { get; set; }

        /*hidden*/
        public byte[]     DataVersion        { get; set; }
        public DateTime   UpdatedOnUtc       { get; set; }
    }
}
