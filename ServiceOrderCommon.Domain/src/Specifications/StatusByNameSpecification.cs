/*
 * Specification matching order item statuses whose StatusTitle equals a given name exactly.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Specifications;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Domain.Specifications
{
    public class StatusByNameSpecification : Specification<ServiceOrderItemStatus>
    {
        private readonly string _statusName;

        public StatusByNameSpecification(string statusName)
        {
            // Trims the given name, e.g. " Open " becomes "Open"; stored titles are compared as
            // they are, and a null name stays null.
            _statusName = statusName?.Trim();
        }

        public override Expression<Func<ServiceOrderItemStatus, bool>> ToExpression()
        {
            return serviceOrderItemStatus => serviceOrderItemStatus.StatusTitle == _statusName;
        }
    }
}
