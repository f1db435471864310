/*
 * Asynchronous contract for service order items, addressed by one id or an array of ids: reading
 * sorted items and statuses, updating comments, check status, agreements and asset service
 * records, and recalculating prices and next service. Several operations come as single-id and
 * array overloads, so a caller can pass one item or a batch.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

public interface IServiceOrderItemService
{
    Task<List<ServiceOrderItem>> GetSortedAsync(int[] orderItemIds);

    Task AppendServiceCommentsAsync(int serviceOrderItemId, string serviceComments);

    Task StartWorkAsync(int serviceOrderItemId);

    Task UpdateServiceOrderItemResultsAsync(int[] serviceOrderItemIds);

    /// <summary>
    /// Takes a single id, unlike UpdateServiceOrderItemResultsAsync, which takes an array.
    /// </summary>
    Task UpdateServiceOrderItemResultsForceAsync(int serviceOrderItemId);

    Task RecalculateOrderItemsNextServiceAsync(int[] serviceOrderItemIds);

    /// <summary>
    /// Overload pair: this one takes one item id, the next an array of ids.
    /// </summary>
    Task RecalculateOrderItemPricesAsync(int serviceOrderItemId);

    Task RecalculateOrderItemPricesAsync(int[] serviceOrderItemIds);

    Task UpdateCheckedTechnicianAsync(int serviceOrderItemId, string checkedByName, DateTime checkedOn, int checkedById);

    Task UpdateIsLimitedAsync(int serviceOrderItemId, bool isLimited);

    Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderItemId);

    Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderItemId);

    Task UpdateAssetServiceRecordsAsync(int[] serviceOrderItemIds);

    /// <summary>
    /// newStatus may be null, yet the call still returns a ChecklistResultStatus; isAsLeft is
    /// passed alongside.
    /// </summary>
    Task<ChecklistResultStatus> UpdateCheckStatusAsync(int serviceOrderItemId, ChecklistResultStatus? newStatus, bool isAsLeft);

    Task UndeleteAsync(int[] serviceOrderItemIds);

    Task UpdateAssetServiceLevelAsync(int[] assetServiceRecordIds);

    /// <summary>
    /// The two overloads differ only in the extra agreement item id; every agreement id is
    /// nullable.
    /// </summary>
    Task UpdateAgreementAsync(int serviceOrderItemId, int? serviceAgreementId);

    Task UpdateAgreementAsync(int serviceOrderItemId, int? serviceAgreementId, int? serviceAgreementItemId);

    Task TrySetToolServiceRecordsAsync(int[] assetServiceRecordIds);

    Task CreateNewOrderItemFormAsync(int serviceOrderItemId);

    Task CreateOrderItemFieldsAsync(int[] serviceOrderItemIds);

    Task UpdateServiceCommentsAsync(int serviceOrderItemId, string serviceComments);

    Task UpdatePrivateCommentsAsync(int serviceOrderItemId, string privateComments);

    Task UpdateClientNotesAsync(int serviceOrderItemId, string clientNotes);

    Task UpdateAgreementAssetServiceRecordsAsync(int serviceOrderId, int serviceAgreementId);

    /// <summary>
    /// Unlike most members here, this returns a bool rather than a bare Task.
    /// </summary>
    Task<bool> UpdateAssetChangedFieldsAsync(int[] serviceOrderItemIds);
}
