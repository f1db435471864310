/*
 * Selects the single service order whose Id equals the id given at construction, as an expression
 * a query provider can translate.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Specifications.ServiceOrders
{
    public class ServiceOrderSpecification : Specification<ServiceOrder>
    {
        private readonly int _serviceOrderId;

        public ServiceOrderSpecification(int serviceOrderId)
        {
            _serviceOrderId = serviceOrderId;
        }

        public override Expression<Func<ServiceOrder, bool>> ToExpression()
        {
            return order => order.Id == _serviceOrderId;
        }
    }
}
