/*
 * Contract for measurement write operations and the reads that go with them. It covers
 * uncertainty, specification selection, deletes, condition edits, tool changes and unassignment,
 * reading discards, results, acclimation views, and recalculation of points, batches and order
 * items. Members are keyed by IDs or take descriptor objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.MeasurementForm;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementCommandService
    {
        /// <summary>
        /// uncertaintyBudgetId is nullable; the lock flag, display text and parameter list are
        /// passed alongside it.
        /// </summary>
        Task UpdateUncertaintiesAsync(bool lockUncertaintyBudget, int measurementId, int? uncertaintyBudgetId,
            string displayUncertainty, List<UncertaintyCalculationParameterView> parameters);

        Task CalculateUncertaintyAsync(int measurementBatchId);

        /// <summary>
        /// Takes a specification type, an identifier and the target batch, and returns a
        /// SelectSpecificationResult.
        /// </summary>
        Task<SelectSpecificationResult> ApplySelectedSpecificationAsync(SelectSpecificationType specificationType,
            int identificatorId, int measurementBatchId);

        /// <summary>
        /// technicianComments defaults to null when omitted.
        /// </summary>
        Task DeleteMeasurementBatchAndRelatedAsync(int measurementBatchId, string technicianComments = null);

        Task DeleteMeasurementPointAndRelatedAsync(int[] measurementPointIds);

        /// <summary>
        /// This parameter holds tolerance IDs, whereas the tolerance service used by
        /// UpsertMeasurementPointToleranceEventConsumer is handed point IDs for its delete.
        /// </summary>
        Task DeleteMeasurementPointTolerancesAsync(int[] measurementPointTolerancesIds);

        Task DeleteMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds);

        Task DeleteMeasurementSetAndRelatedAsync(int[] measurementSetIds);

        Task DeleteMeasurementBatchesAndRelatedAsync(int[] measurementBatchIds);

        Task ChangeMeasurementFormAsync(UpsertMeasurementPointDescriptor descriptor);

        /// <summary>
        /// Takes one measurement's values, reading index, securedValue and an override flag, and
        /// answers with a bool.
        /// </summary>
        Task<bool> VerifyMeasurementValueChecksumAsync(int measurementId, string[] values, int reading, string securedValue, bool hasOverrideData);

        /// <summary>
        /// Condition edits come in three shapes: a batch-wide override from a list, one condition
        /// tied to a point, and a sandbox condition with no point.
        /// </summary>
        Task OverrideMeasurementConditionsAsync(int measurementBatchId,
            List<ConditionFactorDescriptor> descriptors);

        Task UpdateMeasurementConditionAndRelatedAsync(int measurementConditionId,
            int measurementPointId, ICollection<ConditionFactorDescriptor> conditionFactorDescriptors);

        Task UpdateSandboxConditionAndRelatedAsync(int measurementConditionId,
            ICollection<ConditionFactorDescriptor> conditionFactorDescriptors);

        Task<MeasurementCalculateResult> CalculateAsync(int measurementId, string[] newValues, int reading);

        /// <summary>
        /// Primary and secondary tool changes each have a single form and a Multiple form. All four
        /// take a ChangeToolDescriptor and return ChangePrimaryToolResultView.
        /// </summary>
        Task<ChangePrimaryToolResultView> ChangePrimaryToolAsync(ChangeToolDescriptor descriptor);

        Task<ChangePrimaryToolResultView> ChangePrimaryToolMultipleAsync(ChangeToolDescriptor descriptor);

        Task<ChangePrimaryToolResultView> ChangeSecondaryToolAsync(ChangeToolDescriptor descriptor);

        Task<ChangePrimaryToolResultView> ChangeSecondaryToolMultipleAsync(ChangeToolDescriptor descriptor);

        Task AddAuxiliaryToolsAsync(AddAuxiliaryToolsDescriptor descriptor);

        /// <summary>
        /// Discards are scoped to all of a point's readings, a point's last readings, or a whole
        /// batch.
        /// </summary>
        Task DiscardMeasurementPointReadingsAsync(int measurementPointId);

        Task DiscardMeasurementLastReadingsAsync(int measurementPointId);

        Task DiscardAllReadingsAsync(int measurementBatchId);

        Task DeleteReferenceStandardsAsync(int[] measurementToolIds, int serviceOrderItemId);

        /// <summary>
        /// Unassignment works per point, per batch with a tool ID, or per order item.
        /// </summary>
        Task UnassignSecondaryToolAsync(int measurementPointId);

        Task UnassignPrimaryToolFromBatchAsync(int measurementBatchId, int toolId);

        Task UnassignPrimaryToolFromPointAsync(int measurementPointId);

        Task UnassignPrimaryToolsFromItemAsync(int serviceOrderItemId);

        Task UnassignSecondaryToolsFromItemAsync(int serviceOrderItemId);

        Task<MeasurementFormInfo> GetMeasurementFormByMeasurementAsync(int measurementId);

        /// <summary>
        /// Unlike the same-named IMeasurementBatchService member, this one also takes a session ID
        /// and recently used factors, and returns a CommenceWorkResult.
        /// </summary>
        Task<CommenceWorkResult> CommenceWorkAsync(int measurementBatchId, string sessionId,
            List<RecentlyUsedFactorDescriptor> factors);

        /// <summary>
        /// Result updates per point or per set both return the batch-level MeasurementBatchResult.
        /// </summary>
        Task<MeasurementBatchResult> UpdateMeasurementsResultAsync(int measurementPointId,
            MeasurementResult measurementResult);

        Task<MeasurementBatchResult> UpdateCustomFieldResultAsync(int measurementSetId,
            CustomFieldResult customFieldResult);

        Task UpdateExpectedValueAsync(UpdateExpectedValueDescriptor descriptor);

        /// <summary>
        /// Receives full range views, whereas PreSelectToolRangeToMeasurementPointsAsync takes only
        /// point IDs for a tool type.
        /// </summary>
        Task ApplyToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType,
            ICollection<MeasurementPointToolRangeView> toolRanges);

        Task<MeasurementBatchResult> RetakeMeasurementAsync(int measurementPointId);

        Task<MeasurementBatchResult> UpdateNotTakenAsync(MeasurementNotTakenDescriptor descriptor);

        /// <summary>
        /// Acclimation requirements come as a list per batch or as a single view per set.
        /// </summary>
        Task<List<AcclimationRequirementsView>> GetAcclimationRequirementsViewsByBatchAsync(
            int measurementBatchId);

        Task<AcclimationRequirementsView> GetAcclimationRequirementsViewAsync(int measurementSetId);

        Task<List<MeasurementSetAcclimationView>> GetMeasurementSetAcclimationViewsAsync(int measurementBatchId);

        Task RecalculateItemAndRelatedAsync(int serviceOrderItemId);

        Task RecalculateBatchesAndRelatedAsync(int serviceOrderItemId);

        Task UpdateMeasurementFormAsync(UpdateMeasurementFormDescriptor descriptor);

        /// <summary>
        /// Takes point, batch and order item ID arrays at once; updateTechnician defaults to true.
        /// </summary>
        Task RecalculateMeasurementsAndRelatedByPointsAsync(int[] measurementPointIds,
            int[] measurementBatchIds, int[] serviceOrderItemIds, bool updateTechnician = true);

        /// <summary>
        /// Takes one int, not an array.
        /// </summary>
        Task RecalculateMeasurementsAndRelatedByOrderItemAsync(int serviceOrderItemIds);

        Task PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType,
            int[] measurementPointIds);
    }
}
