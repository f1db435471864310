using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.ServiceGroupCharge;
using Sydabex.Data.Views.ServiceGroups;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Levels.Interfaces.Interfaces
{
    public interface IServiceGroupService
    {
        /// <summary>
        /// Check if the serviceGroups is templates apply as a service
        /// </summary>
        /// <param name="serviceGroupId">the serviceGroupsId</param>
        /// <returns>if the serviceTemplate is applied as a service in current order item</returns>
        Task<bool> IsApplyAsServiceTemplateAsync(int? serviceGroupId, int serviceOrderId, int companyId);

        /// <summary>
        /// Gets the service group charge view for the options.
        /// </summary>
        /// <param name="serviceOrderId">The service order identifier.</param>
        /// <param name="serviceGroupId">The service group identifier.</param>
        /// <param name="forOrder">If true build view for options else build view for option templates</param>
        /// <param name="clientLocalTime">The clientLocalTime to work with.</param>
        /// <returns>List of ServiceGroupChargeView</returns>
        Task<List<ServiceGroupChargeFullView>> GetServiceGroupChargeFullViewAsync(int serviceOrderId, int serviceGroupId, DateTime clientLocalTime, bool forOrder = true);

        /// <summary>
        /// The group id is nullable here as well.
        /// </summary>
        Task<TemplateAccessibilityView> GetTemplateAccessibilityAsync(int? serviceGroupId, int serviceOrderId, int companyId);

        /// <summary>
        /// Takes the view returned by the order item service's service level lookup.
        /// </summary>
        Task<List<ServiceGroupView>> GetServiceGroupViewsByCategoryAsync(ServiceLevelInformationView serviceLevelInformationView);
    }
}
