/*
 * Manages the tasks under a service order item through the unit of work's task repository. Reads
 * pass straight through to that repository, and the hourly pricing read maps its rows to DTOs.
 * Writes load a task by id, change it, commit with CompleteAsync and only then publish an event
 * carrying the task's ServiceOrderItemId, so listeners react to saved data. If the commit throws,
 * no event is raised. AddOrderItemTaskAsync commits without publishing any event.
 */
using MediatR;
using Sydabex.Core.DataTransfer.ServiceOrderItems.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Core.Events;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Orders.ItemTasks;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Entities.Orders;
using Sydabex.Services.Descriptors.OrderItemTask;
using Sydabex.Services.Events.OrderItemTasks;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class OrderItemTaskService : IOrderItemTaskService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IUnitOfWork _uow;

        public OrderItemTaskService(IEventPublisher eventPublisher, IUnitOfWork uow)
        {
            _eventPublisher = eventPublisher;
            _uow = uow;
        }
        

        /// <summary>
        /// The isAsLeft flag picks which of the two detail fields is overwritten; the other is left
        /// untouched. Details are trimmed, and null details store null.
        /// </summary>
        public async Task UpdateAsync(int serviceOrderItemTaskId, string details, bool isAsLeft)
        {
            var soit = await _uow.ServiceOrderItemTaskRepository.FindAsync(serviceOrderItemTaskId);
            if (isAsLeft)
            {
                soit.AsLeftDetails = details?.Trim();
            }
            else
            {
                soit.AsFoundDetails = details?.Trim();
            }

            await _uow.CompleteAsync();
            // The event names the parent order item, not the task, so listeners work per item.
            await _eventPublisher.PublishAsync(new ChecklistModifiedEvent(soit.ServiceOrderItemId));
        }

        public async Task<List<TaskDetailView>> GetTaskDetailViewsAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemTaskRepository.GetTaskDetailViewsAsync(serviceOrderItemId);
        }

        public async Task<List<string>> GetServiceOptionsNamesAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemTaskRepository.GetServiceOptionsNamesAsync(serviceOrderItemId);
        }

        /// <summary>
        /// An unknown id returns quietly: nothing is removed, committed or published.
        /// </summary>
        public async Task DeleteOrderItemTaskAsync(int orderItemTaskId)
        {
            var orderItemTask = await _uow.ServiceOrderItemTaskRepository.FindAsync(orderItemTaskId);
            if (orderItemTask == null) return;
            _uow.ServiceOrderItemTaskRepository.Remove(orderItemTask);
            await _uow.CompleteAsync();
            // The removed entity is still read here for its ServiceOrderItemId, which the event
            // needs after the delete is committed.
            await _eventPublisher.PublishAsync(new DeletedEvent(orderItemTask.ServiceOrderItemId));
        }

        public async Task AddOrderItemTaskAsync(AddOrderItemTaskDescriptor descriptor)
        {
            // The new task is placed after the item's current tasks: if the highest DisplayOrder
            // is 4, the pre-increment below assigns 5.
            var newDisplayOrder = await _uow.ServiceOrderItemTaskRepository.GetMaxDisplayOrderValueByItemAsync(descriptor.ServiceOrderItemId);
            var orderItemTaskToAdd = new ServiceOrderItemTask
            {
                AsFoundDetails = descriptor.AsFoundDetails,
                AsLeftDetails = descriptor.AsLeftDetails,
                TaskName = descriptor.TaskName,
                ServiceOrderItemId = descriptor.ServiceOrderItemId,
                Availability = ServiceTaskAvailability.Active,
                DisplayOrder = ++newDisplayOrder,
                CreatedOnUtc = DateTime.UtcNow,
                UpdatedOnUtc = DateTime.UtcNow
            };
            _uow.ServiceOrderItemTaskRepository.Add(orderItemTaskToAdd, false);
            await _uow.CompleteAsync();
        }

        public async Task<List<OrderItemTaskPricingDTO>> GetHourlyTaskPricingViewsAsync(int serviceOrderItemId)
        {
            var hourlyTaskPricingViews =
                await _uow.ServiceOrderItemTaskRepository.GetHourlyTaskPricingViewsAsync(serviceOrderItemId);

            // ToModel maps the repository's view list into the returned DTO list.
            return hourlyTaskPricingViews.ToModel<List<OrderItemTaskPricingDTO>>();
        }

        /// <summary>
        /// An unknown id returns without saving or publishing. A null time is stored as null and
        /// still passed to the charge calculation.
        /// </summary>
        public async Task UpdateTimeSpentAsync(int serviceOrderItemTaskId, decimal? timeSpentInMinutes)
        {
            var serviceOrderItemTask = await _uow.ServiceOrderItemTaskRepository.FindAsync(serviceOrderItemTaskId);
            if (serviceOrderItemTask == null) return;
            serviceOrderItemTask.TimeSpent = timeSpentInMinutes;
            // TimeSpent is assigned first so the charge is computed from the new time together
            // with the task's IsHourly flag and Price.
            serviceOrderItemTask.ServiceCharge = PriceUtil.OrderItemServiceTask.CalculateServiceCharge(
                serviceOrderItemTask.IsHourly,
                serviceOrderItemTask.TimeSpent,
                serviceOrderItemTask.Price);
            await _uow.CompleteAsync();
            // A price-changed event is published here rather than a checklist event, since the
            // recalculated ServiceCharge alters the item's pricing.
            await _eventPublisher.PublishAsync(
                new OrderItemTaskPriceChangedEvent(serviceOrderItemTask.ServiceOrderItemId));
        }

        public async Task<OrderItemTaskChargeView> GetOrderItemTaskChargeViewAsync(int serviceOrderItemTaskId)
        {
            return await _uow.ServiceOrderItemTaskRepository.GetOrderItemTaskChargeViewAsync(serviceOrderItemTaskId);
        }

        public async Task<int[]> GetServiceOptionIdsAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemTaskRepository.GetServiceOptionIdsAsync(serviceOrderItemId);
        }
    }
}
