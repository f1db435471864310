using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Extensions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Put.Measurements;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    /// <summary>
    /// Pushes device-created measurement records to the server and re-keys the local copies with
    /// the ids the server issued. Each entity type has its own method; callers must run them so
    /// that a parent type is re-keyed before its children are sent, because the children carry the
    /// parent's id.
    /// </summary>
    internal sealed class SyncMeasurementService : ISyncMeasurementService
    {
        #region props

        private readonly IMeasurementService _httpMeasurementService;

        private readonly ISyncUnitOfWork _uow;

        #endregion

        #region Constructors

        public SyncMeasurementService(IMeasurementService measurementService, ISyncUnitOfWork uow)
        {
            _httpMeasurementService = measurementService;
            _uow = uow;
        }

        #endregion

        #region methods

        public async Task SendNewMeasurementToolsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementTools = await _uow.MeasurementToolRepository.GetNewEntitiesAsync();
            if (measurementTools.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementToolsAsync(measurementTools.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementTool>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            // Only items the server reports as changed take part. If nothing changed, the local
            // records stay as they are and nothing is re-keyed.
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementTools = measurementTools.GetChangedEntities(originalIds);
            var newMeasurementTools = oldMeasurementTools.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementTools.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            newMeasurementTools.ForEach(item =>
            {
                if (item.MainMeasurementToolId.HasValue)
                {
                    // A main tool created in the same batch gets a new id too, so the reference is
                    // mapped to its server id. References to tools that were already synced stay
                    // as they are.
                    if (originalIds.Contains(item.MainMeasurementToolId.Value)) // The main tool was created on the server in the same request
                    {
                        item.MainMeasurementToolId = addedItems.Where(tool => tool.OriginalId == item.MainMeasurementToolId).Select(mTool => mTool.ServerId).FirstOrDefault();
                    }
                }
            });

            var tmpNewValItems = oldMeasurementTools.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            foreach (var item in tmpNewValItems)
            {
                // Shifting by ExtraOverlapValue gives a temporary row whose key differs from both
                // the original id and the server id. Dependants can point at it while the original
                // row is deleted and the server-keyed row is inserted. Example: original id -5
                // with an overlap value of V becomes V - 5.
                item.Id += Constants.ExtraOverlapValue;
                // The self-reference is cleared on the temporary copy, so that it never points at
                // a tool that is about to be deleted.
                item.MainMeasurementToolId = null;
            }

            // Add the entities with the overlap ids
            _uow.MeasurementToolRepository.AddRange(tmpNewValItems);

            await _uow.CompleteAsync();

            // Dependants are loaded only after the overlap rows are saved, so that the foreign
            // keys moved below have an existing target row.
            var measurements = await _uow.MeasurementRepository.GetEnititiesByFilterAsync(item => (item.MeasurementToolId != null && originalIds.Contains(item.MeasurementToolId.Value)) || (item.MeasurementAdditionalToolId != null && originalIds.Contains(item.MeasurementAdditionalToolId.Value)));

            measurements.ForEach(item =>
            {
                if (item.MeasurementToolId.HasValue && originalIds.Contains(item.MeasurementToolId.Value))
                {
                    item.MeasurementToolId += Constants.ExtraOverlapValue;
                }
                if (item.MeasurementAdditionalToolId.HasValue && originalIds.Contains(item.MeasurementAdditionalToolId.Value))
                {
                    item.MeasurementAdditionalToolId += Constants.ExtraOverlapValue;
                }
            });

            var measurementPoints = await _uow.MeasurementPointRepository.GetEnititiesByFilterAsync(item => (item.MeasurementToolId != null && originalIds.Contains(item.MeasurementToolId.Value)) || (item.MeasurementAdditionalToolId != null && originalIds.Contains(item.MeasurementAdditionalToolId.Value)));

            measurementPoints.ForEach(item =>
            {
                if (item.MeasurementToolId.HasValue && originalIds.Contains(item.MeasurementToolId.Value))
                {
                    item.MeasurementToolId += Constants.ExtraOverlapValue;
                }
                if (item.MeasurementAdditionalToolId.HasValue && originalIds.Contains(item.MeasurementAdditionalToolId.Value))
                {
                    item.MeasurementAdditionalToolId += Constants.ExtraOverlapValue;
                }
            });

            // Now, we need to remove the relations between the old entities to avoid the error when relationships are deleted after entity delete
            foreach (var item in oldMeasurementTools)
            {
                // The navigations are detached from the rows being deleted, so that Entity
                // Framework does not cascade to or null out the dependants that now point at the
                // overlap rows.
                item.Measurements = null;
                item.MainMeasurementToolId = null;
            }

            // Delete old entities that has not been synced
            _uow.MeasurementToolRepository.RemoveRange(oldMeasurementTools);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementToolRepository.AddRange(newMeasurementTools);

            // Assigning the navigation instead of the id lets Entity Framework write the new key
            // when the save runs, and it relinks every dependant to the server-keyed row.
            foreach (var newItem in addedItems.GetInserted())
            {
                var newMeasurementTool = newMeasurementTools.GetEntityByServerId(newItem.ServerId);

                // The overlap ids are matched here instead of the original ids, because the
                // dependants were moved onto the overlap rows before the original rows were
                // deleted.
                foreach (var item in measurements.Where(item => (item.MeasurementToolId == newItem.OriginalId + Constants.ExtraOverlapValue) || (item.MeasurementAdditionalToolId == newItem.OriginalId + Constants.ExtraOverlapValue)).ToArray())
                {
                    if (item.MeasurementToolId == (newItem.OriginalId + Constants.ExtraOverlapValue))
                    {
                        item.MeasurementTool = newMeasurementTool;
                    }
                    if (item.MeasurementAdditionalToolId == (newItem.OriginalId + Constants.ExtraOverlapValue))
                    {
                        item.MeasurementAdditionalTool = newMeasurementTool;
                    }
                }

                foreach (var item in measurementPoints.Where(item => (item.MeasurementToolId == newItem.OriginalId + Constants.ExtraOverlapValue) || (item.MeasurementAdditionalToolId == newItem.OriginalId + Constants.ExtraOverlapValue)).ToArray())
                {
                    if (item.MeasurementToolId == (newItem.OriginalId + Constants.ExtraOverlapValue))
                    {
                        item.MeasurementTool = newMeasurementTool;
                    }
                    if (item.MeasurementAdditionalToolId == (newItem.OriginalId + Constants.ExtraOverlapValue))
                    {
                        item.MeasurementAdditionalTool = newMeasurementTool;
                    }
                }
            }

            // Remove the measurement tools with overlap ids
            foreach (var item in tmpNewValItems)
            {
                // Every dependant now points at a server-keyed row, so the overlap rows are
                // deleted. The same save also inserts the new rows and writes the relinked foreign
                // keys.
                item.Measurements = null;
            }

            _uow.MeasurementToolRepository.RemoveRange(tmpNewValItems);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Tool selections have no dependants that are re-keyed here, so the original rows are
        /// swapped straight for server-keyed copies, without an overlap step.
        /// </summary>
        public async Task SendNewEmployeeToolSelectionsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetNewRecordsToSyncAsync();
            if (employeeToolSelections.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddEmployeeToolSelectionsAsync(employeeToolSelections.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.EmployeeToolSelection>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldEmployeeToolSelections = employeeToolSelections.GetChangedEntities(originalIds);
            var newEmployeeToolSelections = oldEmployeeToolSelections.SelectByIds(originalIds).Select(item => { return item.CloneProperties(true); }).ToList();

            // Update the primary key from the created entities in the server
            newEmployeeToolSelections.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.EmployeeToolSelectionRepository.RemoveRange(oldEmployeeToolSelections);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.EmployeeToolSelectionRepository.AddRange(newEmployeeToolSelections);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Send the new measurement measurement sets
        /// </summary>
        public async Task SendNewMeasurementSetsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            // Send to the server the new items saved in the device
            var measurementSets = await _uow.MeasurementSetRepository.GetNewEntitiesAsync();
            if (measurementSets.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementSetsAsync(measurementSets.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementSet>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementSets = measurementSets.GetChangedEntities(originalIds);
            var newMeasurementSets = oldMeasurementSets.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementSets.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Create new entities with the primary key stored in the sync db(increase it)
            var setsWithOverlapIds = oldMeasurementSets.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            foreach (var item in setsWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Add the entities with the overlap ids
            _uow.MeasurementSetRepository.AddRange(setsWithOverlapIds);

            await _uow.CompleteAsync();

            // Points and fields are loaded by the original set id, after the overlap sets exist.
            // Their set id is then moved onto those rows.
            var measurementPoints = await _uow.MeasurementPointRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementSetId));
            var measurementFields = await _uow.MeasurementFieldRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementSetId));


            measurementPoints.ForEach(item =>
            {
                item.MeasurementSetId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementFields.ForEach(item =>
            {
                item.MeasurementSetId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            // Now, we need to remove the relations between the old entities to avoid the error when relationships are deleted after entity delete
            foreach (var item in oldMeasurementSets)
            {
                // The child collections are detached before the delete, so that removing the old
                // sets does not touch the points and fields that were just moved.
                item.MeasurementPoints = null;
                item.MeasurementFields = null;
            }

            // Delete old entities that has not been synced
            _uow.MeasurementSetRepository.RemoveRange(oldMeasurementSets);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementSetRepository.AddRange(newMeasurementSets);

            // Update the ids for the measurement points and fields
            foreach (var newItem in addedItems.GetInserted())
            {
                var newMeasurementSet = newMeasurementSets.GetEntityByServerId(newItem.ServerId);
                // ToList takes a snapshot before the navigation is changed, because assigning it
                // can also change MeasurementSetId once tracking picks it up.
                foreach (var item in measurementPoints.Where(item => item.MeasurementSetId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementSet = newMeasurementSet;
                }

                foreach (var item in measurementFields.Where(item => item.MeasurementSetId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementSet = newMeasurementSet;
                }
            }

            // Remove the measurement sets with overlap ids
            foreach (var item in setsWithOverlapIds)
            {
                item.MeasurementPoints = null;
                item.MeasurementFields = null;
            }

            _uow.MeasurementSetRepository.RemoveRange(setsWithOverlapIds);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Fields have no dependants that are re-keyed here, so a plain delete-then-insert swap is
        /// enough.
        /// </summary>
        public async Task SendNewMeasurementFieldsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementFields = await _uow.MeasurementFieldRepository.GetNewEntitiesAsync();
            if (measurementFields.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementFieldsAsync(measurementFields.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementField>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementFields = measurementFields.GetChangedEntities(originalIds);
            var newMeasurementFields = oldMeasurementFields.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementFields.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.MeasurementFieldRepository.RemoveRange(oldMeasurementFields);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementFieldRepository.AddRange(newMeasurementFields);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// The tool ranges are leaves here. Their old rows are removed and saved first, then the
        /// copies keyed by server id are added.
        /// </summary>
        public async Task SendNewMeasurementPointToolRangesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetNewEntitiesAsync();
            if (measurementPointToolRanges.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementPointToolRangesAsync(measurementPointToolRanges.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementPointToolRange>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementPointToolRanges = measurementPointToolRanges.GetChangedEntities(originalIds);
            var newMeasurementPointToolRanges = oldMeasurementPointToolRanges.SelectByIds(originalIds).Select(item => { return item.CloneProperties(true); }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementPointToolRanges.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.MeasurementPointToolRangeRepository.RemoveRange(oldMeasurementPointToolRanges);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementPointToolRangeRepository.AddRange(newMeasurementPointToolRanges);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// This follows the same overlap pattern. Measurements, tolerances, tool ranges and points
        /// linked to a re-keyed point are all moved to the temporary point first.
        /// </summary>
        public async Task SendNewMeasurementPointAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementPoints = await _uow.MeasurementPointRepository.GetNewEntitiesAsync();
            if (measurementPoints.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementPointsAsync(measurementPoints.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementPoint>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementPoints = measurementPoints.GetChangedEntities(originalIds);
            var newMeasurementPoints = oldMeasurementPoints.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementPoints.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            newMeasurementPoints.ForEach(item =>
            {
                // A linked point created in the same batch gets a new id too, so the link is mapped to its server id.
                if (item.LinkedMeasurementPointId.HasValue && originalIds.Contains(item.LinkedMeasurementPointId.Value))
                {
                    item.LinkedMeasurementPointId = addedItems.Where(point => point.OriginalId == item.LinkedMeasurementPointId).Select(mPoint => mPoint.ServerId).FirstOrDefault();
                }
            });

            // Create new entities with the primary key stored in the sync db(increase it)
            var pointsWithOverlapIds = oldMeasurementPoints.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            foreach (var item in pointsWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Add the entities with the overlap ids
            _uow.MeasurementPointRepository.AddRange(pointsWithOverlapIds);

            await _uow.CompleteAsync();

            var measurements = await _uow.MeasurementRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementPointId));
            var measurementToleranceRanges = await _uow.MeasurementPointToleranceRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementPointId));
            var measurementPointToleranceRanges = await _uow.MeasurementPointToolRangeRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementPointId));

            // Points can link to other points, so links that target a re-keyed point must be moved
            // as well. Otherwise deleting the old point would break them.
            var measurementPointWithLinks = await _uow.MeasurementPointRepository.GetEnititiesByFilterAsync(item => item.LinkedMeasurementPointId != null && originalIds.Contains(item.LinkedMeasurementPointId.Value));

            measurements.ForEach(item =>
            {
                item.MeasurementPointId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementToleranceRanges.ForEach(item =>
            {
                item.MeasurementPointId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementPointToleranceRanges.ForEach(item =>
            {
                item.MeasurementPointId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementPointWithLinks.ForEach(item =>
            {
                item.LinkedMeasurementPointId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            // Now, we need to remove the relations between the old entities to avoid the error when relationships are deleted after entity delete
            foreach (var item in oldMeasurementPoints)
            {
                item.Measurements = null;
                item.MeasurementPointTolerances = null;
                item.MeasurementPointToolRanges = null;
            }

            // Delete old entities that has not been synced
            _uow.MeasurementPointRepository.RemoveRange(oldMeasurementPoints);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementPointRepository.AddRange(newMeasurementPoints);

            // Update the ids for the measurements, tolerances, tool ranges and linked points
            foreach (var newItem in addedItems.GetInserted())
            {
                var newMeasurementPoint = newMeasurementPoints.GetEntityByServerId(newItem.ServerId);

                foreach (var item in measurements.Where(item => item.MeasurementPointId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementPoint = newMeasurementPoint;
                }

                foreach (var item in measurementToleranceRanges.Where(item => item.MeasurementPointId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    // Tolerances are relinked by setting the raw key, while the other dependants
                    // are relinked through the navigation. Either way they end up with the server
                    // id once the save runs.
                    item.MeasurementPointId = newMeasurementPoint.Id;
                }

                foreach (var item in measurementPointToleranceRanges.Where(item => item.MeasurementPointId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementPoint = newMeasurementPoint;
                }

                foreach (var item in measurementPointWithLinks.Where(item => (item.LinkedMeasurementPointId == newItem.OriginalId + Constants.ExtraOverlapValue)).ToList())
                {
                    item.LinkedMeasurementPoint = newMeasurementPoint;
                }
            }

            // Remove the measurement points with overlap ids
            foreach (var item in pointsWithOverlapIds)
            {
                item.Measurements = null;
                item.MeasurementPointTolerances = null;
                item.MeasurementPointToolRanges = null;
            }

            _uow.MeasurementPointRepository.RemoveRange(pointsWithOverlapIds);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Tolerances are not parents of anything re-keyed here, so the original rows are swapped
        /// directly for the server-keyed copies.
        /// </summary>
        public async Task SendNewMeasurementPointToleranceAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementPointTolerances = await _uow.MeasurementPointToleranceRepository.GetNewEntitiesAsync();
            if (measurementPointTolerances.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementPointTolerancesAsync(measurementPointTolerances.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementPointTolerance>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementPointTolerances = measurementPointTolerances.GetChangedEntities(originalIds);
            var newMeasurementPointTolerances = oldMeasurementPointTolerances.SelectByIds(originalIds).Select(item => { return item.CloneProperties(true); }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementPointTolerances.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.MeasurementPointToleranceRepository.RemoveRange(oldMeasurementPointTolerances);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementPointToleranceRepository.AddRange(newMeasurementPointTolerances);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// This follows the overlap pattern, with measurements and condition factors as the
        /// dependants. Only measurements that have a condition are moved.
        /// </summary>
        public async Task SendNewMeasurementConditionsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurementPointTolerances = await _uow.MeasurementConditionRepository.GetNewEntitiesAsync();
            if (measurementPointTolerances.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementConditionsAsync(measurementPointTolerances.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementCondition>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementConditions = measurementPointTolerances.GetChangedEntities(originalIds);
            var newMeasurementConditions = oldMeasurementConditions.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementConditions.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Create new entities with the primary key stored in the sync db(increase it)
            var tmpNewValItems = oldMeasurementConditions.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            foreach (var item in tmpNewValItems)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Add the entities with the overlap ids
            _uow.MeasurementConditionRepository.AddRange(tmpNewValItems);

            await _uow.CompleteAsync();

            var measurements = await _uow.MeasurementRepository.GetEnititiesByFilterAsync(item => item.MeasurementConditionId != null && originalIds.Contains(item.MeasurementConditionId.Value));
            var measurementConditionFactors = await _uow.MeasurementConditionFactorRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementConditionId));

            measurements.ForEach(item =>
            {
                item.MeasurementConditionId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementConditionFactors.ForEach(item =>
            {
                item.MeasurementConditionId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            // Now, we need to remove the relations between the old entities to avoid the error when relationships are deleted after entity delete
            foreach (var item in oldMeasurementConditions)
            {
                item.Measurements = null;
                item.MeasurementConditionFactors = null;
            }

            // Delete old entities that has not been synced
            _uow.MeasurementConditionRepository.RemoveRange(oldMeasurementConditions);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementConditionRepository.AddRange(newMeasurementConditions);

            // Update the ids for the measurements and condition factors
            foreach (var newItem in addedItems.GetInserted())
            {
                var newMeasurementCondition = newMeasurementConditions.GetEntityByServerId(newItem.ServerId);

                foreach (var item in measurements.Where(item => item.MeasurementConditionId == newItem.OriginalId + Constants.ExtraOverlapValue).ToArray())
                {
                    item.MeasurementCondition = newMeasurementCondition;
                }

                foreach (var item in measurementConditionFactors.Where(item => item.MeasurementConditionId == newItem.OriginalId + Constants.ExtraOverlapValue).ToArray())
                {
                    item.MeasurementCondition = newMeasurementCondition;
                }
            }

            // Remove the measurement conditions with overlap ids
            foreach (var item in tmpNewValItems)
            {
                item.MeasurementConditionFactors = null;
                item.Measurements = null;
            }

            _uow.MeasurementConditionRepository.RemoveRange(tmpNewValItems);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Factors can repeat a condition and factor pair. Only one of each pair is sent, which
        /// stops the server from receiving duplicates.
        /// </summary>
        public async Task SendNewMeasurementConditionFactorsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var mConditionFactors = await _uow.MeasurementConditionFactorRepository.GetNewEntitiesAsync();
            if (mConditionFactors.Empty())
            {
                return;
            }

            // DistinctBy keeps the first factor of each pair. The remaining duplicates are never
            // sent and keep their local ids.
            var mConditionFactorsTmp = mConditionFactors.DistinctBy(item => new { item.MeasurementConditionId, item.FactorId }).ToArray();

            var addedItems = await _httpMeasurementService.AddMeasurementConditionFactorsAsync(mConditionFactorsTmp.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementConditionFactor>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            // The original ids are read before the filtering for unchanged items, unlike the other
            // methods. This set can therefore include items that the filter later drops.
            var originalIds = addedItems.GetOriginalIdsFromInserted();

            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // The search runs over the full local list, not over the de-duplicated one, so every
            // local row whose id the server returned is swapped.
            var oldMeasurementConditionFactors = mConditionFactors.GetChangedEntities(originalIds);
            var newMeasurementConditionFactors = oldMeasurementConditionFactors.SelectByIds(originalIds).Select(item => { return item.CloneProperties(true); }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementConditionFactors.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.MeasurementConditionFactorRepository.RemoveRange(oldMeasurementConditionFactors);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementConditionFactorRepository.AddRange(newMeasurementConditionFactors);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// This follows the overlap pattern, with measurements and measurement sets as the
        /// dependants of a batch.
        /// </summary>
        public async Task SendNewMeasurementBatchesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            // Send to the server the new items saved in the device
            var measurementBatches = await _uow.MeasurementBatchRepository.GetNewEntitiesAsync();
            if (measurementBatches.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementBatchesAsync(measurementBatches.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.MeasurementBatch>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurementBatches = measurementBatches.GetChangedEntities(originalIds);
            var newMeasurementBatches = oldMeasurementBatches.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurementBatches.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Create new entities with the primary key stored in the sync db(increase it)
            var batchesWithOverlapIds = oldMeasurementBatches.SelectByIds(originalIds).Select(item =>
            {
                return item.CloneProperties(true);
            }).ToList();

            foreach (var item in batchesWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Add the entities with the overlap ids
            _uow.MeasurementBatchRepository.AddRange(batchesWithOverlapIds);

            await _uow.CompleteAsync();

            var measurements = await _uow.MeasurementRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementBatchId));
            var measurementSets = await _uow.MeasurementSetRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.MeasurementBatchId));


            measurements.ForEach(item =>
            {
                item.MeasurementBatchId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            measurementSets.ForEach(item =>
            {
                item.MeasurementBatchId += Constants.ExtraOverlapValue; // Point to the overlap id
            });

            // Now, we need to remove the relations between the old entities to avoid the error when relationships are deleted after entity delete
            foreach (var item in oldMeasurementBatches)
            {
                item.Measurements = null;
                item.MeasurementSets = null;
            }

            // Delete old entities that has not been synced
            _uow.MeasurementBatchRepository.RemoveRange(oldMeasurementBatches);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementBatchRepository.AddRange(newMeasurementBatches);

            // Update the ids for the measurements and measurement sets
            foreach (var newItem in addedItems.GetInserted())
            {
                // First throws if the server returned an id for which no re-keyed batch exists,
                // which stops the sync instead of leaving the dependants unlinked.
                var newMeasurementBatch = newMeasurementBatches.First(item => item.Id == newItem.ServerId);
                foreach (var item in measurements.Where(item => item.MeasurementBatchId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementBatch = newMeasurementBatch;
                }

                foreach (var item in measurementSets.Where(item => item.MeasurementBatchId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.MeasurementBatch = newMeasurementBatch;
                }
            }

            // Remove the measurement batches with overlap ids
            foreach (var item in batchesWithOverlapIds)
            {
                item.MeasurementSets = null;
                item.Measurements = null;
            }

            _uow.MeasurementBatchRepository.RemoveRange(batchesWithOverlapIds);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Measurements are leaves, so a direct delete-then-insert swap re-keys them. Their parents
        /// must already carry server ids by this point.
        /// </summary>
        public async Task SendNewMeasurementsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var measurements = await _uow.MeasurementRepository.GetNewEntitiesAsync();
            if (measurements.Empty())
            {
                return;
            }

            var addedItems = await _httpMeasurementService.AddMeasurementsAsync(measurements.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Measurements.Measurement>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Save the new items in the device with the ids created in the server
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            var oldMeasurements = measurements.GetChangedEntities(originalIds);
            var newMeasurements = oldMeasurements.SelectByIds(originalIds).Select(item => { return item.CloneProperties(true); }).ToList();

            // Update the primary key from the created entities in the server
            newMeasurements.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Delete old entities that has not been synced
            _uow.MeasurementRepository.RemoveRange(oldMeasurements);

            await _uow.CompleteAsync();

            // Add the new entities with the real id(not negative)
            _uow.MeasurementRepository.AddRange(newMeasurements);

            await _uow.CompleteAsync();
        }

        #endregion
    }
}
