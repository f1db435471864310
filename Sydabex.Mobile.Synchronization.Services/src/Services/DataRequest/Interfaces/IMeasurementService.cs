/*
 * Declares measurement sync in two directions. The read methods, in the Http region plus
 * GetEmployeeToolSelectionsAsync, take a SyncRequest body and return a RestResponse-wrapped list
 * of response models. The Add methods take lists of Put models and return a List of NewItem. All
 * Add methods share the token, domain, nullable lastSyncOnUtc and DateTime sessionId arguments, so
 * one set of values can be passed to each of them. UpdateMeasurementFormsAsync takes only token,
 * domain and a start date and returns no value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Put.Measurements;
using Sydabex.Sync.Models.Responses.Measurements;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    /// <summary>
    /// Every Add method has a Get method for the same entity. GetSlaveToolsAsync is the only read
    /// without an Add counterpart.
    /// </summary>
    public interface IMeasurementService
    {
        

        /// <summary>
        /// Returns a bare Task, so the caller sees only completion, cancellation or a thrown
        /// exception. startSyncDate is a non-nullable DateTime, unlike the nullable lastSyncOnUtc
        /// taken by the Add methods.
        /// </summary>
        Task UpdateMeasurementFormsAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default);


        #region Http 

        Task<RestResponse<List<MeasurementResponse>>> GetMeasurementsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementBatchResponse>>> GetBatchesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementToolResponse>>> GetToolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Shares MeasurementToolResponse with GetToolsAsync, so the two lists can only be told
        /// apart by which method produced them.
        /// </summary>
        Task<RestResponse<List<MeasurementToolResponse>>> GetSlaveToolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementConditionResponse>>> GetConditionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementConditionFactorResponse>>> GetConditionFactorsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementPointResponse>>> GetPointsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementPointToleranceResponse>>> GetPointTolerancesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementPointToolRangeResponse>>> GetMeasurementPointToolRangesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementSetResponse>>> GetSetsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<MeasurementFieldResponse>>> GetFieldsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        #endregion Http

        /// <summary>
        /// lastSyncOnUtc accepts null, while sessionId must always be a DateTime value. The
        /// returned NewItem list is the only output of each Add call.
        /// </summary>
        Task<List<NewItem>> AddMeasurementToolsAsync(List<MeasurementTool> measurementTools, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementConditionsAsync(List<MeasurementCondition> measurementConditions, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementConditionFactorsAsync(List<MeasurementConditionFactor>
            measurementConditionFactors, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementSetsAsync(List<MeasurementSet> measurementSets, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementFieldsAsync(List<MeasurementField> measurementFields, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementPointsAsync(List<MeasurementPoint> measurementPoints, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementPointTolerancesAsync(List<MeasurementPointTolerance> measurementPointTolerances, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        Task<List<NewItem>> AddMeasurementBatchesAsync(List<MeasurementBatch> measurementBatches, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        /// <summary>
        /// The list element is fully qualified to the Measurement type in Put.Measurements, even
        /// though that namespace is already imported.
        /// </summary>
        Task<List<NewItem>> AddMeasurementsAsync(List<Sydabex.Sync.Models.Put.Measurements.Measurement> measurements, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        /// <summary>
        /// The parameter is named items rather than a type-specific plural, but otherwise the
        /// signature matches the other Add methods.
        /// </summary>
        Task<List<NewItem>> AddEmployeeToolSelectionsAsync(List<EmployeeToolSelection> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Has the same shape as the reads in the Http region but is declared outside it, next to
        /// its Add counterpart.
        /// </summary>
        Task<RestResponse<List<EmployeeToolSelectionResponse>>> GetEmployeeToolSelectionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes MeasurementPointToolRange Put models and is the upload counterpart of
        /// GetMeasurementPointToolRangesAsync in the Http region.
        /// </summary>
        Task<List<NewItem>> AddMeasurementPointToolRangesAsync(List<MeasurementPointToolRange> measurementPointToolRanges, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);

    }
}
