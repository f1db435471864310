/*
 * Holds one order-level task with its name, position, details, time spent, price, hourly flag and
 * start and finish times. Create builds a task from its core values, and GetMetadata keys it by
 * task name and order id.
 */
using System;
using Sydabex.Core.Entities;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderTask : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        public int ServiceOrderId { get; set; }
        public virtual ServiceOrder ServiceOrder { get; set; }

        public string TaskName { get; set; }
        public int TaskOrder { get; set; }
        public string TaskDetails { get; set; }
        public decimal TimeSpent { get; set; }
        public decimal? Price { get; set; }
        public bool IsHourly { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        
        public byte[] DataVersion { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        public string GetMetadata()
        {
            // Example: Calibrate|120; a null TaskName leaves the first segment empty.
            return string.Format("{0}|{1}", TaskName, ServiceOrderId);
        }

        // Essential public methods
        public static ServiceOrderTask Create(string taskName, int serviceOrderId, decimal timeSpent, decimal? price,
            bool isHourly, int taskOrder)
        {
            // TaskDetails, StartTime and FinishTime stay null and both timestamps keep their
            // defaults until set afterward.
            return new ServiceOrderTask 
            {
                TaskName = taskName,
                ServiceOrderId = serviceOrderId,
                TimeSpent = timeSpent,
                Price = price,
                IsHourly = isHourly,
                TaskOrder = taskOrder,
            };
        }
    }
}
