/*
 * Reads, adds, edits and deletes the tasks of a service order through the shared unit of work.
 * After a successful change it saves with CompleteAsync and then publishes an order-task event
 * carrying the parent order id, so handlers run against saved state. An update can be told not to
 * publish. Lookups by task id that find nothing return quietly without saving or publishing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Sydabex.Core.Events;
using Sydabex.Core.Exceptions;

using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.Orders.OrderTasks;

using Sydabex.Entities.Orders;

using Sydabex.Localization.Properties;

using Sydabex.Services.Descriptors.OrderTask;
using Sydabex.Services.Events.OrderTasks;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class OrderTaskService : IOrderTaskService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IUnitOfWork _uow;

        public OrderTaskService(IEventPublisher eventPublisher, IUnitOfWork uow)
        {
            _eventPublisher = eventPublisher;
            _uow = uow;
        }

        public async Task<List<OrderTaskView>> GetOrderTaskViewsAsync(int serviceOrderId)
        {
            return await _uow.ServiceOrderTaskRepository.GetOrderTaskViewsAsync(serviceOrderId);
        }

        public async Task DeleteOrderTaskAsync(int serviceOrderTaskId)
        {
            // A missing task is not an error: the method returns without saving or raising an
            // event.
            ServiceOrderTask serviceOrderTask = await _uow.ServiceOrderTaskRepository.GetEntityOrDefaultAsync(serviceOrderTaskId);

            if (serviceOrderTask == null)
            {
                return;
            }

            _uow.ServiceOrderTaskRepository.Remove(serviceOrderTask);

            await _uow.CompleteAsync();

            // The order id is read from the removed entity after the save, so the deleted event
            // still names the parent order.
            await _eventPublisher.PublishAsync(new OrderTaskDeletedEvent(serviceOrderTask.ServiceOrderId));
        }

        /// <summary>
        /// All six editable fields are copied from the descriptor as given. Passing false for
        /// recalculateOrderPrices saves the edits but skips the OrderTaskChangedEvent.
        /// </summary>
        public async Task UpdateOrderTaskAsync(UpdateOrderTaskDescriptor descriptor, bool recalculateOrderPrices = true)
        {
            ServiceOrderTask orderTask = await _uow.ServiceOrderTaskRepository.GetEntityOrDefaultAsync(descriptor.ServiceOrderTaskId);

            if (orderTask == null)
            {
                return;
            }

            orderTask.TaskName = descriptor.TaskName;
            orderTask.TaskDetails = descriptor.TaskDetails;
            orderTask.TimeSpent = descriptor.TimeSpent;
            orderTask.Price = descriptor.Price;
            orderTask.IsHourly = descriptor.IsHourly;
            orderTask.TaskOrder = descriptor.TaskOrder;
            
            await _uow.CompleteAsync();

            if (recalculateOrderPrices)
            {
                await _eventPublisher.PublishAsync(new OrderTaskChangedEvent(orderTask.ServiceOrderId));
            }
        }

        public async Task AddOrderTaskAsync(AddOrderTaskDescriptor descriptor)
        {
            // TimeSpent must lie between 0 and 1,000,000 inclusive. A value outside that range
            // throws a BusinessException with a localized message before anything is read or
            // written.
            if (descriptor.TimeSpent < 0)
            {
                throw new BusinessException(Resources.Sydabex_OrderTask_TimeSpentCannotBeLessThenZero);
            }

            if (descriptor.TimeSpent > 1000000)
            {
                throw new BusinessException(Resources.Sydabex_Charges_TimeSpentValidation);
            }

            // The new task goes after the last existing one: if the highest order number is 4, the
            // new task gets TaskOrder 5.
            long currentNumberOrder = await _uow.ServiceOrderTaskRepository.GetLastOrderTaskOrderNumberAsync(descriptor.ServiceOrderId);

            var orderTask = new ServiceOrderTask
            {
                TaskName = descriptor.TaskName,
                Price = descriptor.Price,
                TimeSpent = descriptor.TimeSpent,
                TaskDetails = descriptor.TaskDetails,
                IsHourly = descriptor.IsHourly,
                ServiceOrderId = descriptor.ServiceOrderId,
                TaskOrder = (int) ++currentNumberOrder
            };

            // The task is only persisted by the CompleteAsync below, which must finish before the
            // event is published.
            _uow.ServiceOrderTaskRepository.Add(orderTask, false);

            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new OrderTaskChangedEvent(orderTask.ServiceOrderId));
        }

        public async Task UpdateTimeSpentAsync(int serviceOrderTaskId, decimal timeSpent)
        {
            // The same 0 to 1,000,000 bounds as in AddOrderTaskAsync are checked on the value as
            // passed in, before the division by 60 below.
            if (timeSpent < 0)
            {
                throw new BusinessException(Resources.Sydabex_OrderTask_TimeSpentCannotBeLessThenZero);
            }

            if (timeSpent > 1000000)
            {
                throw new BusinessException(Resources.Sydabex_Charges_TimeSpentValidation);
            }

            ServiceOrderTask orderTask = await _uow.ServiceOrderTaskRepository.GetEntityOrDefaultAsync(serviceOrderTaskId);

            if (orderTask == null)
            {
                return;
            }

            // The stored value is the input divided by 60, so an input of 90 is saved as 1.5.
            orderTask.TimeSpent = timeSpent / 60;

            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new OrderTaskChangedEvent(orderTask.ServiceOrderId));
        }
    }
}
