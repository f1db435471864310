/*
 * Reads service order item fields through the shared repository base and its Source query. One
 * query loads the fields of several tasks at once. The other follows a field's task to find the
 * service order item that owns it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceOrderItemFieldRepository : Repository<ServiceOrderItemField>, IServiceOrderItemFieldRepository
    {
        public ServiceOrderItemFieldRepository(DatabaseContext context) : base(context)
        {
        }

        public async Task<List<ServiceOrderItemField>> GetServiceOrderItemFieldsByTasksAsync(int[] serviceOrderItemTaskIds)
        {
            // EF Core turns the array Contains into an SQL IN filter, so an empty array yields an
            // empty list.
            return await Source.Where(
                item => serviceOrderItemTaskIds.Contains(item.ServiceOrderItemTaskId))
                .ToListAsync();
        }

        public async Task<int> GetServiceOrderItemIdAsync(int serviceOrderItemFieldId)
        {
            // If no field has this id, FirstOrDefaultAsync returns 0, so callers must read 0 as
            // not found.
            return await Source.Where(
               item => item.Id == serviceOrderItemFieldId)
               .Select(item => item.ServiceOrderItemTask.ServiceOrderItemId)
               .FirstOrDefaultAsync();
        }
    }
}
