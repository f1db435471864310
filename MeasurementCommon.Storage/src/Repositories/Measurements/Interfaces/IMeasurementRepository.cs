/*
 * Declares the asynchronous read and delete contract for Measurement entities, layered on the
 * shared base repository for that entity. Every member returns a Task. Lookups are keyed by batch,
 * set, point, condition, order or order item ids, or take a Specification<Measurement> for
 * free-form filtering. Members with a nullable return type can complete with null, so callers must
 * check before use. List and array members return collections instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Shared.Views;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Core.Lib.Models;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using MeasurementCommon.Storage.Repositories.Factors.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Api;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using MeasurementConditionView = MeasurementCommon.Storage.Repositories.Measurements.Views.MeasurementConditionView;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

/// <summary>
/// The interface extends IBaseMeasurementRepository&lt;Measurement&gt;, so implementations also
/// carry every generic member the base declares for Measurement, alongside the queries below.
/// </summary>
public interface IMeasurementRepository : IBaseMeasurementRepository<Measurement>
{
    Task<PreselectToolView> GetPreselectToolViewByBatchAsync(int measurementBatchId);
    Task<List<ExtendMeasurementView>> GetExtendMeasurementViewsByBatchAsync(int measurementBatchId);

    Task<bool> IsManualEntryProhibitedAsync(int measurementId);
    
    Task<List<ConditionToolView>> GeConditionToolViewsByBatchAsync(int measurementBatchId);
    /// <summary>
    /// All four arguments are required: the current batch id, the asset, the batch type and the
    /// company. The int? result means the call can finish with no batch id at all, and callers must
    /// handle that case.
    /// </summary>
    Task<int?> GetLastServiceMeasurementBatchIdAsync(int currentMeasurementBatchId, int assetId,
        MeasurementBatchType batchType, int companyId);

    Task<List<MeasurementSetOverlayModel>> GetAsFoundMeasurementsAsync(int serviceOrderItemId);
    Task<List<MeasurementSetOverlayModel>> GetLastMeasurementsAsync(int measurementBatchId);
    Task<List<MeasurementIdentityView>> GetMeasurementIdentityViewsByBatchAsync(int measurementBatchId);
    Task<List<MeasurementIdentityView>> GetMeasurementIdentityViewsBySetsAsync(int[] measurementSetIds);
    /// <summary>
    /// Three members share the Specification&lt;Measurement&gt; filter. This one returns full
    /// entities, HasMeasurementsAsync returns only a bool, and GetMeasurementIdsAsync returns only
    /// an id array. A caller can pick the lightest result that covers its need.
    /// </summary>
    Task<List<Measurement>> GetMeasurementsAsync(Specification<Measurement> specification);
    Task<List<MeasurementFormInfo>> GetMeasurementsFormInfoAsync(int[] measurementIds);
    Task<TechnicianView?> GetTechnicianViewByPointAsync(int measurementPointId);
    Task<List<MeasurementBatchResultView>> GetMeasurementResultsByPointAsync(int measurementPointId);
    Task<MeasurementModel?> GetMeasurementModelAsync(int measurementId);
    Task<List<MeasurementModel>> LoadMeasurementModelsPointAsync(int measurementPointId);
    Task<List<MeasurementModel>> LoadMeasurementModelsByPointsAsync(int[] measurementPointIds);
    /// <summary>
    /// This method and the next return a single nullable model rather than a list, so a missing
    /// point or set gives null rather than an empty collection.
    /// </summary>
    Task<MeasurementModel?> LoadFirstMeasurementModelsByPointAsync(int measurementPointId);
    Task<MeasurementModel?> LoadFirstMeasurementModelsBySetAsync(int measurementSetId);
    Task<List<MeasurementModel>> GetMeasurementModelsAsync(int[] measurementIds);
    Task<List<Measurement>> GetMeasurementsForTechnicianUpdateAsync(int measurementPointId, bool applyToAllBelow);
    /// <summary>
    /// Like the three lookups after it, this one takes an excludeMeasurementPointId and a
    /// toolTypeId next to its scoping id. The two order-based variants also add an employeeId, so a
    /// caller must supply all of them even when only the scope matters.
    /// </summary>
    Task<List<Measurement>> GetMeasurementsByBatchAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
    Task<List<Measurement>> GetEmptyMeasurementsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId,
        int toolTypeId, int employeeId);
    Task<List<Measurement>> GetEmptyMeasurementsByOrderItemAsync(int serviceOrderItemId, int excludeMeasurementPointId,
        int toolTypeId, int employeeId);
    
    Task<List<Measurement>> GetMeasurementsBySetAsync(int measurementSetId, int excludeMeasurementPointId, int toolTypeId);
    Task<List<Measurement>> GetRelatedMeasurementsWithoutMeasurementToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
    Task<List<Measurement>> GetRelatedMeasurementsWithoutMeasurementAdditionalToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId);
    Task<List<ConditionMaskView>> GetEnvironmentMaskViewsAsync(int[] serviceOrderItemIds);
    Task<List<MeasurementConditionView>> GetMeasurementToolAndConditionViewsAsync(int measurementBatchId);
    /// <summary>
    /// The parameterId narrows the lookup within one measurement set, and the ids come back as a
    /// plain int array rather than entities.
    /// </summary>
    Task<int[]> GetMeasurementIdsWithoutUncertaintyAsync(int measurementSetId, int parameterId);
    Task<MeasurementFormUpdateView?> GetMeasurementFormUpdateViewAsync(int serviceOrderItemId);
    Task<int[]> GetMeasurementPointIdsByConditionIdAsync(int measurementConditionId);
    Task<bool> HasMeasurementsAsync(Specification<Measurement> specification);
    Task<List<MeasurementPointView>> GetMeasurementPointViewsAsync(int measurementBatchId);
    Task<BatchItemView?> GetBatchItemViewAsync(int measurementPointId);
    Task<BatchItemReadingsView?> GetBatchItemReadingsViewAsync(int measurementPointId);
    Task<MeasurementPointBatchItemView?> GetMeasurementPointBatchItemViewAsync(int measurementConditionId);
    Task<EnvironmentMaskReadingsView?> GetEnvironmentMaskReadingsViewAsync(int measurementId);
    Task<List<PreselectToolView>> GetPreselectToolViewsByBatchAsync(int measurementBatchId);
    Task<int[]> GetMeasurementIdsAsync(Specification<Measurement> specification);
    /// <summary>
    /// The task has no result value, so its completion or fault is the only outcome the caller
    /// sees.
    /// </summary>
    Task DeleteMeasurementsAsync(int[] measurementIds);
    /// <summary>
    /// lastMeasurementBatchId is nullable, which lets the budget be requested even when no earlier
    /// batch is known. clientDate is a required argument that the caller always supplies.
    /// </summary>
    Task<LastMeasurementUncertaintyBudgetView?> GetLastMeasurementUncertaintyBudgetViewAsync(int measurementId, int? lastMeasurementBatchId, DateTime clientDate);
    Task<List<MeasurementPointHysteresisCalculationView>> GetMeasurementPointHysteresisCalculationViewAsync(
        int measurementPointId);
    Task<List<MeasurementSetParameterView>> GetMeasurementSetParameterViewsAsync(int measurementBatchId);
    
    /// <summary>
    /// Unlike most single-value lookups here, the return type is a non-nullable string.
    /// </summary>
    Task<string> GetTechniqueNameAsync(int measurementId);
}
