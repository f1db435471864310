using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Orders.ItemTasks;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

/// <summary>
/// Extends the ServiceOrderItemTask repository with queries keyed by a service order item id. These
/// return task detail views, a checklist flag, service option names and ids, the maximum display
/// order value and hourly pricing views. It also adds a charge view for one task id and an entity
/// query over an array of item ids.
/// </summary>
public interface IServiceOrderItemTaskRepository : IRepository<ServiceOrderItemTask>
{
    Task<List<TaskDetailView>> GetTaskDetailViewsAsync(int serviceOrderItemId);
    Task<bool> IsChecklistDisabledAsync(int serviceOrderItemId);
    Task<List<string>> GetServiceOptionsNamesAsync(int serviceOrderItemId);
    /// <summary>
    /// Returns a plain int, not int?, so the contract has no null for this value.
    /// </summary>
    Task<int> GetMaxDisplayOrderValueByItemAsync(int serviceOrderItemId);
    Task<List<OrderItemTaskPricingView>> GetHourlyTaskPricingViewsAsync(int serviceOrderItemId);
    /// <summary>
    /// Keyed by a task id, unlike the item-keyed queries around it.
    /// </summary>
    Task<OrderItemTaskChargeView> GetOrderItemTaskChargeViewAsync(int serviceOrderItemTaskId);
    Task<int[]> GetServiceOptionIdsAsync(int serviceOrderItemId);
    /// <summary>
    /// Takes an array of item ids and returns ServiceOrderItemTask entities; the Soits term is used
    /// as it stands.
    /// </summary>
    Task<List<ServiceOrderItemTask>> GetEmptySoitsToDeleteAsync(int[] serviceOrderItemIds);
}
