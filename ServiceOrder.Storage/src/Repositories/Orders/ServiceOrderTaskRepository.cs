/*
 * Lists the priced tasks of one service order, one OrderTaskPriceView per task row, with the
 * discount taken from the order's service contract.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public sealed class ServiceOrderTaskRepository :
        BaseOrderRepository<ServiceOrderTask>, IServiceOrderTaskRepository
    {
        public ServiceOrderTaskRepository(OrderDbContext context) : base(context)
        {
        }

        public async Task<List<OrderTaskPriceView>> GetOrderTaskPriceViewsAsync(int serviceOrderId)
        {
            // ContractDiscount is read through the order's ServiceContract, so every view in the
            // list carries the same value; an order with no tasks gives an empty list.
            return await Source.Where(item=>item.ServiceOrderId == serviceOrderId)
                .Select(item => new OrderTaskPriceView
                {
                    TaskName = item.TaskName,
                    TaskDetails = item.TaskDetails,
                    Price = item.Price,
                    IsHourly = item.IsHourly,
                    TimeSpent = item.TimeSpent,
                    ContractDiscount = item.ServiceOrder.ServiceContract.ServiceDiscount,
                })
                .ToListAsync();
        }
    }
}
