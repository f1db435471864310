/*
 * Extends the shared int-keyed repository for ServiceOrderItemStatusHistory with reads of the
 * latest status name or views per item, plus one bulk write of history rows. The name lookup is
 * overloaded: one version takes an item id, and the other takes a Specification over history rows
 * so that callers can supply their own filter.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Models.ServiceOrderItemStatus;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItemStatusHistory;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemStatusHistoryRepository : IBaseOrderRepository<ServiceOrderItemStatusHistory>
    {
        Task<string> GetLastAddedServiceOrderItemStatusNameAsync(int serviceOrderItemId);

        Task<string> GetLastAddedServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatusHistory> specification);

        Task<List<LastAddedToHistoryServiceOrderItemStatusView>>
            GetLastAddedToHistoryServiceOrderItemStatusViewsAsync(IEnumerable<int> orderItemIds);

        /// <summary>
        /// Unlike the synchronous base Add, this write is awaited. It accepts one previous status,
        /// one selected status, one DateTime and one employee id, so every item id in the array is
        /// paired with those same values, and the time is taken exactly as the caller supplies it.
        /// </summary>
        Task AddHistoryRecordsAsync(
            int[] serviceOrderItemIds,
            string prevStatus,
            string selectedStatus,
            DateTime clientLocalTime,
            int employeeId
        );

        Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(
            int serviceOrderItemId
        );
    }
}
