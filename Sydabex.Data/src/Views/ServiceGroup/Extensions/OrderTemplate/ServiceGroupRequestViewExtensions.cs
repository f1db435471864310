/*
 * Turns service group requests into order tasks for one order, and finds the order's existing
 * tasks whose names match a request's task description.
 */
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Views.ServiceGroupRequests;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Views.ServiceGroup.Extensions.OrderTemplate
{
    public static class ServiceGroupRequestViewExtensions
    {
        public static IEnumerable<ServiceOrderTask> ToServiceOrderTasks(
            this IEnumerable<ServiceGroupRequestView> source,
            int serviceOrderId)
        {
            // ToList runs the conversion at once, so the tasks are created here rather than on
            // later enumeration.
            return source.Select(item => item.CreateServiceOrderTask(serviceOrderId)).ToList();
        }

        public static IEnumerable<ServiceOrderTask> GetTasksToDelete(
            this IList<ServiceGroupRequestView> groupRequests,
            ICollection<ServiceOrderTask> serviceOrderTasks)
        {
            if (groupRequests.IsAny() && serviceOrderTasks.IsAny())
            {
                // Inner join of description to task name, then Distinct; e.g. two requests named X
                // and one task X yield that task once. An empty side skips the join.
                return groupRequests.Join(
                        serviceOrderTasks,
                        groupRequest => groupRequest.TaskDescription,
                        orderTask => orderTask.TaskName,
                        (groupRequest, orderTask) => orderTask)
                    .Distinct()
                    .ToList();
            }

            return new List<ServiceOrderTask>();
        }
    }
}
