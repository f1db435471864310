/*
 * Declares the contract for ServiceGroup entities, extending the generic repository with name,
 * template, charge and category queries. Two of the methods take a Specification<ServiceGroup>, so
 * the caller builds the filter and the repository only runs it.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceGroupCharge;
using Sydabex.Data.Views.ServiceGroups;
using Sydabex.Data.Views.ServiceOrderTemplate;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Services
{
    public interface IServiceGroupRepository : IRepository<ServiceGroup>
    {
        Task<string> GetServiceGroupNameAsync(int serviceGroupId);
        Task<ServiceOrderItemTemplateView> GetServiceOrderItemTemplateViewAsync(int serviceGroupId);
        /// <summary>
        /// The pricing ids are nullable, and forOrder defaults to true when it is omitted.
        /// </summary>
        Task<List<ServiceGroupChargeFullView>> GetServiceGroupChargeFullViewAsync(
            int serviceGroupId, int? clientServicePricingId, 
            int? companyServicePricingId, bool forOrder = true);
        /// <summary>
        /// The caller supplies the ServiceGroup filter as a Specification instead of passing ids.
        /// </summary>
        Task<TemplateAccessibilityView> GetTemplateAccessibilityAsync(
            Specification<ServiceGroup> specification);
        Task<ServiceOrderWithinTemplateView> GetServiceOrderWithinTemplateViewAsync(int serviceGroupId);
        /// <summary>
        /// Answers only whether a match exists for the given specification, returning a bool rather
        /// than a view.
        /// </summary>
        Task<bool> ExistsAvailableTemplateAsync(Specification<ServiceGroup> specification);
        /// <summary>
        /// serviceSiteId is the only optional filter here and may be null.
        /// </summary>
        Task<List<ServiceGroupView>> GetServiceGroupViewsByCategoryAsync(int categoryId, int companyId, bool isInternal, 
        int vendorCompanyId, int? serviceSiteId);
        Task<ServiceGroupView> GetServiceGroupViewAsync(int serviceGroupId);
    }
}
