/*
 * Narrows ServiceOrderItemStatus rows by owning company, by work status type, or by status title.
 * Callers use these to find a company's statuses of a given kind or name.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Orders;
using System;
using System.Linq.Expressions;

namespace Sydabex.Data.Specifications.ServiceOrders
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

    public class StatusByStatusTypeSpecification : Specification<ServiceOrderItemStatus>
    {
        private readonly WorkStatus _workStatusType;

        public StatusByStatusTypeSpecification(WorkStatus workStatusType)
        {
            _workStatusType = workStatusType;
        }

        public override Expression<Func<ServiceOrderItemStatus, bool>> ToExpression()
        {
            // Equality on the WorkStatus enum value. The constructor stores exactly one value, so
            // each instance matches one status type.
            return serviceOrderItemStatus => serviceOrderItemStatus.StatusType == _workStatusType;
        }
    }

    public class StatusByNameSpecification : Specification<ServiceOrderItemStatus>
    {
        private readonly string _statusName;

        public StatusByNameSpecification(string statusName)
        {
            // Leading and trailing spaces are removed from the name, so "  Done " becomes "Done".
            // A null name stays null.
            _statusName = statusName?.Trim();
        }

        public override Expression<Func<ServiceOrderItemStatus, bool>> ToExpression()
        {
            // Only the given name is trimmed, not the stored titles. A stored title " Done" would
            // therefore not match the trimmed "Done".
            return serviceOrderItemStatus => serviceOrderItemStatus.StatusTitle == _statusName;
        }
    }
}
