/*
 * Moves service-order data between the local store and a remote server through the REST client
 * inherited from HttpBaseService. The Add methods wrap a list of changed entities in a PutModel
 * with the last sync time and session id, then pass it to AddItemsAsync with a route for that
 * entity type. UpdateOrderFormsAsync reads every dirty order-related set from the unit of work and
 * posts them together in one request. Only after the response is checked does it mark those rows
 * finished and commit. PostReadyOrdersAsync reports the ids of orders in Ready status. The Get
 * methods set the bearer token on the shared RestService and post a SyncRequest to a per-entity
 * endpoint, returning the typed response unchanged.
 */
using Microsoft.EntityFrameworkCore.Internal;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Lib.Utils;
using OrderStatus = Sydabex.Core.Lib.Enums.ServiceOrderStatus;
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models;
using Sydabex.Sync.Models.Post.ServiceOrders;
using Sydabex.Sync.Models.Put.Orders;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Orders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Stateless apart from the injected unit of work and the base REST client. Every outgoing
    /// request sets the token on that shared RestService first, so each call carries the token it
    /// was given, not one left over from an earlier call.
    /// </summary>
    internal sealed class OrderService : HttpBaseService, IOrderService
    {
        /// <summary>
        /// Gives access to the per-entity repositories and the CompleteAsync commit. Only
        /// UpdateOrderFormsAsync and PostReadyOrdersAsync touch local storage; the Add and Get
        /// methods never read or write it.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;
        /// <summary>
        /// restService goes to the base class and is reached below through the RestService
        /// property; uow is kept for the local reads and writes.
        /// </summary>
        public OrderService(IRestService restService, ISyncUnitOfWork uow)
            : base(restService)
        {
            _uow = uow;
        }

        /// <summary>
        /// Uploads service order item parts and returns the NewItem list produced by AddItemsAsync.
        /// lastSyncOnUtc is nullable and is passed through as is, so a first sync with no prior
        /// timestamp is allowed here.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderItemPartsAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemPart> items,
                                                                       string token,
                                                                       string domain,
                                                                       DateTime? lastSyncOnUtc, 
                                                                       DateTime sessionId, 
                                                                       CancellationToken cancellationToken = default(CancellationToken))
        {
            // The PutModel constructor takes lastSyncOnUtc, then the items, then sessionId. Every
            // Add method in this class builds its PutModel in this same order.
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemPart> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemPart>(lastSyncOnUtc, items, sessionId);
            // The route is relative and has no leading slash. The domain travels separately to
            // AddItemsAsync, unlike the Get methods, which build the full URL themselves.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceorderitemparts", cancellationToken);
        }

        /// <summary>
        /// Same upload pattern as the parts method, for service order item tasks.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderItemTasksAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemTask> items,
                                                                       string token,
                                                                       string domain,
                                                                       DateTime? lastSyncOnUtc,
                                                                       DateTime sessionId,
                                                                       CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemTask> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemTask>(lastSyncOnUtc, items, sessionId);
            // This path matches the one GetOrderItemTasksAsync posts to with the base URL, so one
            // server route serves both the upload and the download of item tasks.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceorderitemtasks", cancellationToken);
        }

        /// <summary>
        /// Uploads service contracts through the same PutModel wrapping and AddItemsAsync call as
        /// the other Add methods.
        /// </summary>
        public async Task<List<NewItem>> AddServiceContractsAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceContract> items, 
                                                                  string token, 
                                                                  string domain, 
                                                                  DateTime? lastSyncOnUtc,
                                                                  DateTime sessionId,
                                                                  CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceContract> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceContract>(lastSyncOnUtc, items, sessionId);
            // Unlike the other Add routes this one is capitalised, and it is the same path
            // GetOrderContractsAsync uses for reading contracts.
            return await AddItemsAsync(putModel, token, domain, "api/sync/ServiceContracts", cancellationToken);
        }

        /// <summary>
        /// Uploads service orders themselves. The returned NewItem list is handed straight back to
        /// the caller without being stored locally here.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrdersAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrder> items,
                                                               string token,
                                                               string domain,
                                                               DateTime? lastSyncOnUtc,
                                                               DateTime sessionId,
                                                               CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrder> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrder>(lastSyncOnUtc, items, sessionId);
            // Shares its path with GetOrdersAsync. The two differ in the body sent: a PutModel
            // here, a SyncRequest there.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceorders", cancellationToken);
        }

        /// <summary>
        /// Uploads service order tasks. It is structurally identical to the other Add methods
        /// except for the element type and the route.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderTasksAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderTask> items, 
                                                                   string token, 
                                                                   string domain,
                                                                   DateTime? lastSyncOnUtc,
                                                                   DateTime sessionId,
                                                                   CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderTask> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderTask>(lastSyncOnUtc, items, sessionId);
            // The same path is used by GetOrderTasksAsync for downloading order tasks.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceordertasks", cancellationToken);
        }

        /// <summary>
        /// Uploads service order items, using the PutModel built from the given list, last sync
        /// time and session id.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderItemsAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderItem> items, 
                                                                   string token, 
                                                                   string domain, 
                                                                   DateTime? lastSyncOnUtc,
                                                                   DateTime sessionId,
                                                                   CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItem> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItem>(lastSyncOnUtc, items, sessionId);
            // GetOrderItemsAsync posts to this same path to read items.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceorderitems", cancellationToken);
        }

        /// <summary>
        /// Uploads service order item fields through AddItemsAsync.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderItemFieldsAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemField> items, 
                                                                        string token, 
                                                                        string domain, 
                                                                        DateTime? lastSyncOnUtc,
                                                                        DateTime sessionId,
                                                                        CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemField> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemField>(lastSyncOnUtc, items, sessionId);
            // Matches the path of GetOrderItemsFieldsAsync.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceorderitemfields", cancellationToken);
        }

        /// <summary>
        /// Uploads item status history entries. No local dirty-tracking is involved; the caller
        /// supplies the list directly.
        /// </summary>
        public async Task<List<NewItem>> AddServiceOrderItemStatusHistoryAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemStatusHistory> items,
                                                                               string token,
                                                                               string domain,
                                                                               DateTime? lastSyncOnUtc,
                                                                               DateTime sessionId,
                                                                               CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemStatusHistory> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderItemStatusHistory>(lastSyncOnUtc, items, sessionId);
            // Uses the mixed-case path that GetOrderItemsStatusHistoryAsync also posts to.
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceOrderItemStatusHistory", cancellationToken);
        }

        /// <summary>
        /// Uploads order notes. No Get method in this class reads notes back from the server.
        /// </summary>
        public async Task<List<NewItem>> AddOrderNotesAsync(List<Sydabex.Sync.Models.Put.Orders.ServiceOrderNote> items, 
                                                            string token, 
                                                            string domain, 
                                                            DateTime? lastSyncOnUtc,
                                                            DateTime sessionId,
                                                            CancellationToken cancellationToken = default(CancellationToken))
        {
            PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderNote> putModel = new PutModel<Sydabex.Sync.Models.Put.Orders.ServiceOrderNote>(lastSyncOnUtc, items, sessionId);
            return await AddItemsAsync(putModel, token, domain, "api/sync/serviceordernotes", cancellationToken);
        }

        /// <summary>
        /// Batches every locally dirty order-related row into one ServiceOrderForms post. Rows are
        /// marked finished only after the response check, so nothing is cleared if the method stops
        /// before that point. Nothing happens when there is nothing dirty.
        /// </summary>
        public async Task UpdateOrderFormsAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The eight dirty sets are read one after another. Their contents are fixed at this
            // point, so rows that become dirty during the upload are not in these lists and stay
            // dirty.
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrder> orders = await _uow.ServiceOrderRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItem> orderItems = await _uow.ServiceOrderItemRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemPart> orderItemParts = await _uow.ServiceOrderItemPartRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemTask> orderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderTask> orderTasks = await _uow.ServiceOrderTaskRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetServiceRecord> serviceRecords = await _uow.AssetServiceRecordRepository.GetDirtyAsync();
            List<Domain.Models.Schedules.AssetServiceSchedule> serviceSchedule = await _uow.AssetServiceScheduleRepository.GetDirtyAsync();
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemField> serviceOrderItemFields = await _uow.ServiceOrderItemFieldRepository.GetDirtyAsync();

            // When all eight lists are empty, the method returns without setting a token, sending
            // a request or committing. If even one list has rows, all eight are sent; for example,
            // one dirty schedule and nothing else still posts seven empty lists and a schedule
            // list of length one.
            if (!orders.Any() &&
                !orderItems.Any() &&
                !orderItemTasks.Any() &&
                !orderItemParts.Any() &&
                !orderTasks.Any() &&
                !serviceRecords.Any() &&
                !serviceSchedule.Any() &&
                !serviceOrderItemFields.Any())
            {
                return;
            }

            // Set on the shared RestService so the post below carries this token.
            RestService.AddToken(token);
            // The full URL is built from the domain here, unlike the Add routes, which are
            // relative.
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceOrderForms";
            // The anonymous object's property names become the request's JSON field names. Each
            // local row is mapped to its Post-model counterpart by SydabexMapper. lastSync carries
            // startSyncDate, the time the caller began this sync, not the current time.
            RestResponse<string> response = await RestService.PostAsync<string>(url, new  {
                serviceOrders = orders.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrder>).ToList(),
                serviceOrderItems = orderItems.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrderItem>).ToList(),
                serviceOrderItemParts = orderItemParts.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrderItemPart>).ToList(),
                serviceOrderItemTasks = orderItemTasks.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrderItemTask>).ToList(),
                assetServiceRecords = serviceRecords.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.AssetServiceRecord>).ToList(),
                assetServiceSchedules = serviceSchedule.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.AssetServiceSchedule>).ToList(),
                serviceOrderTasks = orderTasks.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrderTask>).ToList(),
                serviceOrderItemFields = serviceOrderItemFields.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.ServiceOrders.ServiceOrderItemField>).ToList(),
                lastSync = startSyncDate
            }, "application/json", cancellationToken);
            // This check comes before any FinishDirtyAsync call, so the dirty marks are cleared
            // only after the server's status has been examined.
            response.CheckIsSuccessStatusCode();

            // Each repository is given exactly the ids it returned as dirty above, so only rows
            // actually included in the post are marked finished. The finish order differs from the
            // read order, and nothing here depends on either order.
            await _uow.ServiceOrderRepository.FinishDirtyAsync(orders.SelectIds());
            await _uow.ServiceOrderTaskRepository.FinishDirtyAsync(orderTasks.SelectIds());
            await _uow.ServiceOrderItemRepository.FinishDirtyAsync(orderItems.SelectIds());
            await _uow.ServiceOrderItemPartRepository.FinishDirtyAsync(orderItemParts.SelectIds());
            await _uow.ServiceOrderItemTaskRepository.FinishDirtyAsync(orderItemTasks.SelectIds());
            await _uow.AssetServiceRecordRepository.FinishDirtyAsync(serviceRecords.SelectIds());
            await _uow.AssetServiceScheduleRepository.FinishDirtyAsync(serviceSchedule.SelectIds());
            await _uow.ServiceOrderItemFieldRepository.FinishDirtyAsync(serviceOrderItemFields.SelectIds());

            // This is the single commit for the eight finish updates. It is reached only when
            // something was sent and the status check was passed.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Tells the server which local orders are in Ready status. It neither changes those orders
        /// locally nor checks the server's reply.
        /// </summary>
        public async Task PostReadyOrdersAsync(string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The filter runs against the local repository. Only orders whose OrderStatus equals
            // Ready are sent; any other status is left out.
            List<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrder> items = await _uow.ServiceOrderRepository.GetEnititiesByFilterAsync(item => item.OrderStatus == OrderStatus.Ready);
            // With no ready orders the method returns before setting a token or making a request.
            if (items.Empty())
            {
                return;
            }

            // Only the ids are sent, not the orders. For example, ready orders with ids 4 and 9
            // produce ServiceOrderIds of [4, 9].
            List<int> ids = items.Select(item => item.Id).ToList();
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/orders/readyorders";
            // This path is under api/orders rather than api/sync like every other endpoint here.
            // The response is discarded without a status check, so a failed post passes silently.
            await RestService.PostAsync<string>(url, new PostReadyOrderModel { ServiceOrderIds = ids }, "application/json", cancellationToken);
        }

        /// <summary>
        /// Each Get method follows this shape: set the token, build the URL from the domain, and
        /// POST the SyncRequest body. The response is returned unchecked, so status handling is
        /// left to the caller. Reads use POST so the SyncRequest can travel in the body.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderAssignmentResponse>>> GetOrderAssignmentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/OrderAssignments";
            return await RestService.PostAsync<List<ServiceOrderAssignmentResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches addresses related to orders. The response element type comes from the Clients
        /// response models rather than the Orders ones.
        /// </summary>
        public async Task<RestResponse<List<AddressResponse>>> GetOrderAddressesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/OrderAddresses";
            return await RestService.PostAsync<List<AddressResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Reads contracts from the same path AddServiceContractsAsync uploads to, here with the
        /// full base URL and a SyncRequest body.
        /// </summary>
        public async Task<RestResponse<List<ServiceContractResponse>>> GetOrderContractsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceContracts";
            return await RestService.PostAsync<List<ServiceContractResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads service orders using the same path that AddServiceOrdersAsync writes to.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderResponse>>> GetOrdersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceorders";
            return await RestService.PostAsync<List<ServiceOrderResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads service order items, the counterpart of AddServiceOrderItemsAsync.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemResponse>>> GetOrderItemsAsync(SyncRequest body,
                                                                                              string token,
                                                                                              string domain,
                                                                                              CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceorderitems";
            return await RestService.PostAsync<List<ServiceOrderItemResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Reads item status history from the path AddServiceOrderItemStatusHistoryAsync uploads
        /// to.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemStatusHistoryResponse>>> GetOrderItemsStatusHistoryAsync(SyncRequest body,
                                                                                              string token,
                                                                                              string domain,
                                                                                              CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceOrderItemStatusHistory";
            return await RestService.PostAsync<List<ServiceOrderItemStatusHistoryResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads order-level tasks, distinct from the item-level tasks read by
        /// GetOrderItemTasksAsync.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderTaskResponse>>> GetOrderTasksAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceordertasks";
            return await RestService.PostAsync<List<ServiceOrderTaskResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads item-level tasks from the route that AddServiceOrderItemTasksAsync also uses.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemTaskResponse>>> GetOrderItemTasksAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceorderitemtasks";
            return await RestService.PostAsync<List<ServiceOrderItemTaskResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// This method and the status and workflow lookups that follow have no matching Add method
        /// in this class, so within this service their data only flows from server to client.
        /// </summary>
        public async Task<RestResponse<List<ServiceChargePriceResponse>>> GetServiceChargePricesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceChargePrices";
            return await RestService.PostAsync<List<ServiceChargePriceResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches item status records. The status transition and attribute lookups below are
        /// separate endpoints, each with its own response type.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemStatusResponse>>> GetServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceOrderItemStatus";
            return await RestService.PostAsync<List<ServiceOrderItemStatusResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches the prior/next status pairs from their own endpoint, separate from the
        /// current/next pairs below.
        /// </summary>
        public async Task<RestResponse<List<PriorNextServiceOrderItemStatusResponse>>> GetPriorNextServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/PriorNextServiceOrderItemStatus";
            return await RestService.PostAsync<List<PriorNextServiceOrderItemStatusResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches the current/next status pairs, returned as
        /// CurrentNextServiceOrderItemStatusResponse rows.
        /// </summary>
        public async Task<RestResponse<List<CurrentNextServiceOrderItemStatusResponse>>> GetCurrentNextServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/CurrentNextServiceOrderItemStatus";
            return await RestService.PostAsync<List<CurrentNextServiceOrderItemStatusResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches the links between item statuses and employees.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemStatusEmployeeResponse>>> GetServiceOrderItemStatusEmployeeAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceOrderItemStatusEmployee";
            return await RestService.PostAsync<List<ServiceOrderItemStatusEmployeeResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches service order workflows, following the same token, URL and POST steps as the
        /// other reads.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderWorkflowResponse>>> GetServiceOrderWorkflowsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceOrderWorkflows";
            return await RestService.PostAsync<List<ServiceOrderWorkflowResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Fetches status attributes for service order items.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemStatusAttributeResponse>>> GetServiceOrderItemStatusAttributeAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ServiceOrderItemStatusAttribute";
            return await RestService.PostAsync<List<ServiceOrderItemStatusAttributeResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads item fields from the path AddServiceOrderItemFieldsAsync uploads to.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemFieldResponse>>> GetOrderItemsFieldsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceorderitemfields";
            return await RestService.PostAsync<List<ServiceOrderItemFieldResponse>>(url, body, "application/json", cancellationToken);
        }

        /// <summary>
        /// Downloads item parts, the read counterpart of AddServiceOrderItemPartsAsync on the same
        /// path.
        /// </summary>
        public async Task<RestResponse<List<ServiceOrderItemPartResponse>>> GetOrderItemPartsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestService.AddToken(token);
            string url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/serviceorderitemparts";
            return await RestService.PostAsync<List<ServiceOrderItemPartResponse>>(url, body, "application/json", cancellationToken);
        }
    }
}
