/*
 * Extends the shared int-keyed repository for ServiceOrderItem with a large set of read queries.
 * Most take one service order id, an array of item ids, or both, and return either
 * ServiceOrderItem entities or purpose-built view records. Several names are overloaded, and the
 * overloads differ only in which keys they accept or in an optional includeAsr flag that defaults
 * to false. The only writes available come from the base interface.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Shared.Views;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemRepository : IBaseOrderRepository<ServiceOrderItem>
    {
        Task<List<ServiceOrderItem>> GetAsync(IEnumerable<int> serviceOrderIds);

        Task<List<ServiceOrderItem>> GetByOrderAsync(int serviceOrderId);

        Task<List<ServiceOrderItemResultView>> GetServiceOrderItemResultViewAsync(int[] serviceOrderItemIds);

        Task<List<AssetServiceRecordDueView>> GetAssetServiceRecordDueViewsAsync(int[] serviceOrderItemIds);

        Task<List<ServiceOrderItemProcessView>> GetServiceOrderItemProcessViewsAsync(int[] serviceOrderItemIds);

        Task<List<SubcontractorItemView>> GetSubcontractorItemViewsAsync(int serviceOrderId);

        /// <summary>
        /// This member and the next three return arrays of nullable decimals, not one figure, so a
        /// caller that totals them must deal with null elements. For example, Sum over decimal?
        /// skips nulls, so {10.5, null, 4} gives 14.5.
        /// </summary>
        Task<decimal?[]> GetServiceTotalChargesByOrderAsync(int serviceOrderId);

        Task<decimal?[]> GetRepairsTotalsByOrderAsync(int serviceOrderId);

        Task<decimal?[]> GetPartsTotalsByOrderAsync(int serviceOrderId);

        Task<decimal?[]> GetPartsTotalsBeforeDiscountByOrderAsync(int serviceOrderId);

        /// <summary>
        /// Unlike the totals above, this returns a plain decimal, so no null reaches the caller.
        /// </summary>
        Task<decimal> GetServiceOrderItemsSummaryWeightAsync(int serviceOrderId);

        /// <summary>
        /// This takes an item id, while the same-named member on IServiceOrderRepository takes an
        /// order id; both keys are plain int, so passing the wrong id still compiles.
        /// </summary>
        Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderItemId);

        Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderItemId);

        Task<List<AssetSegmentView>> GetOrderAssetSegmentViewsAsync(int serviceOrderId);

        Task<List<OrderAssetServiceRecordView>> GetOrderAssetServiceRecordsAsync(int serviceOrderId);

        /// <summary>
        /// This overload keeps the order id and adds an array of item ids, and it returns the same
        /// view type as the overload above.
        /// </summary>
        Task<List<OrderAssetServiceRecordView>> GetOrderAssetServiceRecordsAsync(int serviceOrderId, int[] serviceOrderItemIds);

        Task<List<AsrItemView>> GetAsrItemViewsAsync(int serviceOrderId, int[] serviceOrderItemIds);

        Task<List<ServiceOrderItemAssetProductView>> GetServiceOrderItemAssetProductViewsAsync(int[] serviceOrderItemIds);

        Task<List<OrderItemChannelsView>> GetOrderItemChannelsViewsAsync(int[] serviceOrderItemIds);

        Task<List<OrderItemAttributesView>> GetOrderItemAttributesViewsAsync(int[] serviceOrderItemIds, string[] attributeNames);

        Task<List<ServiceOrderItem>> GetOriginalWithAsrAsync(IEnumerable<int> asrIds);

        Task<List<ServiceOrderItemAddedView>> GetServiceOrderItemAddedViewsAsync(int companyId, int[] serviceOrderItemIds);

        Task<List<OrderItemAgreementView>> GetOrderItemAgreementViewsAsync(int serviceOrderId, int[] serviceOrderItemIds);

        Task<List<ServiceOrderItemAssetLevelView>> GetServiceOrderItemAssetLevelViewsAsync(int serviceOrderId);

        Task<List<ServiceOrderAssetView>> GetServiceOrderAssetViewsAsync(IEnumerable<int> serviceOrderItemIds);

        /// <summary>
        /// Four overloads share this name. Because int[] converts to IEnumerable&lt;int&gt;, a call
        /// with (ids, 5) binds to the companyId overload, while (5, ids) binds to the
        /// order-plus-items overload, so swapping the two arguments switches overloads without a
        /// compile error. A call with (5) alone binds to the order-only overload with includeAsr
        /// set to false.
        /// </summary>
        Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int[] serviceOrderItemIds);

        Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, int[] serviceOrderItemIds, bool includeAsr = false);

        Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds, int companyId);

        Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, bool includeAsr = false);

        Task<List<ServiceOrderItem>> GetSelectedItemsAndItemsWithUnassignedLevelAsync(int serviceOrderId, int[] serviceOrderItemIds);

        Task<List<OrderItemLevelOptionsView>> GetOrderItemLevelOptionsViewsAsync(int[] serviceOrderItemIds);

        /// <summary>
        /// As in the overloads above, includeAsr defaults to false, so whatever it adds is left out
        /// unless the caller passes true.
        /// </summary>
        Task<ServiceOrderItem> GetServiceOrderItemAsync(int serviceOrderItemId, bool includeAsr = false);

        /// <summary>
        /// This member and the next return plain int, not int?, so the signature has no null result
        /// to signal that nothing matched.
        /// </summary>
        Task<int> GetProductIdAsync(int serviceOrderItemId);

        Task<int> GetAssetServiceRecordIdAsync(int serviceOrderItemId);
    }
}
