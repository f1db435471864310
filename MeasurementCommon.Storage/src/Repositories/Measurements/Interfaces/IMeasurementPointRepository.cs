/*
 * Declares the largest asynchronous contract in this group, for MeasurementPoint entities, on the
 * shared base measurement repository. Points are located by batch, set, measurement, order, order
 * item, tool or explicit id lists. Results range from counts and id arrays to full entities,
 * form-info records, tool accuracy and expected-value views, and conversion models. Several groups
 * of overloads share a name and differ only in their filter parameters, such as an excluded point
 * id plus a tool type id. Two members accept a Specification, so the caller builds the filter.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue;
using MeasurementCommon.Storage.Repositories.Orders.Views;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementPointRepository : IBaseMeasurementRepository<MeasurementPoint>
    {
        Task<int> GetMeasurementPointCountByBatchAsync(int measurementBatchId);
        Task<List<MeasurementPoint>> GetSuitableMeasurementPointDonorsAsync(IEnumerable<int> measurementSetIds);
        Task<List<MeasurementPointChannelView>> GetMeasurementPointChannelViewsAsync(int measurementBatchId);
        Task<RetakeMeasurementView> GetRetakeMeasurementViewAsync(int measurementPointId);
        Task<MeasurementPoint> GetMeasurementPointByMeasurementAsync(int measurementId);
        /// <summary>
        /// Follows the same shape as the company-scoped validity checks in the batch, field and
        /// tolerance repositories: one company id and an id array go in, and one bool comes out.
        /// </summary>
        Task<bool> IsMeasurementPointsValidAsync(int companyId, int[] measurementPointIds);
        Task<int[]> GetMeasurementPointIdsByBatchAsync(int measurementBatchId);
        Task<int[]> GetMeasurementPointIdsWithoutNominalByBatchAsync(int measurementBatchId);
        /// <summary>
        /// Both include flags default to false; a caller that wants them set must pass
        /// includeMultiTolerances or includeToolRanges as true explicitly.
        /// </summary>
        Task<List<MeasurementPoint>> GetMeasurementPointsAsync(IEnumerable<int> measurementPointIds, bool includeMultiTolerances = false, bool includeToolRanges = false);
        /// <summary>
        /// This shares its name with the overload above. A call with an id list and an int binds
        /// here, because C# has no implicit conversion from int to bool, so the int cannot match
        /// the include flags.
        /// </summary>
        Task<List<MeasurementPoint>> GetMeasurementPointsAsync(IEnumerable<int> measurementPointIds, int parameterId);
        Task<MeasurementFormInfo> GetMeasurementFormInfoByPointAsync(int measurementPointId);
        Task<List<MeasurementFormInfo>> GetMeasurementFormInfoByPointsAsync(int[] measurementPointIds);
        Task<MeasurementFormInfo> GetMeasurementFormInfoByMeasurementAsync(int measurementId);
        Task<MeasurementFormInfo> GetFirstMeasurementFormInfoBySetAsync(int measurementSetId);
        Task<List<MeasurementPoint>> GetMeasurementPointsByItemsAsync(IEnumerable<int> serviceOrderItemIds);
        Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAsync(int measurementBatchId);
        /// <summary>
        /// This adds an excluded point id and a tool type id to the one-argument overload above.
        /// The same pair of exclude-point and tool-type parameters recurs in the set, order, order
        /// item and related-point lookups further down.
        /// </summary>
        Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
        Task<List<MeasurementPoint>> GetMeasurementPointsByBatchesAsync(int[] measurementBatchIds);
        Task<int[]> GetMeasurementPointIdsByToolsAsync(int serviceOrderItemId, int[] toolIds);
        Task<List<MeasurementPointToolAccuracyView>> GetToolAccuracyViewByPointAsync(int measurementPointId);
        Task<List<MeasurementPointToolAccuracyView>> GetTool2AccuracyViewByPointAsync(int measurementPointId);
        Task<decimal?> GetToolResolutionAsync(int measurementPointId);
        Task<List<ExpectedValuePointView>> GetPointsUseExpectedValueAsync(IEnumerable<int> measurementPointIds);
        Task<string> GetMuParametersByMeasurementAsync(int measurementId);
        Task<List<DeleteMeasurementPointView>> GetDeleteMeasurementPointViewAsync(int[] measurementPointIds, int companyId);
        Task<int[]> GetEmptyPointIdsAsync(int[] measurementBatchIds);
        Task<BatchItemView> GetBatchItemViewAsync(int[] measurementPointIds);
        Task<ExpectedValueConversionModel> GetExpectedValueConversionModelAsync(int measurementPointId);
        Task<List<SpecificationConversionModel>> GetSpecificationConversionModelsAsync(IEnumerable<int> measurementPointIds);
        Task<int[]> GetMeasurementPointIdsByBatchesAsync(int[] measurementBatchIds);
        /// <summary>
        /// Deletion is keyed by batch ids, matching GetMeasurementPointIdsByBatchesAsync directly
        /// above, which takes the same array.
        /// </summary>
        Task DeleteMeasurementPointsByBatchAsync(int[] measurementBatchIds);
        Task<decimal?> GetParameterConversionScaleFactorAsync(int measurementPointId);
        Task<List<int>> GetMeasurementParameterIdsAsync(int serviceOrderItemId);
        Task<int?> GetDecimalPlacesWithFallbackToSetAsync(int measurementPointId);
        Task<MeasurementPoint> GetMeasurementPointAsync(int measurementPointId, bool includeMeasurementSet = false);
        Task<int> GetAssetIdByPointAsync(int measurementPointId);
        /// <summary>
        /// Caller-built Specification filters: this member returns a list, while GetAsync returns a
        /// single point for the same kind of specification.
        /// </summary>
        Task<List<MeasurementPoint>> GetMeasurementPointsAsync(Specification<MeasurementPoint> specification);
        Task<MeasurementPoint> GetAsync(Specification<MeasurementPoint> specification);
        Task<int> GetServiceOrderItemIdAsync(int measurementPointId);
        Task<List<MeasurementToolPreselectionView>> GetMeasurementToolPreselectionViewsAsync(int measurementBatchId);
        Task<List<MeasurementWithoutToolView>> GetMeasurementParameterViewsByBatchAsync(int measurementBatchId);
        Task<List<MeasurementPoint>> GetMeasurementPointsBySetAsync(int measurementSetId, int excludeMeasurementPointId, int toolTypeId);
        /// <summary>
        /// The order-scoped and item-scoped variants also take an employee id, which the
        /// batch-scoped and set-scoped variants do not.
        /// </summary>
        Task<List<MeasurementPoint>> GetEmptyMeasurementPointsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId, int toolTypeId, int employeeId);
        Task<List<MeasurementPoint>> GetEmptyMeasurementPointsByOrderItemAsync(int serviceOrderItemId, int excludeMeasurementPointId, int toolTypeId, int employeeId);
        Task<List<MeasurementPoint>> GetRelatedMeasurementPointsWithoutMeasurementToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
        Task<List<MeasurementPoint>> GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
        Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAndToolAsync(int measurementBatchId, int toolId);
        /// <summary>
        /// The element type is written with its full namespace, Sydabex.Core.Lib.Measurements.Tar,
        /// which none of this file's using directives import.
        /// </summary>
        Task<List<Sydabex.Core.Lib.Measurements.Tar.MeasurementFormModel>> GetTarMeasurementFormsAsync(int[] measurementPointIds);
        Task<List<ExpectedValueView>> GetExpectedValueViewsAsync(int[] measurementPointIds);
        Task<int[]> GetMeasurementPointIdsByMeasurementToolIdAsync(int measurementToolId);
        Task<int[]> GetMeasurementPointIdsByMeasurementAdditionalToolIdAsync(int measurementToolId);
        Task<int[]> GetMeasurementPointIdsBySetAsync(int measurementSetId);
    }
}
