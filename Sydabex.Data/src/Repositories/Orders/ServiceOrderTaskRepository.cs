/*
 * Reads the tasks of one service order, always filtered by that order's id and arranged by
 * TaskOrder. Display rows and the last order number come from raw SQL through the unit of work.
 * Price rows use the EF source so they can pull the contract discount through navigation
 * properties.
 */
using Microsoft.EntityFrameworkCore;

using Microsoft.Data.Sqlite;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.Orders.OrderTasks;
using Sydabex.Entities.Orders;
using Sydabex.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Orders
{
    sealed class ServiceOrderTaskRepository : Repository<ServiceOrderTask>, IServiceOrderTaskRepository
    {
        private readonly IUnitOfWork _uow;
        public ServiceOrderTaskRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<List<OrderTaskView>> GetOrderTaskViewsAsync(int serviceOrderId)
        {
            // Rows come back ascending by TaskOrder, the same order the price view uses.
            var result = await _uow.QueryAsync<OrderTaskView>($@"SELECT
sot.Id AS ServiceOrderTaskId,
sot.TimeSpent AS TimeSpent,
sot.FinishTime AS FinishTime,
sot.IsHourly AS IsHourly,
sot.Price AS Price,
sot.StartTime AS StartTime,
sot.TaskDetails AS TaskDetails,
sot.TaskName AS TaskName,
sot.TaskOrder AS TaskOrder

FROM ServiceOrderTask AS sot
WHERE sot.ServiceOrderId = @ServiceOrderId ORDER BY sot.TaskOrder ASC", new SqliteParameter("@ServiceOrderId", serviceOrderId));
            return result;
        }

        public async Task<List<OrderTaskPriceView>> GetOrderTaskPriceViewsAsync(int serviceOrderId)
        {
            // ContractDiscount is read from the order's service contract and repeated on every
            // task row, so callers get it alongside each price without a second query.
            var result =  await Source.Where(item => item.ServiceOrderId == serviceOrderId).OrderBy(item => item.TaskOrder).Select(item => new OrderTaskPriceView
            {
                TaskName = item.TaskName,
                TaskDetails = item.TaskDetails,
                Price = item.Price,
                IsHourly = item.IsHourly,
                TimeSpent = item.TimeSpent,
                ContractDiscount = item.ServiceOrder.ServiceContract.ServiceDiscount,
            }).ToListAsync();
            return result;
        }

        public async Task<long> GetLastOrderTaskOrderNumberAsync(int serviceOrderId)
        {
            // Sorting descending puts the highest TaskOrder first, and the scalar query reads that
            // first value, so the result is the order's largest task order number.
            var result = await _uow.ExecuteScalarAsync<long>($@"SELECT
sot.TaskOrder
FROM ServiceOrderTask as sot
WHERE sot.ServiceOrderId = @ServiceOrderId ORDER BY sot.TaskOrder DESC", new SqliteParameter("@ServiceOrderId", serviceOrderId));
            return result;
        }
    }
}
