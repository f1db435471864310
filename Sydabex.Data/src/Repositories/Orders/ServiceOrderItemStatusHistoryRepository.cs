/*
 * Reads the status-change history of service order items as projected views, built as LINQ queries
 * over Source and run asynchronously with Entity Framework Core. One method joins history rows
 * with employees, reached through the unit of work, to give a timeline for a single item. The
 * other two filter by a caller-supplied specification: one returns only the newest selected status
 * name, and the other returns a flat projection per matching row.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Core.Shared.Models.ServiceOrderItemStatus;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Orders
{
    public class ServiceOrderItemStatusHistoryRepository
        : Repository<ServiceOrderItemStatusHistory>, IServiceOrderItemStatusHistoryRepository
    {
        /// <summary>
        /// Used here only to reach EmployeeRepository.Source for the employee join.
        /// </summary>
        private readonly IUnitOfWork _uow;
        public ServiceOrderItemStatusHistoryRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(
            int serviceOrderItemId)
        {
            // GroupJoin followed by SelectMany over the group, with no DefaultIfEmpty, works as an
            // inner join, so a history row whose EmployeeId matches no employee is dropped. Rows
            // come back oldest first by CreatedOn, and the employee names are taken from
            // CustomerFirstName and CustomerLastName.
            return Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .GroupJoin(_uow.EmployeeRepository.Source, statusHistory => statusHistory.EmployeeId, employee => employee.Id,
                    (statusHistory, employeeJoin) => new {statusHistory, employeeJoin})
                .SelectMany(h => h.employeeJoin, (h, employee) => new ServiceOrderItemStatusHistoryView
                {
                    Explanation = h.statusHistory.Explanation,
                    CreatedOn = h.statusHistory.CreatedOn,
                    EmployeeFirstName = employee.CustomerFirstName,
                    EmployeeLastName = employee.CustomerLastName,
                    CreatedOnUtc = h.statusHistory.CreatedOnUtc,
                    IsPasswordReentered = h.statusHistory.IsPasswordReentered,
                    PreviousStatusName = h.statusHistory.PreviousStatusName,
                    SelectedStatusName = h.statusHistory.SelectedStatusName
                }).OrderBy(item => item.CreatedOn).ToListAsync();
        }

        public Task<string> GetLastAddedServiceOrderItemStatusNameAsync(
            Specification<ServiceOrderItemStatusHistory> specification)
        {
            // The entry with the latest CreatedOnUtc wins, and when the specification matches
            // nothing FirstOrDefaultAsync yields null.
            return Source.Where(specification.ToExpression())
                .OrderByDescending(item => item.CreatedOnUtc).Select(item => item.SelectedStatusName)
                .FirstOrDefaultAsync();
        }

        public Task<List<LastAddedToHistoryServiceOrderItemStatusView>> GetLastAddedToHistoryServiceOrderItemStatusViewsAsync(
            Specification<ServiceOrderItemStatusHistory> specification)
        {
            // No ordering is applied, so callers that need the latest entry per item must sort or
            // group by CreatedOnUtc themselves.
            return Source.Where(specification.ToExpression()).Select(item =>
                new LastAddedToHistoryServiceOrderItemStatusView
                {
                    SelectedStatusName = item.SelectedStatusName,
                    CreatedOnUtc = item.CreatedOnUtc,
                    ServiceOrderItemId = item.ServiceOrderItemId
                }).ToListAsync();
        }
    }
}
