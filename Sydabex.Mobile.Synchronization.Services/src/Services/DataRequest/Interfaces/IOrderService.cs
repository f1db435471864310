/*
 * Declares the order exchange as one contract. The nine Add methods each take a typed list of
 * records and return a list of NewItem. UpdateOrderFormsAsync and PostReadyOrdersAsync return a
 * bare Task. The Get methods each take a SyncRequest body and return a RestResponse that wraps a
 * list of one response type. Every method takes token and domain strings in that order, plus an
 * optional CancellationToken that defaults to CancellationToken.None.
 */
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Put.Orders;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Orders;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IOrderService
    {
        /// <summary>
        /// The Add methods all have the same shape: the list to send, token, domain, a nullable
        /// lastSyncOnUtc and a required DateTime named sessionId. Implementations must accept a
        /// null lastSyncOnUtc. Callers must always pass a sessionId value, even when lastSyncOnUtc
        /// is null.
        /// </summary>
        Task<List<NewItem>> AddServiceOrderItemPartsAsync(List<ServiceOrderItemPart> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrderItemTasksAsync(List<ServiceOrderItemTask> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceContractsAsync(List<ServiceContract> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrdersAsync(List<ServiceOrder> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrderTasksAsync(List<ServiceOrderTask> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrderItemsAsync(List<ServiceOrderItem> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrderItemFieldsAsync(List<ServiceOrderItemField> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddServiceOrderItemStatusHistoryAsync(List<ServiceOrderItemStatusHistory> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        /// <summary>
        /// AddOrderNotesAsync has the same signature as the other Add methods and takes
        /// ServiceOrderNote items, although its name lacks the ServiceOrder prefix they use.
        /// </summary>
        Task<List<NewItem>> AddOrderNotesAsync(List<ServiceOrderNote> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        /// <summary>
        /// UpdateOrderFormsAsync takes a non-nullable startSyncDate instead of an item list or a
        /// SyncRequest, and returns a bare Task. Callers get no value back, so its outcome shows
        /// only through completion, an exception or cancellation.
        /// </summary>
        Task UpdateOrderFormsAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default);
        /// <summary>
        /// Each Get method returns the RestResponse wrapper, not the bare list, so callers must
        /// read the list out of the wrapper.
        /// </summary>
        Task<RestResponse<List<ServiceOrderAssignmentResponse>>> GetOrderAssignmentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// GetOrderAddressesAsync returns AddressResponse, the same element type as
        /// ISiteService.GetSiteAddressesAsync. Addresses from either call can go into one list
        /// without conversion.
        /// </summary>
        Task<RestResponse<List<AddressResponse>>> GetOrderAddressesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceContractResponse>>> GetOrderContractsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderResponse>>> GetOrdersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// Several Get methods pair by name with an Add method but use a different type. For
        /// example, AddServiceOrderItemsAsync sends ServiceOrderItem while GetOrderItemsAsync
        /// returns ServiceOrderItemResponse. Code that moves a record both ways has to map between
        /// the two types.
        /// </summary>
        Task<RestResponse<List<ServiceOrderItemResponse>>> GetOrderItemsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderItemStatusHistoryResponse>>> GetOrderItemsStatusHistoryAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderTaskResponse>>> GetOrderTasksAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderItemTaskResponse>>> GetOrderItemTasksAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderItemPartResponse>>> GetOrderItemPartsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceChargePriceResponse>>> GetServiceChargePricesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// The status lookups are split across separate calls, each with its own response type:
        /// item status, prior/next, current/next, status employees, workflows and status
        /// attributes. A caller that needs the full status picture must issue each call.
        /// </summary>
        Task<RestResponse<List<ServiceOrderItemStatusResponse>>> GetServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<PriorNextServiceOrderItemStatusResponse>>> GetPriorNextServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CurrentNextServiceOrderItemStatusResponse>>> GetCurrentNextServiceOrderItemStatusAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderItemStatusEmployeeResponse>>> GetServiceOrderItemStatusEmployeeAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderWorkflowResponse>>> GetServiceOrderWorkflowsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ServiceOrderItemStatusAttributeResponse>>> GetServiceOrderItemStatusAttributeAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// GetOrderItemsFieldsAsync is the read counterpart by name of
        /// AddServiceOrderItemFieldsAsync, and returns ServiceOrderItemFieldResponse rather than
        /// ServiceOrderItemField.
        /// </summary>
        Task<RestResponse<List<ServiceOrderItemFieldResponse>>> GetOrderItemsFieldsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// PostReadyOrdersAsync takes no body, date or list, only token and domain, and returns no
        /// data.
        /// </summary>
        Task PostReadyOrdersAsync(string token, string domain, CancellationToken cancellationToken = default);
    }
}
