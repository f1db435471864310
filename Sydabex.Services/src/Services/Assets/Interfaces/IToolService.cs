/*
 * Queries fulfilment tools as single views, as groups or as counts, narrowed by optional tool type
 * and vendor site.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Tools;
using Sydabex.Data.Filters.Tool;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    public interface IToolService
    {
        /// <summary>
        /// areaId and toolPreferenceFilter may be left out, and then null is passed; filter has no
        /// default.
        /// </summary>
        Task<List<FulfilmentToolView>> GetToolViewsAsync(int? toolTypeId, ToolFilter filter, int? vendorSiteId, int? areaId = null,
            AssetToolPreferenceFilter toolPreferenceFilter = null);

        Task<List<FulfilmentToolGroupView>> GetToolGroupViewsAsync(int? toolTypeId, int? vendorSiteId);

        Task<ToolsCountView> GetToolsCountViewAsync(int? toolTypeId, int? vendorSiteId, AssetToolPreferenceFilter toolPreferenceFilter);
    }
}
