/*
 * Reads the tasks of one service order item, or of several items, for checklist display, pricing
 * and cleanup. Every method filters tasks by their owning item id, or by task id for the charge
 * view, and returns a projection, a flag or a list of entities. Most queries are LINQ over the
 * task set, reached through the unit of work's task repository. The hourly pricing query instead
 * runs hand-written SQLite SQL through the unit of work. No state is kept between calls beyond the
 * unit of work and the context passed to the base repository.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.ItemTasks;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SqliteParameter = Microsoft.Data.Sqlite.SqliteParameter;

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceOrderItemTaskRepository : Repository<ServiceOrderItemTask>, IServiceOrderItemTaskRepository
    {
        /// <summary>
        /// Gives access to the service group set, to this same task repository's Source and to raw
        /// SQL execution through QueryAsync.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public ServiceOrderItemTaskRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            this._uow = uow;
        }

        public async Task<List<TaskDetailView>> GetTaskDetailViewsAsync(int serviceOrderItemId)
        {
            // The GroupJoin followed by SelectMany with DefaultIfEmpty acts as a left join, so a
            // task whose item has no matching service group still appears. Its group name then
            // falls back to the group reached through the task's service task and service level.
            // Tasks flagged HideFromChecklist are dropped, and IsDefaultServiceTask is true only
            // for Default availability.
            return await Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                               .Where(item => !item.HideFromChecklist)
                               .OrderBy(item => item.DisplayOrder)
                               .GroupJoin(
                                   _uow.ServiceGroupRepository.Source,
                                   orderItemTask => orderItemTask.ServiceOrderItem.ServiceGroupId,
                                   serviceGroup => serviceGroup.Id,
                                   (orderItemTask, serviceGroupJoin) =>
                                   new { orderItemTask, serviceGroupJoin })
                               .SelectMany(
                                    h => h.serviceGroupJoin.DefaultIfEmpty(),
                                    (h, serviceGroup) =>
                                    new TaskDetailView
                                    {
                                        Id = h.orderItemTask.Id,
                                        TaskName = h.orderItemTask.TaskName,
                                        TaskDescription = h.orderItemTask.ServiceTaskDescription,
                                        ServiceGroupName = serviceGroup.ServiceGroupName ?? h.orderItemTask.ServiceTask.ServiceLevel.ServiceGroup.ServiceGroupName,
                                        DocumentNumber = h.orderItemTask.ServiceOrderItem.DocumentNumber,
                                        DocumentSection = h.orderItemTask.ServiceOrderItem.DocumentSection,
                                        AsFoundDetails = h.orderItemTask.AsFoundDetails,
                                        AsLeftDetails = h.orderItemTask.AsLeftDetails,
                                        IsDefaultServiceTask = h.orderItemTask.Availability == ServiceTaskAvailability.Default,
                                        ChecklistPassFail = h.orderItemTask.ChecklistPassFail,
                                        ServiceOrderItemFields = h.orderItemTask.ServiceOrderItemFields
                                                                  .Select(field =>
                                                                        new ServiceOrderItemFieldView
                                                                        {
                                                                            Name = field.Name,
                                                                            Template = field.Template,
                                                                            Type = field.Type,
                                                                            Value = field.Value,
                                                                            OrderItemFieldId = field.Id
                                                                        }).ToArray()
                                    }).ToListAsync();
        }

        public async Task<bool> IsChecklistDisabledAsync(int serviceOrderItemId)
        {
            // Returns true when at least one Default task of the item has ChecklistPassFail equal
            // to false. An item with no tasks, or whose Default tasks all have another value,
            // gives false.
            return await _uow.ServiceOrderItemTaskRepository.Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                               .Where(item => item.Availability == ServiceTaskAvailability.Default)
                               .Where(item => item.ChecklistPassFail == false)
                               .AnyAsync();
        }

        public async Task<List<string>> GetServiceOptionsNamesAsync(int serviceOrderItemId)
        {
            // Only AsFound and AsLeft tasks count, and no ordering is applied, so callers get
            // names in whatever order the database returns them. An item with none gives an empty
            // list.
            return await _uow.ServiceOrderItemTaskRepository.Source
                        .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                        .Where(item => item.Availability == ServiceTaskAvailability.AsFound || item.Availability == ServiceTaskAvailability.AsLeft)
                        .Select(item => item.TaskName)
                        .ToListAsync();
        }

        public async Task<int> GetMaxDisplayOrderValueByItemAsync(int serviceOrderItemId)
        {
            // Sorting descending and taking the first value gives the largest DisplayOrder, for
            // example 3 for orders 1, 3 and 2. An item with no tasks yields the int default, 0.
            return await _uow.ServiceOrderItemTaskRepository.Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                               .OrderByDescending(item => item.DisplayOrder)
                               .Select(item => item.DisplayOrder)
                               .FirstOrDefaultAsync();
        }

        public async Task<List<OrderItemTaskPricingView>> GetHourlyTaskPricingViewsAsync(int serviceOrderItemId)
        {
            // Column names come from nameof on the entity properties, and aliases come from the
            // view's property names. Renaming a property therefore changes this SQL text, though
            // the table name is a fixed literal. The three availability values are cast to int and
            // embedded as literals, and IsHourly is compared with 1. Only the item id is passed as
            // a parameter.
            var sql = $@"SELECT
soit.{nameof(ServiceOrderItemTask.Price)} AS {nameof(OrderItemTaskPricingView.Price)},
soit.{nameof(ServiceOrderItemTask.IsHourly)} AS {nameof(OrderItemTaskPricingView.IsHourly)},
soit.{nameof(ServiceOrderItemTask.TimeSpent)} AS {nameof(OrderItemTaskPricingView.TimeSpent)},
soit.{nameof(ServiceOrderItemTask.ServiceCharge)} AS {nameof(OrderItemTaskPricingView.ServiceCharge)},
soit.{nameof(ServiceOrderItemTask.Id)} AS {nameof(OrderItemTaskPricingView.ServiceOrderItemTaskId)},
soit.{nameof(ServiceOrderItemTask.TaskName)} AS {nameof(OrderItemTaskPricingView.TaskName)}

FROM ServiceOrderItemTask as soit
WHERE soit.{nameof(ServiceOrderItemTask.ServiceOrderItemId)} = @{nameof(ServiceOrderItemTask.ServiceOrderItemId)} AND
      soit.{nameof(ServiceOrderItemTask.IsHourly)} = 1 AND
      (soit.{nameof(ServiceOrderItemTask.Availability)} = {(int)ServiceTaskAvailability.Default:D} OR
       soit.{nameof(ServiceOrderItemTask.Availability)} = {(int)ServiceTaskAvailability.AsFound:D} OR
       soit.{nameof(ServiceOrderItemTask.Availability)} = {(int)ServiceTaskAvailability.AsLeft:D})";

            // The parameter name is built from the same nameof as the @ placeholder in the WHERE
            // clause, so the two must stay identical for the value to bind.
            return await _uow.QueryAsync<OrderItemTaskPricingView>(
                sql,
                new SqliteParameter("@" + nameof(ServiceOrderItemTask.ServiceOrderItemId), serviceOrderItemId));
        }

        public async Task<OrderItemTaskChargeView> GetOrderItemTaskChargeViewAsync(int serviceOrderItemTaskId)
        {
            // Pairs the owning item's ServiceTotal with this task's ServiceCharge. If no task has
            // the given id, FirstOrDefaultAsync yields the default value instead.
            return await _uow.ServiceOrderItemTaskRepository.Source.Where(item => item.Id == serviceOrderItemTaskId)
                              .Select(item => new OrderItemTaskChargeView
                              {
                                  OrderItemServiceTotal = item.ServiceOrderItem.ServiceTotal,
                                  TaskServiceCharge = item.ServiceCharge
                              })
                              .FirstOrDefaultAsync();
        }

        public async Task<int[]> GetServiceOptionIdsAsync(int serviceOrderItemId)
        {
            // Null option ids are already filtered out, so the ?? 0 only gives the projection a
            // non-nullable int type and never produces 0 here. Distinct collapses several tasks
            // that share one option into a single id.
            return await _uow.ServiceOrderItemTaskRepository.Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                              .Where(item => item.ServiceTask.ServiceOptionId != null)
                              .Select(item => item.ServiceTask.ServiceOptionId ?? 0)
                              .Distinct()
                              .ToArrayAsync();
        }

        public async Task<List<ServiceOrderItemTask>> GetEmptySoitsToDeleteAsync(int[] serviceOrderItemIds)
        {
            // Because && binds tighter than ||, a task matches here in three cases: it has no
            // service task, its service task has no option, or both its as-found and as-left
            // details are null or only whitespace. The last Where then also requires every field
            // value to be null. A task with no fields passes that check, and an empty id array
            // matches nothing.
            return await _uow.ServiceOrderItemTaskRepository.Source
                              .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                              .Where(item => item.ServiceTaskId == null || item.ServiceTask.ServiceOptionId == null || (item.AsFoundDetails == null || item.AsFoundDetails.Trim() == string.Empty) && (item.AsLeftDetails == null || item.AsLeftDetails.Trim() == string.Empty))
                              .Where(item => item.ServiceOrderItemFields.All(field => field.Value == null))
                              .ToListAsync();
        }
    }
}
