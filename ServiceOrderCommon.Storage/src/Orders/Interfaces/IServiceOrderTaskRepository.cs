/*
 * Adds to the shared int-keyed repository for ServiceOrderTask one query that takes a service
 * order id and returns a list of OrderTaskPriceView records.
 */
using Sydabex.Core.Lib.Models;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderTaskRepository : IBaseOrderRepository<ServiceOrderTask>
    {
        Task<List<OrderTaskPriceView>> GetOrderTaskPriceViewsAsync(int serviceOrderId);
    }
}
