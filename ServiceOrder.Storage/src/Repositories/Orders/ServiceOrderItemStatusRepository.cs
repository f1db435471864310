/*
 * Queries the per-company service order item status catalogue. Each method filters statuses by
 * company, and most also by work status type or a specification, then returns either an existence
 * flag or the first matching StatusTitle. A missing match yields false or null rather than
 * throwing.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Specifications;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public sealed class ServiceOrderItemStatusRepository(OrderDbContext context) : BaseOrderRepository<ServiceOrderItemStatus>(context), IServiceOrderItemStatusRepository
    {
        /// <summary>
        /// True as soon as one status row exists for the company.
        /// </summary>
        public Task<bool> AnyOrderItemStatusExistAsync(int companyId) =>
            Source.Where(item => item.CompanyId == companyId).AnyAsync();

        /// <summary>
        /// No ordering is applied, so with several rows for the same company and type the returned
        /// title is whichever the database yields first; null when none match.
        /// </summary>
        public Task<string> GetServiceOrderItemStatusTitleAsync(int companyId, WorkStatus workStatus) =>
            Source.Where(item => item.CompanyId == companyId && item.StatusType == workStatus)
                .Select(item => item.StatusTitle)
                .FirstOrDefaultAsync();

        public Task<string> GetServiceOrderItemStatusNameAsync(int companyId, WorkStatus workStatus, string statusName)
        {
            var query = Source.Where(item => item.CompanyId == companyId && item.StatusType == workStatus);

            // The null-conditional keeps a null name null; " Done " becomes "Done" before
            // comparison.
            var statusTitle = statusName?.Trim();

            // When the trimmed name fails this check, only company and type filter the rows, so
            // the result matches the title lookup above.
            if (statusTitle.IsNotNullOrWhiteSpace())
            {
                query = query.Where(item => item.StatusTitle == statusTitle);
            }

            return query.Select(item => item.StatusTitle)
                .FirstOrDefaultAsync();
        }

        public Task<string> GetServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatus> specification) =>
            Source.Where(specification.ToExpression())
                .Select(item => item.StatusTitle)
                .FirstOrDefaultAsync();
    }
}
