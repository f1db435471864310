/*
 * Adds to the shared int-keyed repository for ServiceOrderItemField one batch query that maps an
 * array of task ids to a list of field entities.
 */
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemFieldRepository : IBaseOrderRepository<ServiceOrderItemField>
    {
        Task<List<ServiceOrderItemField>> GetServiceOrderItemFieldsByTasksAsync(int[] serviceOrderItemTaskIds);
    }
}
