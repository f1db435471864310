/*
 * Pushes locally changed measurement data to a sync server and fetches measurement data from it
 * over HTTP. UpdateMeasurementFormsAsync gathers the dirty records from nine repositories on the
 * shared unit of work and sends them together in one JSON POST. Only after the response check
 * passes does it mark those same records finished and complete the unit of work. The Add methods
 * wrap a list of items with the last sync time and a session id in a PutModel and hand it to the
 * base class's AddItemsAsync with an endpoint path. The Get methods set the token, post a
 * SyncRequest body to an endpoint and return the raw RestResponse without checking its status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Post.Measurements;
using Sydabex.Sync.Models.Responses.Measurements;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Besides the unit of work and the REST service held by the base class, it keeps no state
    /// between calls, so each method rebuilds its URL and sets the token every time.
    /// </summary>
    internal sealed class MeasurementService : HttpBaseService, IMeasurementService
    {
        /// <summary>
        /// Used only by UpdateMeasurementFormsAsync, both to read dirty records and to mark them
        /// finished; the Add and Get methods never touch it.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;

        /// <summary>
        /// The REST service goes to the base class, which exposes it as RestService to every
        /// request method here.
        /// </summary>
        public MeasurementService(ISyncUnitOfWork uow, IRestService restService) : base(restService)
        {
            _uow = uow;
        }
        /// <summary>
        /// Sends all pending local changes in one request rather than one per entity type. If the
        /// POST or the status check throws, no finish call runs and none of the records is marked
        /// here, so they are read again on the next run. The cancellation token reaches only the
        /// POST; the repository reads and finish calls take none.
        /// </summary>
        public async Task UpdateMeasurementFormsAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default)
        {
            // Each read is awaited in turn, so the nine lists are taken one after another. The ids
            // later passed to FinishDirtyAsync come only from these lists, so a record made dirty
            // after its list is read is not part of this pass.
            var measurements = await _uow.MeasurementRepository.GetDirtyAsync();
            var mBatches = await _uow.MeasurementBatchRepository.GetDirtyAsync();
            var mPoints = await _uow.MeasurementPointRepository.GetDirtyAsync();
            var mPointTolerances = await _uow.MeasurementPointToleranceRepository.GetDirtyAsync();
            var mSets = await _uow.MeasurementSetRepository.GetDirtyAsync();
            var mFields = await _uow.MeasurementFieldRepository.GetDirtyAsync();
            var mTools = await _uow.MeasurementToolRepository.GetDirtyAsync();
            var mConditions = await _uow.MeasurementConditionRepository.GetDirtyAsync();
            var mConditionFactors = await _uow.MeasurementConditionFactorRepository.GetDirtyAsync();


            // With nothing dirty in any of the nine lists the method returns before setting the
            // token, posting or calling CompleteAsync. One dirty item in any list is enough to
            // send the whole request; a single changed tool, for example, goes out with eight
            // empty lists beside it.
            if (!mTools.Any() && !mBatches.Any() && !measurements.Any()
                && !mPoints.Any() && !mPointTolerances.Any()
                && !mSets.Any() && !mConditionFactors.Any() &&
                !mConditions.Any() && !mFields.Any()
                )
                return;

            // Set after the early return, so an empty run makes no change to the REST service.
            RestService.AddToken(token);

            // ComposeBaseUrl gives the base for the domain and the path is appended with its
            // leading slash; the Get methods below build their URLs the same way.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementforms";

            // Each local record is mapped to its Post model, and the Measurement target is written
            // with its full namespace to pick the Post type. startSyncDate travels as an extra
            // member of the anonymous body, named after the parameter. The response is requested
            // as a plain string and is used for nothing beyond the status check.
            var result = await RestService.PostAsync<string>(url,
                new
                {
                    MeasurementFields = mFields.Select(SydabexMapper.Map<MeasurementField>).ToList(),
                    MeasurementTools = mTools.Select(SydabexMapper.Map<MeasurementTool>).ToList(),
                    MeasurementBatches = mBatches.Select(SydabexMapper.Map<MeasurementBatch>).ToList(),
                    Measurements = measurements.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.Measurements.Measurement>).ToList(),
                    MeasurementPointTolerances = mPointTolerances.Select(SydabexMapper.Map<MeasurementPointTolerance>).ToList(),
                    MeasurementPoints = mPoints.Select(SydabexMapper.Map<MeasurementPoint>).ToList(),
                    MeasurementSets = mSets.Select(SydabexMapper.Map<MeasurementSet>).ToList(),
                    MeasurementConditionFactors = mConditionFactors.Select(SydabexMapper.Map<MeasurementConditionFactor>)
                        .ToList(),
                    MeasurementConditions = mConditions.Select(SydabexMapper.Map<MeasurementCondition>).ToList(),
                    startSyncDate
            }, "application/json", cancellationToken);

            // The finish steps below run only if this check returns without throwing, so a
            // rejected request leaves every record unmarked for a later attempt.
            result.CheckIsSuccessStatusCode();

            // Marks each repository's records by the ids read at the start, in the same nine
            // groups that were sent. These calls run in a different order than the reads, and each
            // works only on its own repository.
            await _uow.MeasurementRepository.FinishDirtyAsync(measurements.SelectIds());
            await _uow.MeasurementBatchRepository.FinishDirtyAsync(mBatches.SelectIds());
            await _uow.MeasurementPointRepository.FinishDirtyAsync(mPoints.SelectIds());
            await _uow.MeasurementPointToleranceRepository.FinishDirtyAsync(mPointTolerances.SelectIds());
            await _uow.MeasurementSetRepository.FinishDirtyAsync(mSets.SelectIds());
            await _uow.MeasurementFieldRepository.FinishDirtyAsync(mFields.SelectIds());
            await _uow.MeasurementToolRepository.FinishDirtyAsync(mTools.SelectIds());
            await _uow.MeasurementConditionRepository.FinishDirtyAsync(mConditions.SelectIds());
            await _uow.MeasurementConditionFactorRepository.FinishDirtyAsync(mConditionFactors.SelectIds());

            // Called once, after all nine finish calls, so the marks go to the unit of work
            // together rather than per repository.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Each Add method wraps its list, the last sync time (which may be null) and the session
        /// id in a PutModel and passes it to AddItemsAsync, returning the NewItem list that call
        /// yields. The path here has no leading slash and no base URL, unlike the full URLs the Get
        /// methods compose for themselves.
        /// </summary>
        public async Task<List<NewItem>> AddMeasurementToolsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementTool> items,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementTool>(lastSyncOnUtc, items, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementtools", cancellationToken);
        }

        /// <summary>
        /// Employee tool selections are sent only through this method; UpdateMeasurementFormsAsync
        /// reads no repository for them. Its path matches the one GetEmployeeToolSelectionsAsync
        /// posts to.
        /// </summary>
        public async Task<List<NewItem>> AddEmployeeToolSelectionsAsync(List<Sydabex.Sync.Models.Put.Measurements.EmployeeToolSelection> items,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.EmployeeToolSelection>(lastSyncOnUtc, items, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/employeetoolselections", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementConditionsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementCondition> measurementConditions,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementCondition>(lastSyncOnUtc, measurementConditions, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementconditions", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementConditionFactorsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementConditionFactor> measurementConditionFactors,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementConditionFactor>(lastSyncOnUtc, measurementConditionFactors, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementconditionfactors", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementSetsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementSet> measurementSets,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementSet>(lastSyncOnUtc, measurementSets, sessionId);
            // The capital S in this path is kept as written, and GetSetsAsync uses the same
            // spelling; the fields path below keeps its capital F in the same way.
            return await AddItemsAsync(p, token, domain, "api/sync/measurementSets", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementFieldsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementField> measurementFields,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementField>(lastSyncOnUtc, measurementFields, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementFields", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementPointsAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementPoint> measurementPoints,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementPoint>(lastSyncOnUtc, measurementPoints, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementpoints", cancellationToken);
        }

        /// <summary>
        /// Tool ranges are sent only through this method; UpdateMeasurementFormsAsync reads no
        /// tool-range repository and puts none in its batch.
        /// </summary>
        public async Task<List<NewItem>> AddMeasurementPointToolRangesAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementPointToolRange> measurementPointToolRanges,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementPointToolRange>(lastSyncOnUtc, measurementPointToolRanges, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementpointtoolranges", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementPointTolerancesAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementPointTolerance> measurementPointTolerances,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementPointTolerance>(lastSyncOnUtc, measurementPointTolerances, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementpointtolerances", cancellationToken);
        }

        public async Task<List<NewItem>> AddMeasurementBatchesAsync(List<Sydabex.Sync.Models.Put.Measurements.MeasurementBatch> measurementBatches,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.MeasurementBatch>(lastSyncOnUtc, measurementBatches, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurementbatches", cancellationToken);
        }

        /// <summary>
        /// Takes the Put Measurement model, named in full, while UpdateMeasurementFormsAsync maps
        /// its measurements to the Post model.
        /// </summary>
        public async Task<List<NewItem>> AddMeasurementsAsync(List<Sydabex.Sync.Models.Put.Measurements.Measurement> measurements,
            string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var p = new PutModel<Sydabex.Sync.Models.Put.Measurements.Measurement>(lastSyncOnUtc, measurements, sessionId);
            return await AddItemsAsync(p, token, domain, "api/sync/measurements", cancellationToken);
        }

        /// <summary>
        /// Each Get method sets the token, posts the caller's SyncRequest as JSON and hands back
        /// the RestResponse as is. None checks the status, so the caller must inspect it before
        /// reading the data. The fetch is a POST, with the SyncRequest as its body.
        /// </summary>
        public async Task<RestResponse<List<MeasurementResponse>>> GetMeasurementsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurements";

            return await RestService.PostAsync<List<MeasurementResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Shares its endpoint path with AddEmployeeToolSelectionsAsync; the two differ only in the
        /// body sent and the response type read.
        /// </summary>
        public async Task<RestResponse<List<EmployeeToolSelectionResponse>>> GetEmployeeToolSelectionsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/employeetoolselections";

            return await RestService.PostAsync<List<EmployeeToolSelectionResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementBatchResponse>>> GetBatchesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementbatches";

            return await RestService.PostAsync<List<MeasurementBatchResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementToolResponse>>> GetToolsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementtools";

            return await RestService.PostAsync<List<MeasurementToolResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Posts to the slavemeasurementtools endpoint but reads the reply as the same
        /// MeasurementToolResponse list that GetToolsAsync returns, so the two share one response
        /// type.
        /// </summary>
        public async Task<RestResponse<List<MeasurementToolResponse>>> GetSlaveToolsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/slavemeasurementtools";

            return await RestService.PostAsync<List<MeasurementToolResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementConditionResponse>>> GetConditionsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementconditions";

            return await RestService.PostAsync<List<MeasurementConditionResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementConditionFactorResponse>>> GetConditionFactorsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementconditionfactors";

            return await RestService.PostAsync<List<MeasurementConditionFactorResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementPointResponse>>> GetPointsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementpoints";

            return await RestService.PostAsync<List<MeasurementPointResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Uses the measurementpointtoolranges endpoint that AddMeasurementPointToolRangesAsync
        /// also posts to.
        /// </summary>
        public async Task<RestResponse<List<MeasurementPointToolRangeResponse>>> GetMeasurementPointToolRangesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementpointtoolranges";

            return await RestService.PostAsync<List<MeasurementPointToolRangeResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<MeasurementPointToleranceResponse>>> GetPointTolerancesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementpointtolerances";

            return await RestService.PostAsync<List<MeasurementPointToleranceResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Keeps the capital S in its path, the same spelling AddMeasurementSetsAsync uses.
        /// </summary>
        public async Task<RestResponse<List<MeasurementSetResponse>>> GetSetsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementSets";

            return await RestService.PostAsync<List<MeasurementSetResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Like GetSetsAsync, its path keeps a capital letter, matching AddMeasurementFieldsAsync.
        /// </summary>
        public async Task<RestResponse<List<MeasurementFieldResponse>>> GetFieldsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);

            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/measurementFields";

            return await RestService.PostAsync<List<MeasurementFieldResponse>>(url, body, "application/json",
                cancellationToken: cancellationToken);
        }
    }
}
