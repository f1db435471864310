/*
 * Specification matching order item statuses of one work status type.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Specifications;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Domain.Specifications
{
    public class StatusByStatusTypeSpecification : Specification<ServiceOrderItemStatus>
    {
        private readonly WorkStatus _workStatusType;

        public StatusByStatusTypeSpecification(WorkStatus workStatusType)
        {
            _workStatusType = workStatusType;
        }

        public override Expression<Func<ServiceOrderItemStatus, bool>> ToExpression()
        {
            // Both sides are cast to int, so the match is by numeric value whatever enum type
            // StatusType uses, e.g. WorkStatus value 3 matches a StatusType of 3.
            return serviceOrderItemStatus => (int)serviceOrderItemStatus.StatusType == (int)_workStatusType;
        }
    }
}
