/*
 * Filters ServiceOrderItemStatusHistory rows by the order item they belong to, either for one item
 * id or for a set of ids.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Orders;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Sydabex.Data.Specifications.ServiceOrders
{
    public class ServiceOrderItemStatusHistoryByItemSpecification : Specification<ServiceOrderItemStatusHistory>
    {
        private readonly int _serviceOrderItemId;

        public ServiceOrderItemStatusHistoryByItemSpecification(int serviceOrderItemId)
        {
            _serviceOrderItemId = serviceOrderItemId;
        }

        public override Expression<Func<ServiceOrderItemStatusHistory, bool>> ToExpression()
        {
            return serviceOrderItemStatusHistory => serviceOrderItemStatusHistory.ServiceOrderItemId == _serviceOrderItemId;
        }
    }


    public class ServiceOrderItemStatusHistoryByItemsSpecification : Specification<ServiceOrderItemStatusHistory>
    {
        /// <summary>
        /// Captured by reference in the expression. Contains is evaluated against this array when
        /// the query runs.
        /// </summary>
        private readonly int[] _serviceOrderItemIds;

        public ServiceOrderItemStatusHistoryByItemsSpecification(int[] serviceOrderItemIds)
        {
            _serviceOrderItemIds = serviceOrderItemIds;
        }

        public override Expression<Func<ServiceOrderItemStatusHistory, bool>> ToExpression()
        {
            // A query provider usually translates this into an IN test over the ids. An empty
            // array matches no rows, and an id listed twice gives the same result as listing it
            // once.
            return serviceOrderItemStatusHistory => _serviceOrderItemIds.Contains(serviceOrderItemStatusHistory.ServiceOrderItemId);
        }
    }
}
