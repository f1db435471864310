/*
 * Pulls seventeen order-related data sets, one after another, through the service contract and
 * status tables up to workflows, by handing each IOrderService fetch method to the inherited
 * ExecuteAsync. Each step pairs a domain model type with its response type and passes the sync
 * descriptor. It also passes a fetch delegate and two flags that SyncExtension derives from that
 * step's endpoint path. The unit of work and queue manager are only forwarded to the base class,
 * and the order service is reached only inside the per-step delegates. Sync awaits every step in
 * turn, so the order written in the method is the order the data sets are processed, and an
 * exception or cancellation in one step stops all later steps.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Orders;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Exposes a single Sync entry point; all persistence and queue handling it relies on goes
    /// through BaseSyncModule members rather than code in this class.
    /// </summary>
    internal class OrderModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// Reached only from the lambdas built in Sync, where every fetch call also receives the
        /// descriptor's Token and Domain.
        /// </summary>
        private readonly IOrderService _orderService;

        /// <summary>
        /// Both the unit of work and the queue manager go straight to the base constructor; this
        /// class keeps no reference to either.
        /// </summary>
        public OrderModule(IOrderService orderService, ISyncUnitOfWork uow,
            ISynchronizationQueueManager synchronizationQueueManager) : base(uow,
            synchronizationQueueManager)
        {
            _orderService = orderService;
        }

        /// <summary>
        /// onSyncing must not be null, since each step calls Invoke on it directly and a null
        /// delegate would throw a NullReferenceException before any request is made. The caller's
        /// token is handed to every ExecuteAsync call, not captured by the fetch lambdas.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing,
            CancellationToken cancellationToken = default)
        {
            #region ServiceContract

            //Download ServiceContract
            onSyncing.Invoke("Downloading ServiceContracts...");
            // The lambda forwards the token that ExecuteAsync supplies to it, not the outer
            // cancellationToken, so the base class decides which token reaches the HTTP layer. The
            // same endpoint string feeds both SyncExtension flags so that they describe one server
            // resource.
            await ExecuteAsync<ServiceContract, ServiceContractResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderContractsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceContracts"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceContracts"),
                cancellationToken: cancellationToken);

            #endregion

            #region OrderAddress

            //Download OrderAddress
            onSyncing.Invoke("Downloading Order Addresses...");
            // Only this step passes an explicit tableName, here "ServiceOrderAddress". Every other
            // step leaves that optional parameter at its default, so changing the model type here
            // does not change the table name used.
            await ExecuteAsync<Address, AddressResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderAddressesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/OrderAddresses"),
                SyncExtension.ParticipateInInternalSync("api/sync/OrderAddresses"),
                tableName: "ServiceOrderAddress",
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrder

            //Download ServiceOrder
            onSyncing.Invoke("Downloading ServiceOrders...");
            // Runs after contracts and addresses have finished, because each ExecuteAsync is
            // awaited before the next progress message is sent.
            await ExecuteAsync<ServiceOrder, ServiceOrderResponse>(descriptor,
                async (request, token) => await _orderService.GetOrdersAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceorders"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceorders"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderAssignments

            // The progress text is raised before the request starts, so a listener sees the step
            // name even if the fetch then fails.
            onSyncing.Invoke("Downloading ServiceOrderAssignments...");
            // Assignments reuse the same descriptor instance as every other step; its Token and
            // Domain are read each time the lambda runs, not copied when the lambda is created.
            await ExecuteAsync<ServiceOrderAssignment, ServiceOrderAssignmentResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderAssignmentsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/OrderAssignments"),
                SyncExtension.ParticipateInInternalSync("api/sync/OrderAssignments"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItems

            // Messages are plain strings, with no count or percentage, so a listener can only tell
            // which step is running.
            onSyncing.Invoke("Downloading ServiceOrderItems...");
            // Items are fetched before their status history, tasks, parts and fields, which all
            // follow in the order written below.
            await ExecuteAsync<ServiceOrderItem, ServiceOrderItemResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderItemsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceorderitems"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceorderitems"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItemStatusHistories

            // The message says "ServiceOrderItemsStatusHistories" while the endpoint and type use
            // the singular form; only the endpoint string affects the SyncExtension flags.
            onSyncing.Invoke("Downloading ServiceOrderItemsStatusHistories...");
            // The endpoint is written in camel case ("serviceOrderItemStatusHistory") while nearby
            // steps use lower case, and it is passed to both SyncExtension helpers exactly as
            // written.
            await ExecuteAsync<ServiceOrderItemStatusHistory, ServiceOrderItemStatusHistoryResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderItemsStatusHistoryAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceOrderItemStatusHistory"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceOrderItemStatusHistory"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderTasks

            // Same pattern as the earlier steps: report progress first, then await the
            // fetch-and-store call.
            onSyncing.Invoke("Downloading ServiceOrderTasks...");
            // Order-level tasks are fetched before the item-level parts and tasks of the next two
            // steps.
            await ExecuteAsync<ServiceOrderTask, ServiceOrderTaskResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderTasksAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceordertasks"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceordertasks"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItemParts

            // A failure here leaves every step before it completed and every step after it
            // unstarted.
            onSyncing.Invoke("Downloading ServiceOrderItemParts...");
            // The endpoint path is identical in both SyncExtension calls, as in every
            // single-endpoint step.
            await ExecuteAsync<ServiceOrderItemPart, ServiceOrderItemPartResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderItemPartsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceorderitemparts"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceorderitemparts"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItemTasks

            // Item tasks use their own endpoint and response type, separate from the order tasks
            // fetched earlier.
            onSyncing.Invoke("Downloading ServiceOrderItemTasks...");
            // The delegate signature (request, token) matches every other step, so ExecuteAsync
            // can drive all of them the same way.
            await ExecuteAsync<ServiceOrderItemTask, ServiceOrderItemTaskResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderItemTasksAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceorderitemtasks"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceorderitemtasks"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItemField

            //Download ServiceOrderItemField
            onSyncing.Invoke("Downloading ServiceOrderItemField...");
            // The service method here is named GetOrderItemsFieldsAsync, plural "Items", while the
            // model and endpoint use the singular.
            await ExecuteAsync<ServiceOrderItemField, ServiceOrderItemFieldResponse>(descriptor,
                async (request, token) => await _orderService.GetOrderItemsFieldsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/serviceorderitemfields"),
                SyncExtension.ParticipateInInternalSync("api/sync/serviceorderitemfields"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceChargePrice

            //Download ServiceChargePrice
            onSyncing.Invoke("Downloading ServiceChargePrices...");
            // The participation flag is the logical OR of two endpoints. For example, if
            // "api/sync/ServiceChargePrices" is not flagged but "api/sync/CompanyServicePricings"
            // is, the result is true. When the first check is already true, the second check is
            // skipped by short-circuit evaluation. The separate-request flag still reads only the
            // ServiceChargePrices endpoint.
            await ExecuteAsync<ServiceChargePrice, ServiceChargePriceResponse>(descriptor,
                async (request, token) => await _orderService.GetServiceChargePricesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceChargePrices"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceChargePrices") || SyncExtension.ParticipateInInternalSync("api/sync/CompanyServicePricings"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderItemStatus

            //Download ServiceOrderItemStatus
            onSyncing.Invoke("Downloading ServiceOrderItemStatus...");
            // Opens a group of five status-related steps that all run inside the same region and
            // in a fixed order: status, current-next, prior-next, attribute, employee.
            await ExecuteAsync<ServiceOrderItemStatus, ServiceOrderItemStatusResponse>(descriptor,
                async (request, token) => await _orderService.GetServiceOrderItemStatusAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceOrderItemStatus"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceOrderItemStatus"),
                cancellationToken: cancellationToken);

            //Download CurrentNextServiceOrderItemStatus
            onSyncing.Invoke("Downloading CurrentNextServiceOrderItemStatus...");
            // The current-next step depends on no result from the status step above. Its only link
            // to it is that it starts after that step has completed.
            await ExecuteAsync<CurrentNextServiceOrderItemStatus, CurrentNextServiceOrderItemStatusResponse>(descriptor,
                async (request, token) => await _orderService.GetCurrentNextServiceOrderItemStatusAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/CurrentNextServiceOrderItemStatus"),
                SyncExtension.ParticipateInInternalSync("api/sync/CurrentNextServiceOrderItemStatus"),
                cancellationToken: cancellationToken);

            //Download PriorNextServiceOrderItemStatus
            onSyncing.Invoke("Downloading PriorNextServiceOrderItemStatus...");
            // Mirrors the current-next step, with its own endpoint, response type and service
            // method.
            await ExecuteAsync<PriorNextServiceOrderItemStatus, PriorNextServiceOrderItemStatusResponse>(descriptor,
                async (request, token) => await _orderService.GetPriorNextServiceOrderItemStatusAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/PriorNextServiceOrderItemStatus"),
                SyncExtension.ParticipateInInternalSync("api/sync/PriorNextServiceOrderItemStatus"),
                cancellationToken: cancellationToken);

            //Download ServiceOrderItemStatusAttribute
            onSyncing.Invoke("Downloading ServiceOrderItemStatusAttribute...");
            // Attribute data is requested only after both next-status tables have finished.
            await ExecuteAsync<ServiceOrderItemStatusAttribute, ServiceOrderItemStatusAttributeResponse>(descriptor,
                async (request, token) => await _orderService.GetServiceOrderItemStatusAttributeAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceOrderItemStatusAttribute"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceOrderItemStatusAttribute"),
                cancellationToken: cancellationToken);

            //Download ServiceOrderItemStatusEmployee
            onSyncing.Invoke("Downloading ServiceOrderItemStatusEmployee...");
            // The last of the five status steps. Its endpoint path and message text use the same
            // name.
            await ExecuteAsync<ServiceOrderItemStatusEmployee, ServiceOrderItemStatusEmployeeResponse>(descriptor,
                async (request, token) => await _orderService.GetServiceOrderItemStatusEmployeeAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceOrderItemStatusEmployee"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceOrderItemStatusEmployee"),
                cancellationToken: cancellationToken);

            #endregion

            #region ServiceOrderWorkFlow

            //Download ServiceOrderWorkflow
            onSyncing.Invoke("Downloading Service Order Workflows...");
            // The final step; Sync completes only after this await returns, so a caller awaiting
            // Sync sees every data set processed or the first exception raised.
            await ExecuteAsync<ServiceOrderWorkflow, ServiceOrderWorkflowResponse>(descriptor,
                async (request, token) => await _orderService.GetServiceOrderWorkflowsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ServiceOrderWorkflows"),
                SyncExtension.ParticipateInInternalSync("api/sync/ServiceOrderWorkflows"),
                cancellationToken: cancellationToken);

            #endregion
        }
    }
}
