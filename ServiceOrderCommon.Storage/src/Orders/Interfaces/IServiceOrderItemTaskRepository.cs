/*
 * Extends the shared int-keyed repository for ServiceOrderItemTask with view, entity and id
 * queries. Most take an array of item ids, two take a single item id, and one takes a service
 * order id.
 */
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.CheckList;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemTaskRepository : IBaseOrderRepository<ServiceOrderItemTask>
    {
        Task<List<ServiceOrderItemTaskView>> GetServiceOrderItemTaskViewByItemAsync(int[] serviceOrderItemIds);

        Task<bool> IsChecklistDisabledAsync(int serviceOrderItemId);

        Task<List<TaskResultView>> GetTaskResultViewsAsync(int serviceOrderItemId, bool isAsLeft);

        Task<List<ServiceOrderItemTask>> GetEmptyServiceOrderItemTasksAsync(int[] serviceOrderItemIds);

        /// <summary>
        /// includeTasks defaults to false, so callers who need whatever it loads must pass true.
        /// </summary>
        Task<List<ServiceOrderItemTask>> GetServiceOrderItemTaskByItemsAsync(int[] serviceOrderItemIds, bool includeTasks = false);

        /// <summary>
        /// Returns a flat int array for an enumerable of item ids, and nothing in the signature
        /// ties each returned id back to its item.
        /// </summary>
        Task<int[]> GetServiceLevelIdsByServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds);

        Task<List<ServiceOrderOptionView>> GetServiceOrderOptionViewsAsync(int serviceOrderId);
    }
}
