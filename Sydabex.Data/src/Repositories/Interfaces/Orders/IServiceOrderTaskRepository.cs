/*
 * Extends the ServiceOrderTask repository with order task views, order task price views and the
 * last order task order number, all keyed by a service order id.
 */
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Orders.OrderTasks;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceOrderTaskRepository : IRepository<ServiceOrderTask>
{
    Task<List<OrderTaskView>> GetOrderTaskViewsAsync(int serviceOrderId);
    Task<List<OrderTaskPriceView>> GetOrderTaskPriceViewsAsync(int serviceOrderId);
    /// <summary>
    /// Returns a long, not an int, unlike the int ids used elsewhere in these contracts.
    /// </summary>
    Task<long> GetLastOrderTaskOrderNumberAsync(int serviceOrderId);
}
