/*
 * Looks up the service order item statuses a company has set up: whether it has any, and the title
 * tied to a WorkStatus, optionally narrowed to one exact title. Every query is scoped to one
 * company and returns the first match, or null or false when nothing matches.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using MeasurementCommon.Storage.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Orders
{
    public class ServiceOrderItemStatusRepository : BaseMeasurementRepository<ServiceOrderItemStatus>, IServiceOrderItemStatusRepository
    {
        public ServiceOrderItemStatusRepository(MeasurementDbContext context) : base(context)
        {
        }

        public Task<bool> AnyOrderItemStatusExistAsync(int companyId)
        {
            return Source.Where(item => item.CompanyId == companyId).AnyAsync();
        }

        public Task<string> GetServiceOrderItemStatusTitleAsync(int companyId, WorkStatus workStatus)
        {
            // StatusType and WorkStatus are compared by their integer values, so the two enums
            // must keep the same numbers. With no ordering, a company holding several rows of one
            // type may get any of their titles.
            return Source.Where(item => item.CompanyId == companyId && (int)item.StatusType == (int)workStatus).Select(item => item.StatusTitle).FirstOrDefaultAsync();
        }

        public Task<string> GetServiceOrderItemStatusNameAsync(int companyId, WorkStatus workStatus, string statusName)
        {
            var query = Source.Where(item => item.CompanyId == companyId && (int)item.StatusType == (int)workStatus);

            // A null or blank name adds no title filter, which makes this behave like
            // GetServiceOrderItemStatusTitleAsync. A name such as " Done " is trimmed to "Done"
            // and must then match a title exactly, or the result is null.
            var statusTitle = statusName?.Trim();
            if (statusTitle.IsNotNullOrWhiteSpace())
            {
                query = query.Where(item => item.StatusTitle == statusTitle);
            }

            return query.Select(item => item.StatusTitle).FirstOrDefaultAsync();
        }
    }
}
