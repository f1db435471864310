/*
 * Reads and writes status-change history for service order items. Lookups filter the history set
 * by item id or by a specification, sort by creation time and project to status names or view
 * objects. The detailed history view joins each record to the employee repository reached through
 * the unit of work, which supplies the employee's first and last name. New records for several
 * items are added one by one and then saved together in a single call.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Models.ServiceOrderItemStatus;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItemStatusHistory;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public class ServiceOrderItemStatusHistoryRepository(OrderDbContext context, IOrderUnitOfWork uow) : BaseOrderRepository<ServiceOrderItemStatusHistory>(context), IServiceOrderItemStatusHistoryRepository
    {
        private readonly IOrderUnitOfWork _uow = uow;

        /// <summary>
        /// Sorts newest first by CreatedOn and takes the first name, so this is the latest recorded
        /// status; it yields null when the item has no history.
        /// </summary>
        public Task<string> GetLastAddedServiceOrderItemStatusNameAsync(int serviceOrderItemId) =>
            Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .OrderByDescending(item => item.CreatedOn)
                .Select(item => item.SelectedStatusName)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Same newest-first selection as the id overload, but any condition the specification
        /// expresses decides which records take part.
        /// </summary>
        public Task<string> GetLastAddedServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatusHistory> specification) =>
            Source.Where(specification.ToExpression())
                .OrderByDescending(item => item.CreatedOn)
                .Select(item => item.SelectedStatusName)
                .FirstOrDefaultAsync();

        public Task<List<LastAddedToHistoryServiceOrderItemStatusView>> GetLastAddedToHistoryServiceOrderItemStatusViewsAsync(IEnumerable<int> orderItemIds)
        {
            // Contains on the id list becomes a SQL IN filter, so an empty list matches nothing;
            // every matching row is returned, unordered and not reduced to one per item.
            var query = Source.Where(item => orderItemIds.Contains(item.ServiceOrderItemId))
                .Select(item => new LastAddedToHistoryServiceOrderItemStatusView()
                {
                    SelectedStatusName = item.SelectedStatusName,
                    CreatedOnUtc = item.CreatedOnUtc,
                    ServiceOrderItemId = item.ServiceOrderItemId
                });

            return query.ToListAsync();
        }

        public async Task AddHistoryRecordsAsync(int[] serviceOrderItemIds,
                                                 string prevStatus,
                                                 string selectedStatus,
                                                 DateTime clientLocalTime,
                                                 int employeeId)
        {
            // A null or empty id array returns before anything is added, so no save is issued.
            if (serviceOrderItemIds == null || !serviceOrderItemIds.Any())
            {
                return;
            }

            foreach (var item in serviceOrderItemIds)
            {
                // Each id gets its own record with identical statuses, time and employee; for ids
                // [5, 7] two records are built differing only in item id, and string.Empty is
                // passed as the last argument.
                var serviceOrderItemStatusHistory = ServiceOrderItemStatusHistory.CreateWithoutStatusChangeRoles(clientLocalTime, selectedStatus, item, employeeId, prevStatus, string.Empty);
                Add(serviceOrderItemStatusHistory);
            }

            // One save after the loop persists all new records together instead of one round trip
            // per item.
            await Context.SaveChangesAsync();
        }

        /// <summary>
        /// An inner join: history rows whose EmployeeId has no matching employee drop out, and the
        /// result is sorted oldest first by CreatedOnUtc rather than by CreatedOn.
        /// </summary>
        public Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int serviceOrderItemId) =>
            Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Join(_uow.EmployeeRepository.Source.Include(item => item.Customer),
                    statusHistory => statusHistory.EmployeeId,
                    employee => employee.Id,
                    (statusHistory, employee) => new ServiceOrderItemStatusHistoryView()
                    {
                        Explanation = statusHistory.Explanation,
                        CreatedOn = statusHistory.CreatedOn,
                        EmployeeFirstName = employee.Customer.FirstName,
                        EmployeeLastName = employee.Customer.LastName,
                        CreatedOnUtc = statusHistory.CreatedOnUtc,
                        IsPasswordReentered = statusHistory.IsPasswordReentered,
                        PreviousStatusName = statusHistory.PreviousStatusName,
                        SelectedStatusName = statusHistory.SelectedStatusName
                    })
                .OrderBy(item => item.CreatedOnUtc)
                .ToListAsync();
    }
}
