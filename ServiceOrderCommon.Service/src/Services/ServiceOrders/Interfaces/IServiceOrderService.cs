/*
 * Asynchronous contract for service order operations, mostly keyed by order id: price, tax, weight
 * and payment recalculation, status and process views, asset and service level updates,
 * signatures, agreements, and creating or copying orders. The using alias binds the name
 * ServiceUpdateModel to the Visitors.OrderServiceUpdater type, whatever the other imported
 * namespaces declare.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views;
using ServiceOrderCommon.Service.Models;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors.OrderItem;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater;
using ServiceUpdateModel = ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.ServiceUpdateModel;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

public interface IServiceOrderService
{
    Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId);

    Task RecalculateOrderPricesAndTaxesAsync(int serviceOrderId);

    Task<decimal> GetPartsDeliveryChargeAsync(int serviceOrderId);

    Task UpdatePaymentStatusAsync(int serviceOrderId);

    Task RecalculateOrderWeightAsync(int serviceOrderId);

    Task UpdateOrderLastUpdatedOnAsync(int serviceOrderId);

    Task RecalculateOrderTaxesAsync(int serviceOrderId);

    Task CreateAssetsAddedNoteAsync(int serviceOrderId, int[] serviceOrderItemIds);

    Task UpdateVendorSiteAsync(int serviceOrderId, int vendorCompanyId, int? vendorSiteId);

    Task ClearEmptyServiceOrderItemTasksAsync(int[] serviceOrderItemIds);

    /// <summary>
    /// Returns the ServiceUpdateModel type bound by the alias among the usings.
    /// </summary>
    Task<ServiceUpdateModel> UpdateServiceOrderItemsAsync(OrderItemsUpdateDescriptor descriptor);

    Task<ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId);

    Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderId);

    Task<AssetAddResultModel> AddAssetsToServiceOrderAsync(AddAssetsToServiceOrderDescriptor descriptor);

    /// <summary>
    /// Takes separate target and source item id arrays plus a ServiceOrderProcessView, the same
    /// view type GetServiceOrderProcessViewAsync returns.
    /// </summary>
    Task UpdateServiceLevelFromSourceOrderAsync(int sourceOrderId, int[] serviceOrderItemIds, int[] sourceOrderItemIds, ServiceOrderProcessView serviceOrderInfo);

    /// <summary>
    /// Overload pair: this one works from a whole order, the next from item ids; both return an int
    /// array.
    /// </summary>
    Task<int[]> UpdateServiceLevelsFromSegmentsAsync(int orderId, int vendorCompanyId);

    Task<int[]> UpdateServiceLevelsFromSegmentsAsync(int[] orderItemIds, int vendorCompanyId);

    /// <summary>
    /// clientSiteId and vendorSiteId are nullable but must be passed; parentOrderId defaults to
    /// null and vendorNotSelected to false.
    /// </summary>
    Task<ServiceOrder> CreateNewServiceOrderAsync(int employeeId,
                                                  int clientVendorId,
                                                  int currentCompanyId,
                                                  int? clientSiteId,
                                                  int? vendorSiteId,
                                                  int? parentOrderId = null,
                                                  bool vendorNotSelected = false);

    Task UpdateServiceNotesAsync(int serviceOrderId, string serviceNotes);

    Task CreateAdditionalServiceAsync(AdditionalServiceDescriptor descriptor);

    /// <summary>
    /// Returns a bool for one order item and service level id pair.
    /// </summary>
    Task<bool> CanUpdateServiceLevelAsync(int serviceOrderItemId, int serviceLevelId);

    Task UpdateServiceLevelAsync(UpdateServiceLevelDescriptor descriptor);

    Task ReassignServiceLevelAsync(int serviceOrderId, int[] serviceOrderItemIds);

    /// <summary>
    /// Only the order item id is required; the agreement, agreement item and pricing ids are all
    /// nullable.
    /// </summary>
    Task ApplyServiceAgreementPricingAsync(int serviceOrderItemId, int? serviceAgreementId, int? serviceAgreementItemId, int? selectedServicePricingId);

    Task<ServiceOrder> CopyServiceOrderAsync(int serviceOrderId);

    Task UpdateTaxInfoAsync(UpdateTaxDescriptor descriptor);

    /// <summary>
    /// Takes a vendor company id, not an order id as most members do.
    /// </summary>
    Task<int> BookNextOrderNumberAsync(int vendorCompanyId);

    /// <summary>
    /// Signatures are passed as raw byte arrays; the matching Get…SignatureViewAsync methods return
    /// an OrderSignatureView.
    /// </summary>
    Task UpdateClientSignatureAsync(int serviceOrderId, byte[] signature);

    Task UpdateVendorSignatureAsync(int serviceOrderId, byte[] signature);

    Task<OrderSignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId);

    Task<OrderSignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId);

    Task<int> GetCurrencyIdAsync(int serviceOrderId);

    /// <summary>
    /// Overload pair: this one is bounded by dueStart and dueEnd, the next by dueStart alone.
    /// </summary>
    Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart, DateTime dueEnd);

    Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart);

    Task<bool> HasMasterAgreementAsync(int serviceOrderId);

    Task UpdateMasterAgreementIdAsync(int serviceOrderId, List<AssetDueSegmentDescriptor> descriptors);

    Task<int> GetOrderItemCountAsync(int serviceOrderId);

    Task<ServiceOrderStatus> GetOrderStatusAsync(int serviceOrderId);

    Task<int?> GetServiceContractIdAsync(int serviceOrderId);

    /// <summary>
    /// serviceAgreementId is nullable.
    /// </summary>
    Task ChangeMasterAgreementAsync(int serviceOrderId, int? serviceAgreementId);
}
