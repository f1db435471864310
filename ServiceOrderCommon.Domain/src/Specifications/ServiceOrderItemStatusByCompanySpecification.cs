/*
 * Specification matching order item statuses of one company; the id fixed at construction is
 * captured in an expression tree, so the filter works on IQueryable sources as well as when
 * compiled.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Specifications;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Domain.Specifications
{
    public class ServiceOrderItemStatusByCompanySpecification : Specification<ServiceOrderItemStatus>
    {
        private readonly int _companyId;

        public ServiceOrderItemStatusByCompanySpecification(int companyId)
        {
            _companyId = companyId;
        }

        public override Expression<Func<ServiceOrderItemStatus, bool>> ToExpression()
        {
            return serviceOrderItemStatus => serviceOrderItemStatus.CompanyId == _companyId;
        }
    }
}
