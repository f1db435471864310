/*
 * Each class wraps one predicate over ServiceGroup as a LINQ expression tree returned from
 * ToExpression. A query provider can therefore translate the predicate instead of running it in
 * memory. Classes that take a constructor argument store it in a readonly field, and the lambda
 * captures that field. The compared value is fixed when the specification is built. The flag-based
 * classes test a single boolean or visibility value each. Callers pick and combine these classes
 * to narrow a service group query by id, site, company, template kind, sourcing and visibility.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Levels;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Sydabex.Data.Specifications.ServiceGroups
{
    public class ServiceGroupByIdSpecification : Specification<ServiceGroup>
    {
        /// <summary>
        /// Captured by the expression, so the value given at construction is the one used in every
        /// query built from this instance.
        /// </summary>
        private readonly int _serviceGroupId;

        public ServiceGroupByIdSpecification(int serviceGroupId)
        {
            _serviceGroupId = serviceGroupId;
        }

        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return serviceGroup => serviceGroup.Id == _serviceGroupId;
        }
    }

    public class ServiceGroupBySiteSpecification : Specification<ServiceGroup>
    {
        private readonly int _siteId;

        public ServiceGroupBySiteSpecification(int siteId)
        {
            _siteId = siteId;
        }

        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            // Matches a group only when at least one of its ServiceTemplateSites rows has this
            // site id. A group with no such rows never matches here, even if IsAllSites is set, so
            // callers must add ServiceGroupForAllSitesSpecification separately to cover those
            // groups.
            return serviceGroup => serviceGroup.ServiceTemplateSites.Any(item => item.SiteId == _siteId);
        }
    }

    public class ServiceGroupByCompanySpecification : Specification<ServiceGroup>
    {
        private readonly int _companyId;

        public ServiceGroupByCompanySpecification(int companyId)
        {
            _companyId = companyId;
        }

        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            // Exact match on the group's owning company id.
            return serviceGroup => serviceGroup.CompanyId == _companyId;
        }
    }

    public class ServiceGroupForAllSitesSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return serviceGroup => serviceGroup.IsAllSites;
        }
    }

    public class ServiceGroupIsOrderTemplateSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return serviceGroup => serviceGroup.IsOrderTemplate;
        }
    }

    public class ServiceGroupApplyAsMasterSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return serviceGroup => serviceGroup.ApplyAsMaster;
        }
    }

    public class ServiceGroupIsServiceTemplateSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return group => group.IsServiceTemplate;
        }
    }

    public class ServiceGroupIsExternalSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return group => group.IsExternal;
        }
    }

    public class ServiceGroupIsInternalSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return group => group.IsInternal;
        }
    }

    public class ServiceGroupIsOutsourcedSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return group => group.IsOutsourced;
        }
    }

    public class ServiceGroupAsPublicSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            // Narrower than the not-invisible check below. It admits only the Public value, while
            // ServiceGroupAsNotInvisibleSpecification admits every value except Invisible.
            return group => group.Visibility == ServiceGroupVisibility.Public;
        }
    }

    public class ServiceGroupAsNotInvisibleSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            // Any visibility other than Invisible passes, including Public and any other values
            // the enum defines.
            return group => group.Visibility != ServiceGroupVisibility.Invisible;
        }
    }

    public class ServiceGroupIsNotDeletedSpecification : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            // Negates IsDeleted, so a group passes only while its deleted flag is false.
            return group => !group.IsDeleted;
        }
    }

    public class ServiceGroupAllowClientSelectAsMasterTemplate : Specification<ServiceGroup>
    {
        public override Expression<Func<ServiceGroup, bool>> ToExpression()
        {
            return group => group.AllowClientSelectAsMasterTemplate;
        }
    }
}
