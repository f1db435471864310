/*
 * Reads the assignment rows of a single service order from the inherited Source set. Each query
 * filters on ServiceOrderId first and then projects ids, a department name or whole rows, and none
 * of them writes.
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
    public class ServiceOrderAssignmentRepository : BaseOrderRepository<ServiceOrderAssignment>, IServiceOrderAssignmentRepository
    {
        public ServiceOrderAssignmentRepository(OrderDbContext context) : base(context)
        {
        }

        /// <summary>
        /// Distinct drops repeated employee ids when one employee holds several assignments on the
        /// order. An order with no assignments yields an empty array, not null.
        /// </summary>
        public async Task<int[]> GetEmployeeIdsAsync(int serviceOrderId)
        {
            return await (

                from item in Source
                where item.ServiceOrderId == serviceOrderId
                select item.EmployeeId
                          ).Distinct().ToArrayAsync();
        }

        /// <summary>
        /// Ordering by Id picks the assignment with the lowest Id and returns its department's
        /// name. When the order has no assignments, FirstOrDefaultAsync gives null.
        /// </summary>
        public async Task<string> GetFirstAssignedDepartmentNameAsync(int serviceOrderId)
        {
            var result = await (from item in Source
                                where item.ServiceOrderId == serviceOrderId
                                orderby item.Id
                                select item.Department.Name
                          ).FirstOrDefaultAsync();

            return result;
        }

        /// <summary>
        /// Rows come back in no set order, and the list is empty when none match.
        /// </summary>
        public Task<List<ServiceOrderAssignment>> GetServiceOrderAssignmentsAsync(int serviceOrderId)
        {
            var result = from item in Source
                         where item.ServiceOrderId == serviceOrderId
                         select item;

            return result.ToListAsync();
        }
    }
}
