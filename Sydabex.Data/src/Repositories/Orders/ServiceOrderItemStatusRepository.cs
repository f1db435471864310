/*
 * Answers two lookups over service order item statuses: whether a company has defined any, and the
 * title of a status chosen by a specification.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Entities.Orders;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Orders
{
    public class ServiceOrderItemStatusRepository : Repository<ServiceOrderItemStatus>,
        IServiceOrderItemStatusRepository
    {
        public ServiceOrderItemStatusRepository(DatabaseContext context) : base(context)
        {
        }

        public Task<bool> AnyOrderItemStatusExistAsync(int companyId)
        {
            // True when at least one status row carries the given CompanyId.
            return Source.Where(item => item.CompanyId == companyId).AnyAsync();
        }

        public Task<string> GetServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatus> specification)
        {
            // Returns the StatusTitle of the first match in whatever order the query yields, or
            // null when nothing matches.
            return Source.Where(specification.ToExpression()).Select(item => item.StatusTitle).FirstOrDefaultAsync();
        }
    }
}
