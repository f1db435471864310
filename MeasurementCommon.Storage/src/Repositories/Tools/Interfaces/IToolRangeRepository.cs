/*
 * Declares tool range queries on top of the base ToolRange repository. Selector view lists are
 * available as primary, secondary or applicable sets. Accuracy field views can be fetched by one
 * range, several ranges, an asset with a parameter, or measurement points, and one check reports
 * whether a tool has ranges.
 */
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Shared.Measurements.ToolRange;
using Sydabex.Data.Views.ToolRange;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolRangeRepository : IBaseMeasurementRepository<ToolRange>
    {        
        /// <summary>
        /// The three selector queries share one signature: point ids as an array and tool ids as a
        /// List&lt;int&gt;.
        /// </summary>
        Task<List<ToolRangeSelectorView>> GetPrimaryToolRangeSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds);
        Task<List<ToolRangeSelectorView>> GetSecondaryToolRangeSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds);
        Task<List<ToolRangeSelectorView>> GetToolRangeApplicableSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds);
        /// <summary>
        /// Single-range form; the next member is the batch form returning a list.
        /// </summary>
        Task<ToolRangeAccuracyFieldsView> GetAccuracyFieldsViewByToolRangeAsync(int toolRangeId);
        Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByToolRangeAsync(int[] toolRangeIds);
        Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByAssetAsync(int assetId, int parameterId);
        Task<List<ToolRangeAccuracyFieldsView>> GetAssetRangeViewsAsync(int assetId);
        Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByPointsAsync(IEnumerable<int> measurementPointIds);
        Task<bool> IsToolRangesAvailableAsync(int toolId);
    }
}
