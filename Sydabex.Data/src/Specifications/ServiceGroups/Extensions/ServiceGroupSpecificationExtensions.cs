/*
 * Builds composable filters that decide which service groups a company may pick as service or
 * order templates. The overloads that take a group id first narrow to that group, then pass on to
 * AndTemplateSpecification, which combines company, internal or external, visibility, site and
 * deletion filters and ANDs them onto the incoming specification. Comparing the vendor with the
 * current company gives a single provider flag, and that flag changes the visibility rule, the
 * master-template rule and whether client-owned groups are admitted.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Specifications.ServiceGroups.Extensions;

public static class ServiceGroupSpecificationExtensions
{
    public static Specification<ServiceGroup> AndIdSpecification(
        this Specification<ServiceGroup> specification,
        int? groupId)
    {
        // A null group id leaves the specification unchanged, so callers can pass an optional
        // filter without branching.
        return groupId.HasValue
            ? new ServiceGroupByIdSpecification(groupId.Value).And(specification)
            : specification;
    }
    public static Specification<ServiceGroup> AndServiceTemplateSpecification(
        this Specification<ServiceGroup> specification,
        int? groupId,
        int clientCompanyId, int vendorCompanyId, int currentCompanyId,
        int? clientSiteId, int? vendorSiteId,
        bool isInternal)
    {
        return specification.AndIdSpecification(groupId)
                .AndServiceTemplateSpecification(
                        clientCompanyId, vendorCompanyId, currentCompanyId,
                        clientSiteId, vendorSiteId,
                        isInternal);
    }
    public static Specification<ServiceGroup> AndServiceTemplateSpecification(
        this Specification<ServiceGroup> specification,
        int clientCompanyId, int vendorCompanyId, int currentCompanyId,
        int? clientSiteId, int? vendorSiteId,
        bool isInternal)
    {
        return specification.AndTemplateSpecification(
            clientCompanyId, vendorCompanyId, currentCompanyId,
            clientSiteId, vendorSiteId, isInternal,
            isOrderTemplate: false);
    }
    public static Specification<ServiceGroup> AndOrderTemplateSpecification(
        this Specification<ServiceGroup> specification,
        int? groupId,
        int clientCompanyId, int vendorCompanyId, int currentCompanyId,
        int? clientSiteId, int? vendorSiteId,
        bool isInternal)
    {
        return specification.AndIdSpecification(groupId)
            .AndOrderTemplateSpecification(
                clientCompanyId, vendorCompanyId, currentCompanyId,
                clientSiteId, vendorSiteId,
                isInternal);
    }
    public static Specification<ServiceGroup> AndOrderTemplateSpecification(
        this Specification<ServiceGroup> specification,
        int clientCompanyId, int vendorCompanyId, int currentCompanyId,
        int? clientSiteId, int? vendorSiteId,
        bool isInternal)
    {
        return specification.AndTemplateSpecification(
            clientCompanyId, vendorCompanyId, currentCompanyId,
            clientSiteId, vendorSiteId, isInternal,
            isOrderTemplate: true);
    }
    public static Specification<ServiceGroup> AndExternalOrInternalSpecification(
       this Specification<ServiceGroup> specification, bool isInternal)
    {
        // The cast gives both branches the common base type; false selects external groups and
        // true selects internal ones.
        var extroOrInterSpecification = !isInternal
                ? (Specification<ServiceGroup>)new ServiceGroupIsExternalSpecification()
                : new ServiceGroupIsInternalSpecification();

        return specification.And(extroOrInterSpecification);
    }
    public static Specification<ServiceGroup> AndVisibilitySpecificationForProvider(this Specification<ServiceGroup> specification, bool asProvider)
    {
        // Non-provider callers see only public groups, while the provider also sees non-public
        // groups as long as they are not invisible.
        var visibilitySpecification = !asProvider
                ? (Specification<ServiceGroup>)new ServiceGroupAsPublicSpecification()
                : new ServiceGroupAsNotInvisibleSpecification();

        return specification.And(visibilitySpecification);
    }
    private static Specification<ServiceGroup> AndTemplateSpecification(this Specification<ServiceGroup> specification,
        int clientCompanyId, int vendorCompanyId, int currentCompanyId,
        int? clientSiteId, int? vendorSiteId,
        bool isInternal, bool isOrderTemplate)
    {

        // For example, vendor 5 with current 5 gives asProvider true; vendor 5 with current 7
        // gives false.
        var asProvider = vendorCompanyId == currentCompanyId;

        // Vendor groups must belong to the vendor, match the internal flag, carry the
        // master-template permission when a non-provider builds an order template, be visible to
        // the caller and fit the vendor site.
        var vendorCompanySitesSpecification = new ServiceGroupByCompanySpecification(vendorCompanyId)
                            .AndExternalOrInternalSpecification(isInternal)
                            .AndAllowClientSelectAsMasterTemplateIfOrderTemplate(isOrderTemplate, asProvider)
                            .AndVisibilitySpecificationForProvider(asProvider)
                            .AndSiteSpecification(vendorSiteId);

        if(!asProvider)
        {
            // A non-provider may also use the client company's outsourced groups that are not
            // invisible and fit the client site; these are ORed with the vendor set, so a group
            // qualifies by either route.
            var clientCompanyPublicSitesSpecification = new ServiceGroupByCompanySpecification(clientCompanyId)
                            .And(new ServiceGroupIsOutsourcedSpecification())
                            .And(new ServiceGroupAsNotInvisibleSpecification())
                            .AndSiteSpecification(clientSiteId);
            
            vendorCompanySitesSpecification = clientCompanyPublicSitesSpecification.Or(vendorCompanySitesSpecification);
        }

        // The incoming specification and the not-deleted rule wrap the combined filter, so both
        // routes must satisfy them.
        return specification.And(vendorCompanySitesSpecification)
                            .And(new ServiceGroupIsNotDeletedSpecification());
    }
    private static Specification<ServiceGroup> AndAllowClientSelectAsMasterTemplateIfOrderTemplate(this Specification<ServiceGroup> specification, bool isOrderTemplate, bool asProvider)
    {
        // Providers and service templates skip this rule; only a non-provider building an order
        // template needs it.
        if(!isOrderTemplate || asProvider)
        {
            return specification;
        }

        return specification.And(new ServiceGroupAllowClientSelectAsMasterTemplate());
    }

    public static Specification<ServiceGroup> AndSiteSpecification(this Specification<ServiceGroup> specification, int? siteId)
    {
        // With a site id, groups for all sites or for that site pass; a null site id still filters
        // and admits only groups marked for all sites.
        var siteSpecification = siteId.HasValue
                            ? new ServiceGroupForAllSitesSpecification().Or(new ServiceGroupBySiteSpecification(siteId.Value))
                            : new ServiceGroupForAllSitesSpecification();

        return specification.And(siteSpecification);
    }
}
