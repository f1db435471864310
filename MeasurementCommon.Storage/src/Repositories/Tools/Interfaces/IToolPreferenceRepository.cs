/*
 * Declares two asynchronous tool preference queries, one driven by an AssetToolPreferenceFilter
 * and one by a measurement batch id. Unlike most of the repositories here, it does not extend
 * IBaseMeasurementRepository.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Filters;
using Sydabex.Core.Shared.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolPreferenceRepository
    {
        Task<List<ToolPreferenceSelectionView>> GetToolPreferenceSelectionViewsAsync(AssetToolPreferenceFilter filter);
        Task<AssetToolPreferenceView> GetAssetToolPreferenceViewAsync(int measurementBatchId);        
    }
}
