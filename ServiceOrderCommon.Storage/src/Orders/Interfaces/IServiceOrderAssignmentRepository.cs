/*
 * Adds to the shared int-keyed repository for ServiceOrderAssignment three queries, each keyed by
 * one service order id. They return an array of ids, a single string, or the assignment entities.
 */
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderAssignmentRepository : IBaseOrderRepository<ServiceOrderAssignment>
    {
        Task<int[]> GetEmployeeIdsAsync(int serviceOrderId);

        Task<string> GetFirstAssignedDepartmentNameAsync(int serviceOrderId);

        Task<List<ServiceOrderAssignment>> GetServiceOrderAssignmentsAsync(int serviceOrderId);
    }
}
