using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

/// <summary>
/// Extends the ServiceOrder repository with queries keyed mostly by a service order id, list
/// queries by a provider company id, and a batch entity query over order ids. Several pair the
/// order id with a company id, either for a yes or no check on the vendor or client side or to
/// shape a view for a given company. The nullable results are the vendor site id, the order id by
/// item, the parts discount and the master template id, and each leaves a null to handle.
/// </summary>
public interface IServiceOrderRepository : IRepository<ServiceOrder>
{
    Task<List<Sydabex.Entities.Orders.ServiceOrder>> GetServiceOrdersAsync(int[] serviceOrderIds);
    /// <summary>
    /// Client and internal fulfilment orders are read by two methods with the same provider company
    /// id key but different view types.
    /// </summary>
    Task<List<FulfilmentClientOrderView>> GetFulfilmentClientOrdersAsync(int providerCompanyId);
    Task<List<FulfilmentInternalOrderView>> GetFulfilmentInternalOrdersAsync(int providerCompanyId);
    Task<FulfilmentOrderInfoView> GetFulfilmentOrderInfoViewAsync(int serviceOrderId);
    Task<OrderInfoHeaderView> GetOrderInfoHeaderViewAsync(int serviceOrderId);
    Task<int> GetVendorCompanyIdAsync(int serviceOrderId);
    Task<FulfilmentOrderProcessView> GetFulfilmentOrderProcessViewAsync(int serviceOrderId);
    Task<int?> GetVendorSiteIdAsync(int serviceOrderId);
    Task<OrderVariableReportView> GetOrderVariableReportViewAsync(int serviceOrderId);
    /// <summary>
    /// Keyed by an item id and returns int?, whereas
    /// IServiceOrderItemRepository.GetServiceOrderIdAsync returns a plain int for an item id.
    /// </summary>
    Task<int?> GetServiceOrderIdByServiceOrderItemAsync(int serviceOrderItemId);
    /// <summary>
    /// The client and vendor signature lookups share the SignatureView type and the order id key;
    /// the side is chosen by which method is called.
    /// </summary>
    Task<SignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId);
    Task<SignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId);
    /// <summary>
    /// Both checks take an order id and a company id and return bool, each testing one side of the
    /// order.
    /// </summary>
    Task<bool> IsOrderVendorCompanyAsync(int serviceOrderId, int companyId);
    Task<bool> IsOrderClientCompanyAsync(int serviceOrderId, int companyId);
    /// <summary>
    /// Currency is exposed both as a culture string and as an int id, through two separate calls.
    /// </summary>
    Task<string> GetCurrencyCultureAsync(int serviceOrderId);
    Task<int> GetCurrencyIdAsync(int serviceOrderId);
    Task<ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId);
    Task<ServiceContractsView> GetServiceOrderContractViewAsync(int serviceOrderId);
    Task<OrderClientVendorInfoView> GetOrderClientVendorInfoAsync(int serviceOrderId, int companyId);
    Task<decimal?> GetPartsDiscountAsync(int serviceOrderId);
    Task<Sydabex.Entities.Orders.ServiceOrder> GetWithServiceOrderTasksAsync(int serviceOrderId);
    /// <summary>
    /// Takes a Specification over ServiceOrder instead of an id, written with fully qualified
    /// names, and returns a nullable template id.
    /// </summary>
    Task<int?> GetMasterTemplateIdAsync(Sydabex.Core.Lib.Specifications.Specification<Sydabex.Entities.Orders.ServiceOrder> specification);
    Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId, int currentCompanyId);
}
