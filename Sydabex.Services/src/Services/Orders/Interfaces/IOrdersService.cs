/*
 * Declares the awaitable contract for fulfilment order listings, order header and info views,
 * signatures, currency lookups, and order copying or creation. Most members take a service order
 * id. The two fulfilment listings take a provider company id instead, and work order creation
 * takes a client company id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.OrderParts;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IOrdersService
    {
        Task<List<FulfilmentClientOrderView>> GetFulfilmentClientOrdersAsync(int providerCompanyId);
        Task<List<FulfilmentInternalOrderView>> GetFulfilmentInternalOrdersAsync(int providerCompanyId);
        Task UpdatePaymentStatusAsync(int serviceOrderId);
        Task<FulfilmentOrderInfoView> GetFulfilmentOrderInfoViewAsync(int serviceOrderId);
        Task<OrderInfoHeaderView> GetOrderInfoHeaderViewAsync(int serviceOrderId);
        /// <summary>
        /// The result is nullable, so callers must handle an order that yields no vendor site id.
        /// </summary>
        Task<int?> GetVendorSiteIdAsync(int serviceOrderId);
        /// <summary>
        /// Signatures travel as raw byte arrays. Client and vendor signatures each have a setter
        /// here and a matching SignatureView getter below.
        /// </summary>
        Task UpdateClientSignatureAsync(int serviceOrderId, byte[] signature);
        /// <summary>
        /// Unlike the other update members, this one hands a bool result back to the caller.
        /// </summary>
        Task<bool> UpdatePrivateCommentAsync(int serviceOrderId, string privateComment);
        Task UpdateVendorSignatureAsync(int serviceOrderId, byte[] signature);
        Task<List<ServiceOrderPartView>> GetServiceOrderPartViewsAsync(int serviceOrderId);
        Task<SignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId);
        Task<SignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId);
        Task UpdateServiceOrderAsync(int serviceOrderId);
        /// <summary>
        /// Combines free search text with the order id and returns a nullable item id, so a null
        /// result must be handled.
        /// </summary>
        Task<int?> GetServiceOrderItemIdAsync(int serviceOrderId, string searchText);
        Task<string> GetCurrencyCultureAsync(int serviceOrderId);
        Task<int> GetCurrencyIdAsync(int serviceOrderId);
        Task<bool> IsOrderReadyToCompleteAsync(int serviceOrderId);
        Task<ServiceContractsView> GetServiceOrderContractViewAsync(int serviceOrderId);
        Task SetReadyStatusToOrderAsync(int serviceOrderId);
        /// <summary>
        /// Returns an int, and the CopyOrderFlag argument selects which fulfilment options go into
        /// the copy.
        /// </summary>
        Task<int> CopyServiceOrderAsync(int serviceOrderId, CopyOrderFlag copyFulfilmentOptions);
        Task<int> CreateNewWorkOrderAsync(int clientCompanyId);
    }
}
