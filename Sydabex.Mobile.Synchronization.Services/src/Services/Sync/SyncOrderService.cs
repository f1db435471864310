/*
 * Pushes locally created service-order records of several kinds to the server through
 * IOrderService, then rewrites their local primary keys to the ids the server assigned. Each
 * public method reads the rows from its repository's GetNewEntitiesAsync, maps them to sync models
 * and posts them with the descriptor's token, domain and sync dates. If the response still holds
 * entries after pruning, the method replaces each sent row with a clone that carries its server
 * key. For item tasks, contracts, orders and order items, which other tables point at, the swap
 * goes through a shadow copy whose id is shifted by Constants.ExtraOverlapValue, and the methods
 * save the shared unit of work between steps in a fixed order.
 */
using Sydabex.Core.Extensions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Specifications.ServiceOrders;
using Sydabex.Sync.Models.Put.Orders;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    /// <summary>
    /// Keeps no state between calls beyond the two injected services; every list of old, new and
    /// shadow rows lives only inside one method call.
    /// </summary>
    internal sealed class SyncOrderService : ISyncOrderService
    {
        /// <summary>
        /// Unit of work shared by all methods; each method splits its key swap across several
        /// CompleteAsync calls, and the order of those calls is what keeps keys from colliding.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;
        /// <summary>
        /// Client for the server's order endpoints; each response is read per inserted entry
        /// through its OriginalId (the local key that was sent) and its ServerId (the key to rekey
        /// the local row to).
        /// </summary>
        private readonly IOrderService _httpOrderService;

        public SyncOrderService(ISyncUnitOfWork uow, IOrderService orderService)
        {
            _uow = uow;
            _httpOrderService = orderService;
        }

        /// <summary>
        /// Item parts have no child rows handled here, so their key swap is a plain delete of the
        /// old rows followed by an insert of clones keyed by the server ids.
        /// </summary>
        public async Task SendNewItemPartsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderItemParts = await _uow.ServiceOrderItemPartRepository.GetNewEntitiesAsync();

            // Moves any ChargeDate before today up to today's date before sending: a part dated
            // yesterday at 15:00 is sent as today at 00:00, while one dated today at 09:00 or
            // later is left as it is, because DateTime.Today is midnight of the current local day.
            foreach (var item in serviceOrderItemParts)
            {
                if (item.ChargeDate < System.DateTime.Today)
                {
                    item.ChargeDate = System.DateTime.Today;
                }
            }

            // Checked after the date loop, which does nothing on an empty list; with no new parts
            // no request is made and nothing is saved.
            if (!serviceOrderItemParts.Any())
            {
                return;
            }

            // Each local row is mapped with SydabexMapper to the sync model before posting; the
            // cancellation token reaches only this HTTP call, not the repository reads or saves.
            var addedItems = await _httpOrderService
                .AddServiceOrderItemPartsAsync(serviceOrderItemParts.Select(SydabexMapper.Map<ServiceOrderItemPart>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            // The local ids are read from the response before RemoveNotChangedItems is applied to
            // it.
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            // When nothing remains after pruning, the local rows keep their current keys and
            // nothing is saved.
            if (addedItems.Empty())
            {
                return;
            }

            // The old rows keep their local ids so they can be deleted; the clones made from them
            // have their Id overwritten by UpdatePrimaryKeyFromServerAddedEntities from the
            // server's entries.
            var oldServiceOrderItemParts = serviceOrderItemParts.GetChangedEntities(originalIds);

            var newServiceOrderItemParts = oldServiceOrderItemParts.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();

            newServiceOrderItemParts.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Deleting and saving before inserting keeps the old rows and their replacements out
            // of one save, so a server key equal to a local key being removed cannot collide with
            // it.
            _uow.ServiceOrderItemPartRepository.RemoveRange(oldServiceOrderItemParts);
            await _uow.CompleteAsync();

            _uow.ServiceOrderItemPartRepository.AddRange(newServiceOrderItemParts);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Item tasks are referenced by ServiceOrderItemField rows, so the old task cannot simply
        /// be deleted; its fields are first parked on a shadow copy, then moved to the row carrying
        /// the server key.
        /// </summary>
        public async Task SendNewItemTasksAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetNewEntitiesAsync();

            if (!serviceOrderItemTasks.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrderItemTasksAsync(serviceOrderItemTasks.Select(SydabexMapper.Map<ServiceOrderItemTask>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();

            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderItemTasks = serviceOrderItemTasks.GetChangedEntities(originalIds);

            var newServiceOrderItemTasks = oldServiceOrderItemTasks.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();
            newServiceOrderItemTasks.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Worked case: a task sent with local id 5 and given server id 1042 gets a shadow with
            // id 5 + ExtraOverlapValue, its fields move from 5 to that shadow, row 5 is deleted, a
            // clone with id 1042 is added, the fields are attached to it, and the shadow is
            // deleted.
            var serviceOrderItemTasksWithOverlapIds = oldServiceOrderItemTasks.SelectByIds(originalIds)
               .Select(item => item.CloneProperties())
               .ToList();

            foreach (var item in serviceOrderItemTasksWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // The shadows are saved before any field is repointed, so the shifted key already
            // exists when the field changes are saved together with the delete below.
            _uow.ServiceOrderItemTaskRepository.AddRange(serviceOrderItemTasksWithOverlapIds);
            await _uow.CompleteAsync();

            // Only fields of the tasks being rekeyed are loaded; their foreign key is shifted by
            // the same constant so it names the shadow of their task.
            var serviceOrderItemFields = await _uow.ServiceOrderItemFieldRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemTaskId));
            serviceOrderItemFields.ForEach(item => item.ServiceOrderItemTaskId += Constants.ExtraOverlapValue);

            // Clearing the collection on each old task keeps its removal from acting on fields
            // that now belong to the shadow.
            foreach (var item in oldServiceOrderItemTasks)
            {
                item.ServiceOrderItemFields = null;
            }

            // This save writes the removal of the old tasks and the shifted field keys in one
            // step, so the fields are never left pointing at a deleted task.
            _uow.ServiceOrderItemTaskRepository.RemoveRange(oldServiceOrderItemTasks);
            await _uow.CompleteAsync();

            // The new tasks are only queued here; they, the field reassignment and the shadow
            // removal are written by the single save at the end of the method.
            _uow.ServiceOrderItemTaskRepository.AddRange(newServiceOrderItemTasks);

            // For each inserted entry, the clone holding its server key is found, and the fields
            // whose shifted key equals that entry's OriginalId plus ExtraOverlapValue are attached
            // to it.
            foreach (var newItem in addedItems.GetInserted())
            {
                var serviceOrderItemTask = newServiceOrderItemTasks.GetEntityByServerId(newItem.ServerId);

                foreach (var item in serviceOrderItemFields.Where(item => item.ServiceOrderItemTaskId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.ServiceOrderItemTask = serviceOrderItemTask;
                }
            }

            // Clearing the shadows' collections keeps their removal from acting on the fields just
            // attached to the new tasks.
            foreach (var item in serviceOrderItemTasksWithOverlapIds)
            {
                item.ServiceOrderItemFields = null;
            }

            _uow.ServiceOrderItemTaskRepository.RemoveRange(serviceOrderItemTasksWithOverlapIds);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Contracts are referenced by service orders, so they use the same shadow-copy swap as
        /// item tasks, with ServiceOrder rows as the children that are moved.
        /// </summary>
        public async Task SendNewContractsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceContracts = await _uow.ServiceContractRepository.GetNewEntitiesAsync();

            if (!serviceContracts.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceContractsAsync(serviceContracts.Select(SydabexMapper.Map<ServiceContract>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            // The nullable form of the id list is what the ServiceContractId filter and Contains
            // below compare against.
            var originalIds = addedItems.GetOriginalNullableIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            // Here the non-nullable id list passed to GetChangedEntities is read from the response
            // after RemoveNotChangedItems has been applied to it.
            var oldServiceContracts = serviceContracts.GetChangedEntities(addedItems.GetOriginalIdsFromInserted());

            var newServiceContracts = oldServiceContracts.SelectByIds(originalIds)
               .Select(item => item.CloneProperties())
               .ToList();
            newServiceContracts.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            var serviceContractsWithOverlapIds = oldServiceContracts.SelectByIds(originalIds)
               .Select(item => item.CloneProperties())
               .ToList();

            foreach (var item in serviceContractsWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Shadows are saved first so the shifted contract keys exist before any order is
            // repointed to them.
            _uow.ServiceContractRepository.AddRange(serviceContractsWithOverlapIds);
            await _uow.CompleteAsync();

            // Only orders of the contracts being rekeyed are loaded; each gets its contract key
            // shifted to the shadow's id.
            var serviceOrders = await _uow.ServiceOrderRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceContractId));
            serviceOrders.ForEach(item =>
            {
                item.ServiceContractId += Constants.ExtraOverlapValue;
            });

            // Clearing ServiceOrders on the old contracts keeps their removal from acting on
            // orders now linked to the shadows.
            foreach (var item in oldServiceContracts)
            {
                item.ServiceOrders = null;
            }

            _uow.ServiceContractRepository.RemoveRange(oldServiceContracts);
            await _uow.CompleteAsync();

            // Queued without a save; the final save writes the new contracts, the reattached
            // orders and the shadow removal together.
            _uow.ServiceContractRepository.AddRange(newServiceContracts);

            // Orders are matched to an inserted entry by OriginalId plus ExtraOverlapValue and
            // attached to the clone found by that entry's ServerId.
            foreach (var newItem in addedItems.GetInserted())
            {
                var serviceContract = newServiceContracts.GetEntityByServerId(newItem.ServerId);

                foreach (var item in serviceOrders.Where(item => item.ServiceContractId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList())
                {
                    item.ServiceContract = serviceContract;
                }
            }

            foreach (var item in serviceContractsWithOverlapIds)
            {
                item.ServiceOrders = null;
            }

            _uow.ServiceContractRepository.RemoveRange(serviceContractsWithOverlapIds);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Service orders have five kinds of child rows, and every kind is moved to a shadow order
        /// and then to the rekeyed order.
        /// </summary>
        public async Task SendNewOrdersAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            // Only new orders that match descriptor.CompanyId through
            // ServiceOrderByVendorComapnySpecification are read and sent.
            var vendorComapnySpecification = new ServiceOrderByVendorComapnySpecification(descriptor.CompanyId);
            var serviceOrders = await _uow.ServiceOrderRepository.GetNewEntitiesAsync(vendorComapnySpecification);

            if (!serviceOrders.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrdersAsync(serviceOrders.Select(SydabexMapper.Map<ServiceOrder>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);

            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrders = serviceOrders.GetChangedEntities(originalIds);

            var newServiceOrders = oldServiceOrders.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();

            newServiceOrders.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            var serviceOrdersWithOverlapIds = oldServiceOrders.SelectByIds(originalIds)
              .Select(item => item.CloneProperties())
              .ToList();

            foreach (var item in serviceOrdersWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // The shadow orders are saved before the child tables are loaded and shifted, so every
            // shifted key refers to an existing row.
            _uow.ServiceOrderRepository.AddRange(serviceOrdersWithOverlapIds);
            await _uow.CompleteAsync();

            // Each child kind is loaded only for the orders being rekeyed, matched on the original
            // local order id.
            var serviceOrderTasks = await _uow.ServiceOrderTaskRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderId));
            var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderId));
            var serviceOrderItemParts = await _uow.ServiceOrderItemPartRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderId));
            // ServiceOrderId on tool selections can be null; those rows are skipped by the null
            // test before the cast, so the cast never sees null.
            var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetEnititiesByFilterAsync(item => item.ServiceOrderId != null && originalIds.Contains((int)item.ServiceOrderId));
            var serviceOrderNotes = await _uow.ServiceOrderNoteRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderId));

            // Each child's order key is shifted by the same constant, which makes it equal to the
            // id of its order's shadow.
            serviceOrderTasks.ForEach(item =>
            {
                item.ServiceOrderId += Constants.ExtraOverlapValue;
            });
            serviceOrderItems.ForEach(item =>
            {
                item.ServiceOrderId += Constants.ExtraOverlapValue;
            });
            serviceOrderItemParts.ForEach(item =>
            {
                item.ServiceOrderId += Constants.ExtraOverlapValue;
            });
            employeeToolSelections.ForEach(item =>
            {
                item.ServiceOrderId += Constants.ExtraOverlapValue;
            });
            serviceOrderNotes.ForEach(item =>
            {
                item.ServiceOrderId += Constants.ExtraOverlapValue;
            });

            // All five child collections of each old order are cleared so that its removal acts
            // only on the order row itself.
            foreach (var item in oldServiceOrders)
            {
                item.ServiceOrderTasks = null;
                item.ServiceOrderItems = null;
                item.ServiceOrderParts = null;
                item.EmployeeToolSelections = null;
                item.ServiceNotes = null;
            }

            // This save writes the removal of the old orders together with all shifted child keys.
            _uow.ServiceOrderRepository.RemoveRange(oldServiceOrders);
            await _uow.CompleteAsync();

            // Queued without a save; the save at the end writes the new orders, the reattached
            // children and the shadow removal in one step.
            _uow.ServiceOrderRepository.AddRange(newServiceOrders);

            // For each inserted entry, the five child lists are filtered by OriginalId plus
            // ExtraOverlapValue and every matching child is attached to the clone holding that
            // entry's server id.
            foreach (var newItem in addedItems.GetInserted())
            {
                var serviceOrder = newServiceOrders.GetEntityByServerId(newItem.ServerId);

                var serviceOrderPartsOfServiceOrder = serviceOrderItemParts.Where(item => item.ServiceOrderId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var serviceOrderTasksOfServiceOrder = serviceOrderTasks.Where(item => item.ServiceOrderId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var serviceOrderItemOfServiceOrder = serviceOrderItems.Where(item => item.ServiceOrderId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var employeeToolSelectionsOfServiceOrder = employeeToolSelections.Where(item => item.ServiceOrderId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var serviceOrderNotesOfServiceOrder = serviceOrderNotes.Where(item => item.ServiceOrderId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                foreach (var item in serviceOrderPartsOfServiceOrder)
                {
                    item.ServiceOrder = serviceOrder;
                }
                foreach (var item in serviceOrderTasksOfServiceOrder)
                {
                    item.ServiceOrder = serviceOrder;
                }
                foreach (var item in serviceOrderItemOfServiceOrder)
                {
                    item.ServiceOrder = serviceOrder;
                }
                foreach (var item in employeeToolSelectionsOfServiceOrder)
                {
                    item.ServiceOrder = serviceOrder;
                }
                foreach (var item in serviceOrderNotesOfServiceOrder)
                {
                    item.ServiceOrder = serviceOrder;
                }
            }

            // The shadows' collections are cleared so that removing the shadows leaves the
            // children just attached to the new orders in place.
            foreach (var item in serviceOrdersWithOverlapIds)
            {
                item.EmployeeToolSelections = null;
                item.ServiceOrderItems = null;
                item.ServiceOrderParts = null;
                item.ServiceOrderTasks = null;
                item.ServiceOrderNotes = null;
            }

            _uow.ServiceOrderRepository.RemoveRange(serviceOrdersWithOverlapIds);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Order tasks have no child rows handled here, so the swap is a delete of the old rows, a
        /// save, then an insert of clones keyed by the server ids.
        /// </summary>
        public async Task SendNewOrderTasksAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderTasks = await _uow.ServiceOrderTaskRepository.GetNewEntitiesAsync();

            if (!serviceOrderTasks.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrderTasksAsync(serviceOrderTasks.Select(SydabexMapper.Map<ServiceOrderTask>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();

            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderTasks = serviceOrderTasks.GetChangedEntities(originalIds);

            var newServiceOrderTasks = oldServiceOrderTasks.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();

            newServiceOrderTasks.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Separate saves for delete and insert keep a server key that equals a local key being
            // removed from colliding within one save.
            _uow.ServiceOrderTaskRepository.RemoveRange(oldServiceOrderTasks);
            await _uow.CompleteAsync();

            _uow.ServiceOrderTaskRepository.AddRange(newServiceOrderTasks);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Order notes are rekeyed by the plain delete-then-insert swap, with no child rows to
        /// move.
        /// </summary>
        public async Task SendNewOrderNotesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderNotes = await _uow.ServiceOrderNoteRepository.GetNewEntitiesAsync();

            if (!serviceOrderNotes.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddOrderNotesAsync(serviceOrderNotes.Select(SydabexMapper.Map<ServiceOrderNote>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();

            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderNotes = serviceOrderNotes.GetChangedEntities(originalIds);

            var newServiceOrderNotes = oldServiceOrderNotes.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();

            newServiceOrderNotes.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // Deleting and saving first keeps the old notes and their rekeyed clones out of the
            // same save.
            _uow.ServiceOrderNoteRepository.RemoveRange(oldServiceOrderNotes);
            await _uow.CompleteAsync();

            _uow.ServiceOrderNoteRepository.AddRange(newServiceOrderNotes);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Order items are referenced by seven kinds of child rows (parts, tasks, measurements,
        /// batches, conditions, tools and status histories), all moved through shadow copies like
        /// the children of orders.
        /// </summary>
        public async Task SendNewOrderItemsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetNewEntitiesAsync();

            if (!serviceOrderItems.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrderItemsAsync(serviceOrderItems.Select(SydabexMapper.Map<ServiceOrderItem>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderItems = serviceOrderItems.GetChangedEntities(originalIds);

            var newServiceOrderItems = oldServiceOrderItems.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();
            newServiceOrderItems.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            var serviceOrderItemsWithOverlapIds = oldServiceOrderItems.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();

            foreach (var item in serviceOrderItemsWithOverlapIds)
            {
                item.Id += Constants.ExtraOverlapValue;
            }

            // Shadow items are saved before any child is repointed, so the shifted item keys exist
            // when the child changes are saved.
            _uow.ServiceOrderItemRepository.AddRange(serviceOrderItemsWithOverlapIds);
            await _uow.CompleteAsync();

            // ServiceOrderItemId on parts can be null; such parts fail the null test and are
            // neither cast nor shifted.
            var serviceOrderItemParts = await _uow.ServiceOrderItemPartRepository.GetEnititiesByFilterAsync(item => item.ServiceOrderItemId != null && originalIds.Contains((int)item.ServiceOrderItemId));
            var serviceOrderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));
            var measurements = await _uow.MeasurementRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));
            var measurementBatches = await _uow.MeasurementBatchRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));
            var measurementConditions = await _uow.MeasurementConditionRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));
            var measurementTools = await _uow.MeasurementToolRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));
            var statusHistories = await _uow.ServiceOrderItemStatusHistoryRepository.GetEnititiesByFilterAsync(item => originalIds.Contains(item.ServiceOrderItemId));

            // Every child's item key is shifted by the same constant so it names the shadow of its
            // item.
            serviceOrderItemParts.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            serviceOrderItemTasks.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            measurements.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            measurementBatches.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            measurementConditions.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            measurementTools.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });
            statusHistories.ForEach(item =>
            {
                item.ServiceOrderItemId += Constants.ExtraOverlapValue;
            });

            // All seven collections of each old item are cleared so its removal acts only on the
            // item row.
            foreach (var item in oldServiceOrderItems)
            {
                item.Measurements = null;
                item.ServiceOrderItemParts = null;
                item.ServiceOrderItemTasks = null;
                item.MeasurementBatches = null;
                item.MeasurementConditions = null;
                item.MeasurementTools = null;
                item.ServiceOrderItemStatusHistoryList = null;
            }

            // This save writes the removal of the old items together with the shifted keys of all
            // seven child kinds.
            _uow.ServiceOrderItemRepository.RemoveRange(oldServiceOrderItems);
            await _uow.CompleteAsync();

            // Queued without a save; the final save writes the new items, the reattached children
            // and the shadow removal together.
            _uow.ServiceOrderItemRepository.AddRange(newServiceOrderItems);

            // For each inserted entry, children whose shifted key equals its OriginalId plus
            // ExtraOverlapValue are attached to the clone found by its ServerId.
            foreach (var newItem in addedItems.GetInserted())
            {
                var serviceOrderItem = newServiceOrderItems.GetEntityByServerId(newItem.ServerId);

                var partsOfServiceOrderItems = serviceOrderItemParts.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var tasksOfServiceOrderItems = serviceOrderItemTasks.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var measurementssOfServiceOrderItems = measurements.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var measurementBatchesOfServiceOrderItems = measurementBatches.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var measurementConditionsOfServiceOrderItems = measurementConditions.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var measurementToolsOfServiceOrderItems = measurementTools.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();
                var itemStatusHistoriesOfServiceOrderItems = statusHistories.Where(item => item.ServiceOrderItemId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                foreach (var item in partsOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in tasksOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in measurementssOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in measurementBatchesOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in measurementConditionsOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in measurementToolsOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
                foreach (var item in itemStatusHistoriesOfServiceOrderItems)
                {
                    item.ServiceOrderItem = serviceOrderItem;
                }
            }

            // Clearing the shadows' collections keeps their removal from acting on the children
            // now attached to the new items.
            foreach (var item in serviceOrderItemsWithOverlapIds)
            {
                item.ServiceOrderItemParts = null;
                item.ServiceOrderItemTasks = null;
                item.Measurements = null;
                item.MeasurementBatches = null;
                item.MeasurementConditions = null;
                item.MeasurementTools = null;
                item.ServiceOrderItemStatusHistoryList = null;
            }

            _uow.ServiceOrderItemRepository.RemoveRange(serviceOrderItemsWithOverlapIds);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Item fields have no child rows handled here, so they are rekeyed by deleting the old
        /// rows and inserting clones keyed by the server ids, with a save after each step.
        /// </summary>
        public async Task SendNewOrderItemFieldAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderItemFields = await _uow.ServiceOrderItemFieldRepository.GetNewEntitiesAsync();

            if (!serviceOrderItemFields.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrderItemFieldsAsync(serviceOrderItemFields.Select(SydabexMapper.Map<ServiceOrderItemField>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderItemFields = serviceOrderItemFields.GetChangedEntities(originalIds);

            var newServiceOrderItemFields = oldServiceOrderItemFields.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();
            newServiceOrderItemFields.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // The delete is saved on its own so that a server key equal to a removed local key
            // cannot clash with it in the insert.
            _uow.ServiceOrderItemFieldRepository.RemoveRange(oldServiceOrderItemFields);
            await _uow.CompleteAsync();

            _uow.ServiceOrderItemFieldRepository.AddRange(newServiceOrderItemFields);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Item status histories are rekeyed by the same plain delete-then-insert swap, with no
        /// child rows to move.
        /// </summary>
        public async Task SendNewOrderItemStatusHistoryAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var serviceOrderItemStatusHistories = await _uow.ServiceOrderItemStatusHistoryRepository.GetNewEntitiesAsync();

            if (!serviceOrderItemStatusHistories.Any())
            {
                return;
            }

            var addedItems = await _httpOrderService
                .AddServiceOrderItemStatusHistoryAsync(serviceOrderItemStatusHistories.Select(SydabexMapper.Map<ServiceOrderItemStatusHistory>).ToList(), descriptor.Token, descriptor.Domain, descriptor.LastSyncOnUtc, descriptor.RealStartSyncDate, cancellationToken);
            var originalIds = addedItems.GetOriginalIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            if (addedItems.Empty())
            {
                return;
            }

            var oldServiceOrderItemStatusHistories = serviceOrderItemStatusHistories.GetChangedEntities(originalIds);

            var newServiceOrderItemStatusHistories = oldServiceOrderItemStatusHistories.SelectByIds(originalIds)
                .Select(item => item.CloneProperties())
                .ToList();
            newServiceOrderItemStatusHistories.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            // The delete and the insert are saved separately, so a server key that matches a
            // removed local key is only inserted once that row is gone.
            _uow.ServiceOrderItemStatusHistoryRepository.RemoveRange(oldServiceOrderItemStatusHistories);
            await _uow.CompleteAsync();

            _uow.ServiceOrderItemStatusHistoryRepository.AddRange(newServiceOrderItemStatusHistories);
            await _uow.CompleteAsync();
        }
    }
}
