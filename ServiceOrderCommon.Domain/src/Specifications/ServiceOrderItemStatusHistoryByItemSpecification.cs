/*
 * Specification selecting the status history rows of one service order item by comparing
 * ServiceOrderItemId with the id given at construction.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Specifications;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Domain.Specifications
{
    public class ServiceOrderItemStatusHistoryByItemSpecification : Specification<ServiceOrderItemStatusHistory>
    {
        private readonly int _serviceOrderItemId;

        public ServiceOrderItemStatusHistoryByItemSpecification(int serviceOrderItemId)
        {
            _serviceOrderItemId = serviceOrderItemId;
        }

        /// <summary>
        /// The lambda reads the readonly field, so a given instance always filters by the same item
        /// id, whichever query it is applied to.
        /// </summary>
        public override Expression<Func<ServiceOrderItemStatusHistory, bool>> ToExpression()
        {
            return serviceOrderItemStatusHistory => serviceOrderItemStatusHistory.ServiceOrderItemId == _serviceOrderItemId;
        }
    }
}
