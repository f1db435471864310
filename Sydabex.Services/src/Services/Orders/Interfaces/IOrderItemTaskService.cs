/*
 * Declares the awaitable contract for reading and changing the tasks of one service order item.
 * The item-level reads and the add take an order item id or a descriptor, while the update,
 * delete, time and charge members take a single task id. Every member returns a Task, so callers
 * must await each call before relying on its effect.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.DataTransfer.ServiceOrderItems.Tasks;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders.ItemTasks;
using Sydabex.Services.Descriptors.OrderItemTask;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IOrderItemTaskService
    {
        Task UpdateAsync(int serviceOrderItemTaskId, string details, bool isAsLeft);
        Task<List<TaskDetailView>> GetTaskDetailViewsAsync(int serviceOrderItemId);
        Task<List<string>> GetServiceOptionsNamesAsync(int serviceOrderItemId);
        Task DeleteOrderItemTaskAsync(int orderItemTaskId);
		Task AddOrderItemTaskAsync(AddOrderItemTaskDescriptor descriptor);
        Task<List<OrderItemTaskPricingDTO>> GetHourlyTaskPricingViewsAsync(int serviceOrderItemId);
        /// <summary>
        /// The time is a nullable decimal in minutes, so the signature accepts null as a value
        /// distinct from zero.
        /// </summary>
        Task UpdateTimeSpentAsync(int serviceOrderItemTaskId, decimal? timeSpentInMinutes);
        Task<OrderItemTaskChargeView> GetOrderItemTaskChargeViewAsync(int serviceOrderItemTaskId);
        /// <summary>
        /// Returns a plain int array, whereas the other read members here return lists.
        /// </summary>
        Task<int[]> GetServiceOptionIdsAsync(int serviceOrderItemId);
    }
}
