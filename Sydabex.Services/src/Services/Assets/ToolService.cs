/*
 * Serves tool lists and counts for the current user. The company and employee ids come from the
 * Sydabex context and are passed, with the caller's filters, to the tool repository.
 * GetToolViewsAsync picks one repository query for each ToolFilter value. GetToolsCountViewAsync
 * returns counts for a tool type and vendor site, and GetToolGroupViewsAsync returns grouped views
 * scoped by company only.
 */
using System;
using System.Threading.Tasks;

using Sydabex.Data.Filters.Tool;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Tools;
using Sydabex.Services.Services.Assets.Interfaces;

namespace Sydabex.Services.Services.Assets
{
    /// <summary>
    /// Represent the service for the <see cref="Sydabex.Entities.Assets.Tool"/>.
    /// </summary>
    internal sealed class ToolService : IToolService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;

        #region Constructors

        public ToolService(ISydabexContext sydabexContext, IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
        }

        #endregion

        public async Task<System.Collections.Generic.List<FulfilmentToolView>> GetToolViewsAsync(
            int? toolTypeId, ToolFilter filter,
            int? vendorSiteId = null, int? areaId = null,
            AssetToolPreferenceFilter toolPreferenceFilter = null)
        {
            var companyId = _sydabexContext.CompanyId;
            var employeeId = _sydabexContext.EmployeeId;

            switch (filter)
            {
                // The employee's own tools. Only this branch uses toolPreferenceFilter, and it is
                // scoped by employee, not by company.
                case ToolFilter.My:
                    var myTools = await _uow.ToolRepository.GetMyToolViewsAsync(
                        toolTypeId, employeeId, vendorSiteId,
                        toolPreferenceFilter);
                    return myTools;

                case ToolFilter.Available:
                    // Company-wide tools; the second argument is passed as null.
                    var availableTools = await _uow.ToolRepository.GetToolViewsAsync(
                        toolTypeId, null, companyId, vendorSiteId);
                    return availableTools;

                case ToolFilter.PreviouslyUsed:
                    // Scoped by both employee and company.
                    var previouslyUsedTools = await _uow.ToolRepository.GetPreviouslyUsedToolViews(
                        toolTypeId, employeeId, companyId, vendorSiteId);
                    return previouslyUsedTools;

                case ToolFilter.Area:
                    // Without an area id, an empty list is returned and the repository is not
                    // queried.
                    var areaTools = areaId.HasValue
                        ? await _uow.ToolRepository.GetToolViewsByAreaAsync(
                            toolTypeId, areaId.Value, companyId, vendorSiteId)
                        : new System.Collections.Generic.List<FulfilmentToolView>();
                    return areaTools;

                default:
                    // Any other value, such as an undefined integer cast to ToolFilter, throws,
                    // with the value's text passed as the parameter name.
                    throw new ArgumentOutOfRangeException(filter.ToString());
            }
        }

        public async Task<Sydabex.Data.Views.Tools.ToolsCountView> GetToolsCountViewAsync(
            int? toolTypeId, int? vendorSiteId, AssetToolPreferenceFilter toolPreferenceFilter)
        {
            var companyId = _sydabexContext.CompanyId;
            var employeeId = _sydabexContext.EmployeeId;
            // Both context ids and the preference filter are passed together in one repository
            // call.
            return await _uow.ToolRepository.GetToolsCountViewAsync(toolTypeId, employeeId, companyId,
                vendorSiteId, toolPreferenceFilter);
        }

        public async Task<System.Collections.Generic.List<FulfilmentToolGroupView>> GetToolGroupViewsAsync(
            int? toolTypeId, int? vendorSiteId)
        {
            // Only the company id is read here, so no employee scoping applies.
            var companyId = _sydabexContext.CompanyId;

            return await
                _uow.ToolRepository.GetToolGroupViewsAsync(companyId, toolTypeId, vendorSiteId);
        }
    }
}
