/*
 * Deletions are handled in two phases. First, ten entity kinds go one after another through the
 * inherited DeleteAsync, each with an endpoint path and a delegate that forwards body, guid,
 * domain, path and token to the common service. Then the server's deleted items are pulled page by
 * page, starting from the last sync time. Each page is grouped by table, and the ids are removed
 * through the repository the unit of work returns for that table, with a commit after each table.
 * Every step is awaited, so the phases and kinds run strictly in order.
 */
namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    using Base;
    using Descriptors;
    using Core.Interfaces;
    using Queuing;
    using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
    using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
    using Services.DataRequest.Interfaces;
    using Storage.Extensions;
    using Storage.Persistance.Uow;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Core.Utils;

    internal sealed class SyncDeletedModule : BaseSyncModule, ISyncModule
    {
        private readonly ICommonService _commonService;
        /// <summary>
        /// Only CompanyId is read from the context; it is added to the company filter used when
        /// pulling server deletions.
        /// </summary>
        private readonly ISydabexContext _sydabexContext;

        public SyncDeletedModule(ISyncUnitOfWork uow,
                                 ICommonService commonService,
                                 ISynchronizationQueueManager syncService,
                                 ISydabexContext sydabexContext)
            : base(uow, syncService)
        {
            _commonService = commonService;
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// onSyncing must not be null; it gets one message for each of the ten kinds in the first
        /// phase and none while server deletions are pulled.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing.Invoke("Deleting ServiceOrderTasks...");
            // Each DeleteAsync call is awaited before the next starts, so the order of these
            // blocks is the order in which the kinds are processed.
            await DeleteAsync<ServiceOrderTask>(descriptor, "api/sync/serviceordertasks",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting ServiceOrderItemTasks...");
            await DeleteAsync<ServiceOrderItemTask>(descriptor, "api/sync/serviceorderitemtasks",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting ServiceOrderItemParts...");
            await DeleteAsync<ServiceOrderItemPart>(descriptor, "api/sync/serviceorderitemparts",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting ServiceOrderItems...");
            await DeleteAsync<ServiceOrderItem>(descriptor, "api/sync/serviceorderitems",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting MeasurementBatches...");
            await DeleteAsync<MeasurementBatch>(descriptor, "api/sync/measurementbatches",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting MeasurementSets...");
            await DeleteAsync<MeasurementSet>(descriptor, "api/sync/measurementSets",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting MeasurementPoints...");
            await DeleteAsync<MeasurementPoint>(descriptor, "api/sync/measurementpoints",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting MeasurementPointTolerances...");
            await DeleteAsync<MeasurementPointTolerance>(descriptor, "api/sync/measurementpointtolerances",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting ServiceOrderItemFields...");
            await DeleteAsync<ServiceOrderItemField>(descriptor, "api/sync/serviceorderitemfields",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            onSyncing.Invoke("Deleting EmployeeToolSelections...");
            await DeleteAsync<EmployeeToolSelection>(descriptor, "api/sync/employeetoolselections",
                async (body, guid, domain, path, httpCancellationToken) =>
                {
                    return await _commonService.DeleteAsync(body, guid, domain, path, httpCancellationToken);
                }, cancellationToken);

            // When the descriptor has no previous sync time, Constants.DefaultLastSyncOnUtc is
            // used instead; the same timestamp goes with every page request, and only fromId
            // changes between pages.
            var lastDeletedItemSyncedOnUtc = descriptor.LastSyncOnUtc ?? Constants.DefaultLastSyncOnUtc;
            // fromId is the paging cursor: 0 for the first request, then the Id of the last item
            // of the previous page.
            var fromId = 0;
            // The current company is added to the client companies and duplicates are removed; for
            // example {3, 5} with CompanyId 5 stays {3, 5}, while CompanyId 7 gives {3, 5, 7}.
            var clientCompanyIds = descriptor.ClientCompanyIds.Union(new[] { _sydabexContext.CompanyId }).Distinct().ToArray();
            // The loop has one exit: the server returning an empty page.
            while (true)
            {
                var deletedItems =
                    await _commonService.GetDeletedItemsAsync(lastDeletedItemSyncedOnUtc, descriptor.Token, descriptor.Domain, fromId, clientCompanyIds, cancellationToken);
                if (deletedItems.Count == 0)
                {
                    // no more entities 
                    break;
                }

                // Grouping by TableId means each table's repository is looked up once per page; a
                // page holding items from tables 4 and 9 yields two groups.
                foreach (var itemPerTable in deletedItems.GroupBy(item => item.TableId))
                {
                    var repository = _uow.GetRepositorySource(itemPerTable.Key);
                    // A table for which the unit of work returns no repository is skipped, so its
                    // ids are not removed locally, yet the cursor still moves past them.
                    if (repository != null)
                    {
                        // Only the ItemId values are passed, sorted ascending; ids 42, 7, 19
                        // become 7, 19, 42.
                        var itemToDelete = itemPerTable.Select(item => item.ItemId).OrderBy(item => item).Select(item => item).ToArray();
                        await repository.RemoveServerDeletedAsync(itemToDelete);
                        // A commit follows each table group, so if a later group fails, the tables
                        // already handled on that page stay saved.
                        await _uow.CompleteAsync();
                    }
                }
                // The next request starts from the Id of the last item as the server returned it;
                // a page ending with Id 250 makes the next call pass fromId 250.
                fromId = deletedItems.Last().Id;
            }
        }
    }
}
