/*
 * Sends locally created asset data to the server, then rewrites the local store so each row the
 * server inserted is keyed by the server's id. Every public method follows one path: read new rows
 * through the shared unit of work, map and send them through the HTTP asset service, and, if any
 * items come back as changed, replace the old local rows with clones keyed by server ids. Assets
 * and asset service records have dependent rows. Their methods move those dependents onto
 * temporary copies whose ids are shifted by Constants.ExtraOverlapValue while the keys are
 * swapped. The CompleteAsync calls between steps set the order in which the store sees each swap.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Extensions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    /// <summary>
    /// Holds no state of its own beyond the HTTP service and the unit of work, so repeated calls
    /// share whatever the unit of work tracks between saves.
    /// </summary>
    internal sealed class SyncAssetService : ISyncAssetService
    {
        private readonly IAssetService _httpAssetService;
        private readonly ISyncUnitOfWork _uow;

        public SyncAssetService(IAssetService httpAssetService, ISyncUnitOfWork uow)
        {
            _httpAssetService = httpAssetService;
            _uow = uow;
        }

        /// <summary>
        /// Re-keys new assets to their server ids and moves every dependent row (service records,
        /// vendors, tool selections, system and component links) to the re-keyed asset, using
        /// shifted overlap copies as a holding place.
        /// </summary>
        public async Task SendAssetsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var assets = await _uow.AssetRepository.GetNewEntitiesAsync();
            // With nothing new locally, no request is sent.
            if (!assets.Any())
            {
                return;
            }

            var addedItems = await _httpAssetService.AddAssetsAsync(assets.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Assets.Asset>).ToList(),
                descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            // When nothing changed, the local rows are left as they are.
            if (addedItems.Empty())
            {
                return;
            }

            var oldAssets = assets.GetChangedEntities(originalIds);
            // These clones become the final rows, so they must stay separate objects from the
            // tracked old entities that are removed later.
            var newAssets = oldAssets.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();

            // Example: a clone with local id 5 whose inserted item reports server id 1203 ends up
            // with Id 1203.
            newAssets.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // A second set of clones with ids shifted by ExtraOverlapValue. These rows are saved
            // first so dependents have a parent to point at while the original rows are removed
            // and re-added under server ids.
            var assetsWithOverlapIds = oldAssets.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();
            foreach (var dpg in assetsWithOverlapIds)
                dpg.Id += Constants.ExtraOverlapValue;

            _uow.AssetRepository.AddRange(assetsWithOverlapIds);
            // This save is needed before the dependents are shifted below, so the shifted foreign
            // keys refer to rows that already exist.
            await _uow.CompleteAsync();

            var assetServiceRecords = await _uow.AssetServiceRecordRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.AssetId));

            var assetVendors = await _uow.AssetVendorRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.AssetId));

            // AssetId is nullable here, so rows without an asset are excluded before the cast.
            var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetEnititiesByFilterAsync(item =>
                item.AssetId != null && originalIds.Contains((int)item.AssetId));

            var assetsSystem = await _uow.AssetSystemComponentRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.AssetSystemId));

            var assetsComponents = await _uow.AssetSystemComponentRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.AssetComponentId));

            // Example: a service record with AssetId 5 now points at 5 + ExtraOverlapValue, the
            // overlap copy saved above.
            assetServiceRecords.ForEach(item => { item.AssetId += Constants.ExtraOverlapValue; });
            assetVendors.ForEach(item => { item.AssetId += Constants.ExtraOverlapValue; });
            employeeToolSelections.ForEach(item => { item.AssetId += Constants.ExtraOverlapValue; });
            assetsSystem.ForEach(item => { item.AssetSystemId += Constants.ExtraOverlapValue; });
            assetsComponents.ForEach(item => { item.AssetComponentId += Constants.ExtraOverlapValue; });

            // The loaded dependents now refer to the overlap copies, so the child collections on
            // the old assets are cleared before those assets are removed.
            foreach (var dpg in oldAssets)
            {
                dpg.AssetServiceRecords = null;
                dpg.AssetVendors = null;
                dpg.EmployeeToolSelections = null;
                dpg.AssetSystemComponents = null;
                dpg.AssetSystems = null;
            }

            _uow.AssetRepository.RemoveRange(oldAssets);
            // Saving the removal before adding the new rows frees the old keys, so a server id
            // equal to another old row's local id does not clash on insert.
            await _uow.CompleteAsync();
            _uow.AssetRepository.AddRange(newAssets);

            foreach (var newItem in addedItems.GetInserted())
            {
                var newAsset = newAssets.GetEntityByServerId(newItem.ServerId);
                // Dependents are matched by OriginalId plus the shift, because that is where they
                // were parked above.
                var assetsServiceRecordsFiltered = assetServiceRecords.Where(item => item.AssetId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var assetsVendorsFiltered = assetVendors.Where(item => item.AssetId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var employeeToolSelectionsFiltered = employeeToolSelections.Where(item => item.AssetId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var assetsFiltered = assetsSystem.Where(item => item.AssetSystemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var componentsFiltered = assetsComponents.Where(item => item.AssetComponentId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                foreach (var assetsServiceRecordsFilter in assetsServiceRecordsFiltered)
                {
                    assetsServiceRecordsFilter.Asset = newAsset;
                }

                foreach (var assetsVendorFilter in assetsVendorsFiltered)
                {
                    assetsVendorFilter.Asset = newAsset;
                }

                foreach (var employeeToolSelectionFilter in employeeToolSelectionsFiltered)
                {
                    // Here the key is set directly rather than the navigation property;
                    // newAsset.Id already holds the server id.
                    employeeToolSelectionFilter.AssetId = newAsset.Id;
                }

                foreach (var assetFilter in assetsFiltered)
                {
                    assetFilter.AssetSystem = newAsset;
                }

                foreach (var componentFilter in componentsFiltered)
                {
                    componentFilter.AssetComponent = newAsset;
                }
            }

            // The overlap copies are removed in turn, after clearing their collections so the
            // re-parented dependents stay in place.
            foreach (var dpg in assetsWithOverlapIds)
            {
                dpg.AssetServiceRecords = null;
                dpg.AssetVendors = null;
                dpg.EmployeeToolSelections = null;
                dpg.AssetSystemComponents = null;
                dpg.AssetSystems = null;
            }

            _uow.AssetRepository.RemoveRange(assetsWithOverlapIds);
            // This single save commits the new assets, the re-parented dependents and the removal
            // of the overlap copies together.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Does the same swap as SendAssetsAsync for asset service records, whose only dependents
        /// handled here are service order items.
        /// </summary>
        public async Task SendAssetServiceRecordsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var assetServiceRecords = await _uow.AssetServiceRecordRepository.GetNewEntitiesAsync();
            if (!assetServiceRecords.Any())
            {
                return;
            }

            var addedItems = await _httpAssetService.AddAssetServiceRecordsAsync(
                assetServiceRecords.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Assets.AssetServiceRecord>).ToList(),
                descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldAssetServiceRecords = assetServiceRecords.GetChangedEntities(originalIds);
            var newAssetServiceRecords = oldAssetServiceRecords.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();

            newAssetServiceRecords.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Overlap copies with shifted ids keep service order items attached while the
            // originals are replaced.
            var assetServiceRecordsWithOverlapIds = oldAssetServiceRecords.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();
            foreach (var dpg in assetServiceRecordsWithOverlapIds)
                dpg.Id += Constants.ExtraOverlapValue;

            _uow.AssetServiceRecordRepository.AddRange(assetServiceRecordsWithOverlapIds);
            await _uow.CompleteAsync();

            var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEnititiesByFilterAsync(item =>
                originalIds.Contains(item.AssetServiceRecordId));

            // Moves each matching service order item onto its record's overlap copy, for example
            // record 7 to 7 + ExtraOverlapValue.
            serviceOrderItems.ForEach(item => { item.AssetServiceRecordId += Constants.ExtraOverlapValue; });

            foreach (var dpg in oldAssetServiceRecords)
            {
                // Cleared so removing the old records does not touch the service order items
                // already moved to the overlap copies.
                dpg.ServiceOrderItems = null;
            }

            _uow.AssetServiceRecordRepository.RemoveRange(oldAssetServiceRecords);
            // Saved before the add so old local keys are released before server-keyed rows arrive.
            await _uow.CompleteAsync();

            _uow.AssetServiceRecordRepository.AddRange(newAssetServiceRecords);

            foreach (var newItem in addedItems.GetInserted())
            {
                var newAssetServiceRecord = newAssetServiceRecords.GetEntityByServerId(newItem.ServerId);
                // Finds the items parked on this record's overlap id and attaches them to the
                // server-keyed clone.
                foreach (var serviceOrderItem in serviceOrderItems.Where(item => item.AssetServiceRecordId == newItem.OriginalId + Constants.ExtraOverlapValue)
                    .ToList())
                {
                    serviceOrderItem.AssetServiceRecord = newAssetServiceRecord;
                }
            }

            foreach (var dpg in assetServiceRecordsWithOverlapIds)
            {
                dpg.ServiceOrderItems = null;
            }

            _uow.AssetServiceRecordRepository.RemoveRange(assetServiceRecordsWithOverlapIds);
            // Commits the new records, the re-attached items and the removal of the overlap copies
            // in one save.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Asset vendors have no dependents handled here, so only the remove-then-add swap is done,
        /// with no overlap copies.
        /// </summary>
        public async Task SendAssetVendorsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var assetVendors = await _uow.AssetVendorRepository.GetNewEntitiesAsync();
            if (!assetVendors.Any())
            {
                return;
            }

            var addedItems = await _httpAssetService.AddAssetVendorsAsync(assetVendors.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Assets.AssetVendor>).ToList(),
                descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldAssetVendors = assetVendors.GetChangedEntities(originalIds);
            var newAssetVendors = oldAssetVendors.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();

            newAssetVendors.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            _uow.AssetVendorRepository.RemoveRange(oldAssetVendors);
            // Saving the removal first keeps a server id that equals an old local id from clashing
            // with the added rows.
            await _uow.CompleteAsync();

            _uow.AssetVendorRepository.AddRange(newAssetVendors);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Uses the same dependent-free swap as SendAssetVendorsAsync, applied to asset system
        /// component links.
        /// </summary>
        public async Task SendAssetsSystemComponentAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var assetSystemComponents = await _uow.AssetSystemComponentRepository.GetNewEntitiesAsync();
            if (!assetSystemComponents.Any())
            {
                return;
            }

            var addedItems = await _httpAssetService.AddAssetsSystemComponentAsync(assetSystemComponents.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Assets.AssetSystemComponent>).ToList(),
                descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldAssetsSystemComponent = assetSystemComponents.GetChangedEntities(originalIds);
            var newAssetsSystemComponent = oldAssetsSystemComponent.SelectByIds(originalIds).Select(item => item.CloneProperties()).ToList();

            newAssetsSystemComponent.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            _uow.AssetSystemComponentRepository.RemoveRange(oldAssetsSystemComponent);
            // Saving here, before the add, frees the old local keys for the server-keyed rows.
            await _uow.CompleteAsync();

            _uow.AssetSystemComponentRepository.AddRange(newAssetsSystemComponent);
            await _uow.CompleteAsync();
        }
    }
}
