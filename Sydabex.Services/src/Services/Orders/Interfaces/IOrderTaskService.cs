/*
 * Declares awaitable operations on the tasks of a whole service order. Reads and adds work at
 * order level, while deletes and time updates address one task id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Orders.OrderTasks;
using Sydabex.Services.Descriptors.OrderTask;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IOrderTaskService
    {
        Task<List<OrderTaskView>> GetOrderTaskViewsAsync(int serviceOrderId);
        Task DeleteOrderTaskAsync(int serviceOrderTaskId);
        /// <summary>
        /// The bool argument lets each caller decide whether order prices are recalculated as part
        /// of the same update.
        /// </summary>
        Task UpdateOrderTaskAsync(UpdateOrderTaskDescriptor descriptor, bool recalculateOrderPrices);
		Task AddOrderTaskAsync(AddOrderTaskDescriptor descriptor);
        /// <summary>
        /// Unlike the order item task variant, time spent here is a non-nullable decimal.
        /// </summary>
        Task UpdateTimeSpentAsync(int serviceOrderTaskId, decimal timeSpent);
    }
}
