/*
 * Declares tool data access over IRepository<Tool>, with asynchronous queries returning fulfilment
 * tool views, group views and a count view, filtered by optional tool type, employee, company,
 * vendor site, area and a preference filter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared;
using Sydabex.Data.Filters.Tool;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Tools;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IToolRepository : IRepository<Sydabex.Entities.Assets.Tool>
    {
        Task<List<FulfilmentToolView>> GetToolViewsAsync(int? toolTypeId, int? employeeId, int? companyId, int? vendorSiteId);

        /// <summary>
        /// Unlike GetToolViewsAsync, employeeId is required here, no company is taken, and a
        /// preference filter is added.
        /// </summary>
        Task<List<FulfilmentToolView>> GetMyToolViewsAsync(int? toolTypeId, int employeeId, int? vendorSiteId, AssetToolPreferenceFilter filter);

        /// <summary>
        /// Takes the same optional filters as GetToolViewsAsync plus a preference filter, and
        /// returns one count view instead of a list.
        /// </summary>
        Task<ToolsCountView> GetToolsCountViewAsync(int? toolTypeId, int? employeeId, int? companyId, int? vendorSiteId, AssetToolPreferenceFilter filter);

        Task<List<FulfilmentToolView>> GetToolViewsByAreaAsync(int? toolTypeId, int areaId, int companyId, int? vendorSiteId);

        Task<List<FulfilmentToolGroupView>> GetToolGroupViewsAsync(int companyId, int? toolTypeId, int? vendorSiteId);

        Task<List<FulfilmentToolView>> GetPreviouslyUsedToolViews(int? toolTypeId, int employeeId, int companyId, int? vendorSiteId);
    }
}
