/*
 * Extends the shared int-keyed repository for ServiceOrder with reads that are almost all keyed by
 * one service order id. They cover counts, status, several views, signature views, currency,
 * agreement and contract ids, and a completion time. The exceptions take asset ids with a vendor
 * company id, or a client vendor id with due dates.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views;
using ServiceOrderCommon.Domain.Views.ServiceOrder;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderRepository : IBaseOrderRepository<ServiceOrder>
    {
        Task<int> GetMaxOrderItemNumberAsync(int serviceOrderId);

        Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderId);

        Task<VendorServiceOrderProcessView> GetVendorServiceOrderProcessViewAsync(int serviceOrderId);

        Task<ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId);

        /// <summary>
        /// Unlike its neighbours, this name lacks the Async suffix, but it still returns a Task and
        /// must be awaited.
        /// </summary>
        Task<List<PreviousServiceLevelView>> GetPreviousServiceLevelViews(int[] assetIds, int vendorCompanyId);

        Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderId);

        Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId, int currentCompanyId);

        /// <summary>
        /// Overloaded on whether an end date is given; both versions return only a bool, not the
        /// matching orders.
        /// </summary>
        Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart, DateTime dueEnd);

        Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart);

        Task<bool> IsOrderVendorCompanyAsync(int serviceOrderId, int companyId);

        Task<OrderSignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId);

        Task<OrderSignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId);

        Task<int> GetCurrencyIdAsync(int serviceOrderId);

        Task<bool> HasMasterAgreementAsync(int serviceOrderId);

        Task<int> GetOrderItemCountAsync(int serviceOrderId);

        /// <summary>
        /// This member and the next two return nullable types, so each caller must allow for null.
        /// </summary>
        Task<int?> GetServiceContractIdAsync(int serviceOrderId);

        Task<int?> GetMasterAgreementIdAsync(int serviceOrderId);

        Task<DateTime?> GetCompletedOnAsync(int serviceOrderId);
    }
}
