/*
 * Declares the asynchronous contract for MeasurementSet entities on top of the shared base
 * repository. It covers result and custom-field views, tool-enabled checks, and related-model
 * loads for a whole batch. It also covers acclimation and CMC queries that take a caller-supplied
 * time, plus lookups and deletion across several batches. Nullable single-view members can
 * complete with null.
 */
using System;
using System.Collections.Generic;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Measurements.DecimalPlaces;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Shared.Models.Measurements;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

/// <summary>
/// Extends IBaseMeasurementRepository&lt;MeasurementSet&gt;, so the generic base members apply to
/// MeasurementSet.
/// </summary>
public interface IMeasurementSetRepository : IBaseMeasurementRepository<MeasurementSet>
{
    Task<List<ConditionMaskView>> GetEnvironmentMaskViewsAsync(int[] serviceOrderItemIds);
    Task<UpdateMeasurementsResultView?> GetMeasurementSetResultViewByPointAsync(int measurementPointId);
    Task<UpdateCustomFieldResultView?> GetCustomFieldResultViewAsync(int measurementSetId);
    Task<UpdateExpectedValueView?> GetUpdateExpectedValueViewByPointAsync(int measurementPointId);
    Task<List<MeasurementDecimalPlacesView>> GetToolAttributeDecimalPlacesByPointsAsync(int[] measurementPointIds);

    /// <summary>
    /// This check and the next take the same set id and each answer with a bool, one for the
    /// primary tool and one for the secondary tool.
    /// </summary>
    Task<bool> IsPrimaryToolEnabledAsync(int measurementSetId);
    Task<bool> IsSecondaryToolEnabledAsync(int measurementSetId);

    /// <summary>
    /// This member and the five after it all take the same measurementBatchId, so a caller can load
    /// one batch's sets, points, tolerances, fields, tool ranges and measurements as separate
    /// lists.
    /// </summary>
    Task<List<MeasurementSetModel>> GetMeasurementSetRelatedModelsAsync(int measurementBatchId);
    Task<List<MeasurementPointRelatedView>> GetMeasurementPointRelatedViewsAsync(int measurementBatchId);
    Task<List<MeasurementPointToleranceModel>> GetMeasurementPointToleranceRelatedModelsAsync(int measurementBatchId);
    Task<List<MeasurementFieldModel>> GetMeasurementFieldRelatedModelsAsync(int measurementBatchId);
    Task<List<MeasurementPointToolRangeModel>> GetMeasurementPointToolRangeRelatedModelsAsync(int measurementBatchId);
    Task<List<MeasurementModel>> GetMeasurementModelsAsync(int measurementBatchId);

    Task<List<MeasurementSetView>> GetMeasurementSetViewsByBatchAsync(int measurementBatchId);
    Task<int[]> GetEmptyMeasurementSetIdsByBatchAsync(int[] measurementBatchIds);
    Task<List<MeasurementSet>> GetMeasurementSetsByBatchesAsync(int[] measurementBatchIds);
    Task<List<MeasurementSet>> GetMeasurementSetsByItemsAsync(int[] serviceOrderItemIds);
    /// <summary>
    /// The two overloads differ only by the extra measurementBatchId, which further constrains the
    /// set ids passed in. Both accept any IEnumerable&lt;int&gt;.
    /// </summary>
    Task<List<MeasurementSet>> GetMeasurementSetsAsync(IEnumerable<int> measurementSetIds);
    Task<List<MeasurementSet>> GetMeasurementSetsAsync(IEnumerable<int> measurementSetIds, int measurementBatchId);
    Task<List<DecimalPlacesView>> GetDecimalPlacesViewsByPointsAsync(IEnumerable<int> measurementPointIds);
    Task<List<CmcView>> GetCmcViewsAsync(int measurementSetId, int parameterId, DateTime clientDate);
    /// <summary>
    /// This member and the next two take a DateTime clientLocalTime that the caller passes in; no
    /// member here reads a clock itself.
    /// </summary>
    Task<List<AcclimationRequirementsView>> GetAcclimationRequirementsViewsByBatchAsync(int measurementBatchId, DateTime clientLocalTime);
    Task<AcclimationRequirementsView?> GetAcclimationRequirementsViewAsync(int measurementSetId, DateTime clientLocalTime);
    Task<List<MeasurementSetAcclimationView>> GetMeasurementSetAcclimationViewsAsync(int measurementBatchId, DateTime clientLocalTime);
    Task<int[]> GetMeasurementSetsIdsByBatchAsync(int measurementBatchId);
    Task<int?> GetDecimalPlacesByPointAsync(int measurementPointId);
    Task<TarConversionModel?> GetTarConversionModelAsync(int measurementId);
    Task<List<DeleteMeasurementSetView>> GetDeleteMeasurementSetViewsAsync(int[] measurementSetIds,
        int companyId);
    Task<int[]> GetMeasurementSetIdsByBatchesAsync(int[] measurementBatchIds);
    /// <summary>
    /// Takes several batch ids at once and returns no value; GetMeasurementSetIdsByBatchesAsync
    /// above accepts the same array shape.
    /// </summary>
    Task DeleteMeasurementSetsByBatchAsync(int[] measurementBatchIds);
    Task<bool> GetUseExpectedValueAsync(int measurementSetId);
}
