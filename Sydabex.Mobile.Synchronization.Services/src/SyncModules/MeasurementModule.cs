/*
 * Downloads the measurement data sets one after another by handing each entity type and its
 * response type to the inherited generic ExecuteAsync routine, together with a delegate that
 * fetches one request's worth of data from the measurement service. Each delegate captures the
 * descriptor's Token and Domain and forwards the SyncRequest and CancellationToken that
 * ExecuteAsync supplies. The two flags for each call come from SyncExtension, looked up by that
 * data set's endpoint path string. Every step is awaited before the next begins, so the steps run
 * in the written order and an exception in one stops all later ones. Progress text goes to the
 * caller's onSyncing callback before most steps.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Measurements;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Pairs the download machinery of BaseSyncModule with the ISyncModule entry point; the unit of
    /// work and queue manager live in the base class, and this class adds only the measurement
    /// service.
    /// </summary>
    internal class MeasurementModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// The only source of data in this module; every fetch delegate below calls one of its
        /// methods.
        /// </summary>
        private readonly IMeasurementService _measurementService;

        /// <summary>
        /// The unit of work and queue manager pass straight to the base constructor, and only the
        /// measurement service is kept here.
        /// </summary>
        public MeasurementModule(IMeasurementService measurementService, ISyncUnitOfWork uow, ISynchronizationQueueManager syncService) : base(uow, syncService)
        {
            _measurementService = measurementService;
        }

        /// <summary>
        /// onSyncing is called with Invoke and no null check, so a null callback throws a
        /// NullReferenceException at the first step before any download. The same cancellationToken
        /// is passed to every step, and nothing here catches exceptions, so a cancellation or fetch
        /// failure ends the whole sequence at that step.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default(CancellationToken))
        {
            // MeasurementBatch
            onSyncing.Invoke("Downloading MeasurementBatches...");
            // The lambda's token parameter is whatever ExecuteAsync supplies, not necessarily the
            // outer cancellationToken. Both flags are looked up by the path string, so the text
            // must match how SyncExtension expects it, including its casing.
            await ExecuteAsync<MeasurementBatch, MeasurementBatchResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetBatchesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementbatches"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementbatches"),
                cancellationToken: cancellationToken);

            // MeasurementTool
            onSyncing.Invoke("Downloading MeasurementTools...");
            // Two steps share this entity type. This step uses the default table. The next step
            // fetches slave tools into the table named "MeasurementToolsSlave" and has no progress
            // message of its own, so the user still sees "Downloading MeasurementTools..." while
            // it runs.
            await ExecuteAsync<MeasurementTool, MeasurementToolResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetToolsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementtools"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementtools"),
                cancellationToken: cancellationToken);

            // MeasurementTool (SlaveTool)
            await ExecuteAsync<MeasurementTool, MeasurementToolResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetSlaveToolsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/slavemeasurementtools"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/slavemeasurementtools"),
                tableName: "MeasurementToolsSlave",
                cancellationToken: cancellationToken);

            // MeasurementCondition
            onSyncing.Invoke("Downloading MeasurementConditions...");
            // Conditions are fetched through GetConditionsAsync with the same descriptor
            // credentials as every other step.
            await ExecuteAsync<MeasurementCondition, MeasurementConditionResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetConditionsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementconditions"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementconditions"),
                cancellationToken: cancellationToken);

            // MeasurementConditionFactor
            onSyncing.Invoke("Downloading MeasurementConditionFactors...");
            // Follows the same pattern, with its own path string for both flag lookups.
            await ExecuteAsync<MeasurementConditionFactor, MeasurementConditionFactorResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetConditionFactorsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementconditionfactors"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementconditionfactors"),
                cancellationToken: cancellationToken);

            // MeasurementSet
            onSyncing.Invoke("Downloading MeasurementSets...");
            // The path string here has a capital S ("measurementSets"), unlike most of the others.
            // It is passed as written, so the flag lookup receives that exact text.
            await ExecuteAsync<MeasurementSet, MeasurementSetResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetSetsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementSets"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementSets"),
                cancellationToken: cancellationToken);

            // MeasurementPoint
            onSyncing.Invoke("Downloading MeasurementPoints...");
            // Points are fetched only after sets, because each await finishes before the next step
            // begins.
            await ExecuteAsync<MeasurementPoint, MeasurementPointResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetPointsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementpoints"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementpoints"),
                cancellationToken: cancellationToken);

            // MeasurementPointToolRange
            onSyncing.Invoke("Downloading MeasurementPointToolRanges...");
            // The service method keeps the full "Measurement" prefix in its name, but the call
            // shape is unchanged.
            await ExecuteAsync<MeasurementPointToolRange, MeasurementPointToolRangeResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetMeasurementPointToolRangesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementpointtoolranges"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementpointtoolranges"),
                cancellationToken: cancellationToken);

            // MeasurementPointTolerance
            onSyncing.Invoke("Downloading MeasurementPointTolerances...");
            // Tolerances use GetPointTolerancesAsync and the lowercase path
            // "measurementpointtolerances".
            await ExecuteAsync<MeasurementPointTolerance, MeasurementPointToleranceResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetPointTolerancesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementpointtolerances"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementpointtolerances"),
                cancellationToken: cancellationToken);

            // MeasurementField
            onSyncing.Invoke("Downloading MeasurementFields...");
            // Like the sets step, the path has a capital letter ("measurementFields") and is
            // passed unchanged to both flag lookups.
            await ExecuteAsync<MeasurementField, MeasurementFieldResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetFieldsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurementFields"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurementFields"),
                cancellationToken: cancellationToken);

            // Measurement
            onSyncing.Invoke("Downloading Measurements...");
            // The entity type is written as Domain.Models.Measurements.Measurement. It resolves
            // against the enclosing Sydabex.Mobile.Synchronization namespace, so it names the
            // imported domain model explicitly.
            await ExecuteAsync<Domain.Models.Measurements.Measurement, MeasurementResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetMeasurementsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/measurements"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/measurements"),
                cancellationToken: cancellationToken);

            // EmployeeToolSelection
            onSyncing.Invoke("Downloading EmployeeToolSelections...");
            // This is the final step; the task returned by Sync completes only after it does.
            await ExecuteAsync<EmployeeToolSelection, EmployeeToolSelectionResponse>(descriptor,
                async (SyncRequest request, CancellationToken token) =>
                        await _measurementService.GetEmployeeToolSelectionsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/employeetoolselections"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/employeetoolselections"),
                cancellationToken: cancellationToken);
        }
    }
}
