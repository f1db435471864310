/*
 * Loads the item field rows that belong to any of the given task ids in a single query against the
 * inherited Source set.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public class ServiceOrderItemFieldRepository : BaseOrderRepository<ServiceOrderItemField>, IServiceOrderItemFieldRepository
    {
        public ServiceOrderItemFieldRepository(OrderDbContext context) : base(context)
        {
        }

        /// <summary>
        /// EF Core turns Contains on the array into an IN filter. Fields of all the listed tasks
        /// come back in one flat, unordered list. Repeated ids in the array do not repeat rows, and
        /// an empty array yields an empty list.
        /// </summary>
        public async Task<List<ServiceOrderItemField>> GetServiceOrderItemFieldsByTasksAsync(int[] serviceOrderItemTaskIds)
        {
            return await (from item in Source
                          where serviceOrderItemTaskIds.Contains(item.ServiceOrderItemTaskId)
                          select item).ToListAsync();
        }
    }
}
