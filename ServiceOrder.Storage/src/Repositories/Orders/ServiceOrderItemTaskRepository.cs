/*
 * Reads service order item tasks through Entity Framework Core, filtered by item ids or an order
 * id, and returns either the task entities or small view objects built from them. Each method
 * builds one LINQ query on the base repository's Source and awaits its async terminal operator, so
 * filters, joins and projections are translated into the database query. The methods share no
 * state beyond the context handed to the base class, and none depends on another being called
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.CheckList;

using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;

using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;


namespace ServiceOrder.Storage.Repositories.Orders
{
    public sealed class ServiceOrderItemTaskRepository : BaseOrderRepository<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItemTask>, IServiceOrderItemTaskRepository
    {
        public ServiceOrderItemTaskRepository(OrderDbContext context) : base(context)
        {
        }

        /// <summary>
        /// The array Contains becomes an IN filter, so an empty array yields an empty list;
        /// WorkStatus, IsDeleted and ContractDiscount are read through the item, its order and the
        /// order's contract within the same query.
        /// </summary>
        public async Task<List<ServiceOrderItemTaskView>> GetServiceOrderItemTaskViewByItemAsync(int[] serviceOrderItemIds)
        {
            return await Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId)).Select(item => new ServiceOrderItemTaskView
            {
                TaskName = item.TaskName,
                ServiceOrderItemId = item.ServiceOrderItemId,
                Availability = item.Availability,
                ServiceCharge = item.ServiceCharge,
                WorkStatus = item.ServiceOrderItem.WorkStatus,
                IsDeleted = item.ServiceOrderItem.IsDeleted,
                ContractDiscount = item.ServiceOrderItem.ServiceOrder.ServiceContract.ServiceDiscount,
            }).ToListAsync();
        }

        /// <summary>
        /// Only Mandatory tasks of the item are checked, and only a ChecklistPassFail equal to
        /// false disables the checklist; an item with no mandatory tasks yields false.
        /// </summary>
        public Task<bool> IsChecklistDisabledAsync(int serviceOrderItemId)
        {
            return Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                         .Where(item => item.Availability == Sydabex.Core.Lib.Enums.ServiceTaskAvailability.Mandatory)
                         .AnyAsync(soit => soit.ChecklistPassFail == false);
        }

        /// <summary>
        /// isAsLeft chooses the details column per call: true fills TasksDetails from
        /// AsLeftDetails, false from AsFoundDetails; result order is not specified.
        /// </summary>
        public Task<List<TaskResultView>> GetTaskResultViewsAsync(int serviceOrderItemId, bool isAsLeft)
        {
            return Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                         .Select(item => new TaskResultView
                         {
                             ServiceTaskAvailability = item.Availability,
                             HideFromChecklist = item.HideFromChecklist,
                             TasksDetails = isAsLeft ? item.AsLeftDetails : item.AsFoundDetails
                         })
                         .ToListAsync();
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a task passes the first filter when it has no
        /// service task, its service task has no option, or both detail texts are null or blank
        /// after trimming. It must also have every field value null; a task with no fields passes
        /// that test, since All over an empty set is true. Example: a task with an option, As Found
        /// text "  " and no As Left text, and one field with a null value, is returned.
        /// </summary>
        public async Task<List<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItemTask>> GetEmptyServiceOrderItemTasksAsync(int[] serviceOrderItemIds)
        {
            return await Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Where(item => item.ServiceTaskId == null ||
                               item.ServiceTask.ServiceOptionId == null ||
                               (item.AsFoundDetails == null || item.AsFoundDetails.Trim() == string.Empty) &&
                               (item.AsLeftDetails == null || item.AsLeftDetails.Trim() == string.Empty))
                .Where(item => item.ServiceOrderItemFields.All(field => field.Value == null))
                .ToListAsync();
        }

        /// <summary>
        /// With includeTasks true the ServiceTask navigation is loaded with each task; results are
        /// sorted by ascending DisplayOrder either way.
        /// </summary>
        public async Task<List<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItemTask>> GetServiceOrderItemTaskByItemsAsync(int[] serviceOrderItemIds, bool includeTasks = false)
        {
            var query = Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId));

            if (includeTasks == true)
            {
                query = query.Include(item => item.ServiceTask);
            }

            return await query.OrderBy(item => item.DisplayOrder).ToListAsync();
        }

        /// <summary>
        /// Only the level's own tasks (Default, as the items' level views read them) of regular (not
        /// repair) levels count; Distinct collapses items sharing a level, so two items on the same
        /// level yield one id.
        /// </summary>
        public async Task<int[]> GetServiceLevelIdsByServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds)
        {
            return await Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                               .Where(item => item.Availability == Sydabex.Core.Lib.Enums.ServiceTaskAvailability.Default)
                               .Where(item => item.ServiceTask.ServiceLevel.SystemMode == Sydabex.Core.Lib.Enums.ServiceSystemMode.Regular)
                               .Select(item => item.ServiceTask.ServiceLevelId)
                               .Distinct()
                               .ToArrayAsync();
        }

        /// <summary>
        /// The task and its service task must both be Optional, and the service task must have an
        /// option id; the int cast relies on that non-null filter.
        /// </summary>
        public async Task<List<ServiceOrderOptionView>> GetServiceOrderOptionViewsAsync(int serviceOrderId)
        {
            return await Source.Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                               .Where(item => item.Availability == Sydabex.Core.Lib.Enums.ServiceTaskAvailability.Optional)
                               .Where(item => item.ServiceTask.ServiceOptionId != null)
                               .Where(item => item.ServiceTask.Availability == Sydabex.Core.Lib.Enums.ServiceTaskAvailability.Optional)
                               .Select(item => new ServiceOrderOptionView()
                               {
                                   ServiceOrderItemId = item.ServiceOrderItemId,
                                   ServiceOptionId = (int)item.ServiceTask.ServiceOptionId
                               })
                               .ToListAsync();
        }
    }
}
