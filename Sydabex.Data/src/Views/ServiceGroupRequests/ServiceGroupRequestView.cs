/*
 * Holds one task of a service group and turns it into an order task for a given order.
 */
using Sydabex.Entities.Orders;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.ServiceGroupRequests
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceGroupRequestView
    {
        public int ServiceGroupRequestId { get; set; }

        public int ServiceGroupId { get; set; }

        public string TaskDescription { get; set; }

        public decimal TimeSpent { get; set; }

        public decimal Price { get; set; }

        public bool IsHourly { get; set; }

        public int TaskOrder { get; set; }

        /// <summary>
        /// Copies the description into TaskName, the field GetTasksToDelete matches on, along with
        /// time, price, hourly flag and order; the request and group ids are not carried over.
        /// </summary>
        public ServiceOrderTask CreateServiceOrderTask(int serviceOrderId)
        {
            return new()
            {
                TaskName = TaskDescription,
                ServiceOrderId = serviceOrderId,
                TimeSpent = TimeSpent,
                Price = Price,
                IsHourly = IsHourly,
                TaskOrder = TaskOrder
            };
        }
    }
}
