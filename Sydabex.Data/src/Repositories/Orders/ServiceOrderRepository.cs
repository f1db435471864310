/*
 * Reads service orders for a provider's fulfilment lists and for lookups of a single order. It
 * uses two kinds of query. Raw SQLite text goes through the unit of work's QueryAsync and
 * QueryFirstAsync, with SqliteParameter values bound by name. LINQ projections over the
 * ServiceOrder source are turned into SQL by Entity Framework Core. Most single-order methods
 * filter on one id and take the first row, so a missing order gives null, zero or false instead of
 * an error. Many methods reach other repositories through the unit of work passed to the
 * constructor, so it must be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Entities.Orders;
using Microsoft.Data.Sqlite;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.Orders;
using Sydabex.Entities.Commons;
namespace Sydabex.Data.Repositories.Orders
{
    /// <summary>
    /// Repository of ServiceOrder entities that adds projections into view types, so callers get
    /// only the columns each screen reads instead of whole entities with their relations loaded.
    /// </summary>
    internal sealed class ServiceOrderRepository :
        Repository<ServiceOrder>,
        IServiceOrderRepository
    {
        /// <summary>
        /// Held for the lifetime of the repository and used to reach the unit of work's
        /// repositories and its raw-query helpers.
        /// </summary>
        private readonly IUnitOfWork _uow;
        public ServiceOrderRepository(
            IUnitOfWork uow,
            DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Delegates to the unit of work's ServiceOrderRepository and its GetEntitiesAsync, instead
        /// of querying this instance's Source.
        /// </summary>
        public async Task<List<ServiceOrder>> GetServiceOrdersAsync(int[] serviceOrderIds)
        {
            return await _uow.ServiceOrderRepository.GetEntitiesAsync(serviceOrderIds);
        }
        
        /// <summary>
        /// Lists client (non-internal) orders whose ClientVendor link names the given provider as
        /// vendor, keeping only the three status values passed to string.Format, newest first by
        /// CreatedOnUtc.
        /// </summary>
        public async Task<List<FulfilmentClientOrderView>> GetFulfilmentClientOrdersAsync(int providerCompanyId)
        {
            // Because of the $ prefix, the doubled braces reach string.Format as {0:D}, {1:D} and
            // {2:D}. The D format writes each ServiceOrderStatus as its underlying integer, so the
            // SQL compares OrderStatus against plain numbers. Only the provider id is a bound
            // parameter. The item subquery is left joined, so an order with no items still returns
            // a row, with a null Assets count, and that count includes every ServiceOrderItem row
            // for the order.
            var fulfilmentOrderItemSql = string.Format(
            $@"SELECT
ServiceOrder.Id as ServiceOrderId,
ServiceOrder.ServiceOrderNumber as ServiceOrderNumber,
ServiceOrder.CustomOrderNumber as ServiceOrderFullNumber,
ClientCompany.CompanyName as ClientCompanyName,
ClientSite.SiteName as ClientSiteName,
ServiceOrder.DesiredDate as DesiredDate,
items.ItemsCount as Assets,
ServiceOrder.OrderStatus as OrderStatus

FROM ServiceOrder
JOIN ClientVendor ON ServiceOrder.VendorId = ClientVendor.Id
JOIN Company as ClientCompany ON ClientVendor.ClientCompanyId = ClientCompany.Id
LEFT JOIN Site as ClientSite ON ServiceOrder.ClientSiteId = ClientSite.Id
LEFT JOIN 
(
    SELECT ServiceOrderId, COUNT(*) as ItemsCount 
    FROM ServiceOrderItem 
    GROUP BY ServiceOrderItem.ServiceOrderId
) AS items ON items.ServiceOrderId = ServiceOrder.Id

WHERE ClientVendor.VendorCompanyId = @ProviderCompanyId
AND ServiceOrder.Internal = 0
AND 
(
ServiceOrder.OrderStatus = {{0:D}} 
OR ServiceOrder.OrderStatus = {{1:D}}
OR ServiceOrder.OrderStatus = {{2:D}}
)
ORDER BY ServiceOrder.CreatedOnUtc DESC",
                ServiceOrderStatus.Progress,
                ServiceOrderStatus.Pending,
                ServiceOrderStatus.OnSite);
            
            // The provider id is bound as @ProviderCompanyId, and the rows are copied into a list
            // before they are returned.
            return (await _uow.QueryAsync<FulfilmentClientOrderView>(fulfilmentOrderItemSql,
                    new SqliteParameter("@ProviderCompanyId", providerCompanyId)))
                .ToList();
        }

        /// <summary>
        /// Same shape as the client list, but keeps orders with Internal = 1 and does not join any
        /// client company or site.
        /// </summary>
        public async Task<List<FulfilmentInternalOrderView>> GetFulfilmentInternalOrdersAsync(int providerCompanyId)
        {
            // The item count subquery keeps only rows with IsDeleted = 0. The three Assigned
            // columns are selected as SQL nulls, so the view type always gets those names with no
            // values. The status filter uses the same string.Format step as the client list.
            var fulfilmentInternalOrderItemSql = string.Format(
            $@"SELECT
ServiceOrder.Id as ServiceOrderId,
ServiceOrder.ServiceOrderNumber as ServiceOrderNumber,
ServiceOrder.CustomOrderNumber as ServiceOrderFullNumber,
ServiceOrder.DesiredDate as DesiredDate,
items.ItemsCount as Assets,
ServiceOrder.OrderStatus as OrderStatus,

null as AssignedFirstName,
null as AssignedLastName,
null as AssignedDepartmentName

FROM ServiceOrder
JOIN ClientVendor ON ServiceOrder.VendorId = ClientVendor.Id
LEFT JOIN 
(
    SELECT ServiceOrderId, COUNT(*) as ItemsCount 
    FROM ServiceOrderItem
    Where IsDeleted = 0
    GROUP BY ServiceOrderItem.ServiceOrderId
) AS items ON items.ServiceOrderId = ServiceOrder.Id

WHERE
ClientVendor.VendorCompanyId = @ProviderCompanyId
AND ServiceOrder.Internal = 1
AND 
(
ServiceOrder.OrderStatus = {{0:D}} 
OR ServiceOrder.OrderStatus = {{1:D}}
OR ServiceOrder.OrderStatus = {{2:D}}
)
ORDER BY ServiceOrder.CreatedOnUtc DESC",
                ServiceOrderStatus.Progress,
                ServiceOrderStatus.Pending,
                ServiceOrderStatus.OnSite);
            
            // Binds the provider id the same way as the client list does.
            return (await _uow.QueryAsync<FulfilmentInternalOrderView>(fulfilmentInternalOrderItemSql,
                    new SqliteParameter("@ProviderCompanyId", providerCompanyId)))
                .ToList();
        }

        /// <summary>
        /// The projection follows the order's navigations to ClientVendor, both companies,
        /// ClientSite and ShippingAddress. The signature flags are true when the matching SignedOn
        /// value is not null. Returns null when no order has this id.
        /// </summary>
        public async Task<Views.Orders.FulfilmentOrderInfoView> GetFulfilmentOrderInfoViewAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source
            .Where(item => item.Id == serviceOrderId)
            .Select(item => new Views.Orders.FulfilmentOrderInfoView
            {
                ServiceOrderId = item.Id,
                Internal = item.Internal,
                VendorCompanyId = item.ClientVendor.VendorCompanyId,
                ClientCompanyId = item.ClientVendor.ClientCompanyId,
                CustomOrderNumber = item.CustomOrderNumber,
                OrderStatus = item.OrderStatus,
                VendorId = item.VendorId,
                ClientCompanyName = item.ClientVendor.ClientCompany.CompanyName,
                ClientSiteName = item.ClientSite.SiteName,
                ServiceNotes = item.ServiceNotes,
                ServicePrivateComments = item.ServicePrivateComments,
                Instructions = item.Instructions,
                ClientIsSponsored = item.ClientVendor.ClientCompany.IsSponsored,
                VendorIsSponsored = item.ClientVendor.VendorCompany.IsSponsored,
                Guid = item.Guid,
                ClientSignaturePresent = item.ClientSignedOn != null,
                VendorSignaturePresent = item.VendorSignedOn != null,
                ShippingAddress = item.ShippingAddress,
                Country = item.ShippingAddress.Country,
                State = item.ShippingAddress.State,
                Owner = item.Owner,
                BusinessFromTime = item.BusinessFromTime,
                BusinessToTime = item.BusinessToTime
            })
            .FirstOrDefaultAsync();

        /// <summary>
        /// Projects only the header fields. Returns null when the id matches no order.
        /// </summary>
        public async Task<Views.Orders.OrderInfoHeaderView> GetOrderInfoHeaderViewAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => new Views.Orders.OrderInfoHeaderView
                {
                    Guid = item.Guid,
                    CustomOrderNumber = item.CustomOrderNumber,
                    ClientCompanyName = item.ClientVendor.ClientCompany.CompanyName,
                    ClientSiteName = item.ClientSite.SiteName,
                    OrderStatus = item.OrderStatus
                })
                .FirstOrDefaultAsync();

        /// <summary>
        /// Returns the vendor company id through the order's ClientVendor. The int result is 0 when
        /// no order matches.
        /// </summary>
        public async Task<int> GetVendorCompanyIdAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.ClientVendor.VendorCompanyId)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Gathers the values used while processing one order in a single SQL query.
        /// </summary>
        public async Task<FulfilmentOrderProcessView> GetFulfilmentOrderProcessViewAsync(int serviceOrderId)
        {
            // The orderCounter subquery gives the highest OrderItemNumber and the row count per
            // order, with no IsDeleted filter. For an order with no items the left join yields
            // nulls. The CASE expressions turn that null count into 0 for both ItemCount and
            // Assets, but MaxOrderItemNumber stays null. CustomOrderNumber is selected twice, once
            // under the ServiceOrderFullNumber alias.
            var sql =
            $@"SELECT
so.Id as ServiceOrderId,
cv.Id as ClientVendorId,
cv.ClientCompanyId as ClientCompanyId,
cv.VendorCompanyId as VendorCompanyId,
so.Internal as Internal,
so.OrderStatus as OrderStatus,
so.CustomOrderNumber as CustomOrderNumber,
so.ServiceOrderNumber as ServiceOrderNumber,
so.CustomOrderNumber as ServiceOrderFullNumber,

orderCounter.MaxOrderItemNumber as MaxOrderItemNumber,
(case when orderCounter.ItemCount is null then 0 else orderCounter.ItemCount end) as ItemCount,
(case when orderCounter.ItemCount is null then 0 else orderCounter.ItemCount end) as Assets,

vendorCompany.CompanyName as VendorCompanyName,
vendorAddress.PhoneNumber as VendorPhone,

clientCompany.IsSponsored as ClientIsSponsored

FROM ServiceOrder so
JOIN ClientVendor cv ON so.VendorId = cv.Id
JOIN Company clientCompany ON cv.ClientCompanyId = clientCompany.Id
JOIN Company vendorCompany ON cv.VendorCompanyId = vendorCompany.Id
LEFT JOIN Address vendorAddress ON vendorCompany.ShippingAddressId = vendorAddress.Id

LEFT JOIN (
    SELECT
        soi.ServiceOrderId,
        MAX(soi.OrderItemNumber) as MaxOrderItemNumber,
        COUNT(soi.Id) as ItemCount
    FROM ServiceOrderItem soi
    GROUP BY soi.ServiceOrderId
) as orderCounter ON so.Id = orderCounter.ServiceOrderId

WHERE
so.Id = @ServiceOrderId";
            // The vendor company's shipping address is left joined, so an order whose provider
            // has none still returns its row, with a null VendorPhone.
            return await _uow.QueryFirstAsync<FulfilmentOrderProcessView>(sql,                new SqliteParameter("@ServiceOrderId", serviceOrderId));
        }
        
        /// <summary>
        /// Uses FirstAsync, so the query throws InvalidOperationException if the source for this id
        /// yields no row, unlike the FirstOrDefaultAsync lookups. VendorId is cast to int for
        /// ClientVendorId. ItemCount counts the order's ServiceOrderItems navigation.
        /// </summary>
        public async Task<Views.Orders.ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.GetEntityAsSource(serviceOrderId)
                .Select(item => new Views.Orders.ServiceOrderProcessView
                {
                    ServiceOrderId = item.Id,
                    ClientVendorId = (int)item.VendorId,
                    ClientCompanyId = item.ClientVendor.ClientCompanyId,
                    VendorCompanyId = item.ClientVendor.VendorCompanyId,
                    Internal = item.Internal,
                    OrderStatus = item.OrderStatus,
                    CurrencyId = item.CurrencyId,
                    ClientIsSponsored = item.ClientVendor.ClientCompany.IsSponsored,
                    VendorIsSponsored = item.ClientVendor.VendorCompany.IsSponsored,
                    VendorCompanyName = item.ClientVendor.VendorCompany.CompanyName,
                    ProviderPhone = item.ClientVendor.VendorCompany.ShippingAddress.PhoneNumber,
                    CustomOrderNumber = item.CustomOrderNumber,
                    ServiceOrderNumber = item.ServiceOrderNumber,
                    ItemCount = item.ServiceOrderItems.Count,
                    VendorSiteId = item.VendorSiteId,
                    VendorSiteCompanyId = item.VendorSite.CompanyId
                })
                .FirstAsync();

        /// <summary>
        /// Returns the order's ShippingAddress entity itself, or null when no order matches.
        /// </summary>
        public async Task<Address> GetShippingAddressAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source.Where(item => item.Id == serviceOrderId).Select(item => item.ShippingAddress)
                .FirstOrDefaultAsync();

        /// <summary>
        /// The result is nullable, so a null can mean either no order with this id or an order with
        /// no vendor site.
        /// </summary>
        public async Task<int?> GetVendorSiteIdAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source.Where(item => item.Id == serviceOrderId)
                .Select(item => item.VendorSiteId)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Projects the fields used as report variables. CustomerCode is taken from the
        /// ClientVendor link's ClientAccountNumberText, and ServiceDate from DesiredDate.
        /// </summary>
        public async Task<OrderVariableReportView> GetOrderVariableReportViewAsync(int serviceOrderId) =>
            await _uow.ServiceOrderRepository.Source
            .Where(item => item.Id == serviceOrderId)
            .Select(item => new OrderVariableReportView
            {
                CustomerCode = item.ClientVendor.ClientAccountNumberText,
                VendorCompanyId = item.ClientVendor.VendorCompanyId,
                ServiceOrderNumber = item.ServiceOrderNumber,
                CustomOrderNumber = item.CustomOrderNumber,
                ServiceOrderId = item.Id,
                ServiceDate = item.DesiredDate
            })
            .FirstOrDefaultAsync();

        /// <summary>
        /// Queries ServiceOrderItem, not ServiceOrder, and returns the parent order id. The result
        /// is null when no item has this id.
        /// </summary>
        public async Task<int?> GetServiceOrderIdByServiceOrderItemAsync(int serviceOrderItemId)
        {
            var serviceOrderId = await _uow.ServiceOrderItemRepository.Source
                .Where(x => x.Id == serviceOrderItemId)
                .Select(x => x.ServiceOrderId)
                .FirstOrDefaultAsync();
            return serviceOrderId;
        }

        /// <summary>
        /// Reads the client's signature and its SignedOn time from the ServiceOrder row, with the
        /// id bound as a parameter.
        /// </summary>
        public async Task<SignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId) =>
            await _uow.QueryFirstAsync<SignatureView>(
                $@"SELECT
so.ClientSignedOn as SignedOn,
so.ClientSignature as Signature

FROM ServiceOrder as so

WHERE
so.Id = @ServiceOrderId",
                new SqliteParameter("@ServiceOrderId", serviceOrderId));

        /// <summary>
        /// Same query as the client signature, but over the vendor signature columns.
        /// </summary>
        public async Task<SignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId) =>
            await _uow.QueryFirstAsync<SignatureView>(
                $@"SELECT
so.VendorSignedOn as SignedOn,
so.VendorSignature as Signature

FROM ServiceOrder as so

WHERE
so.Id = @ServiceOrderId",
                new SqliteParameter("@ServiceOrderId", serviceOrderId));

        /// <summary>
        /// The join yields a true row only when the order's VendorId points at a ClientVendor whose
        /// vendor company is companyId. With no such row FirstOrDefaultAsync returns false, and
        /// this covers a missing order too.
        /// </summary>
        public async Task<bool> IsOrderVendorCompanyAsync(int serviceOrderId, int companyId) =>
            await (from serviceOrder in Source.Where(item => item.Id == serviceOrderId)
                   join clientVendor in _uow.ClientVendorRepository.Source.Where(item => item.VendorCompanyId == companyId)
                       on serviceOrder.VendorId equals clientVendor.Id
                   select true)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Mirror of the vendor check that tests the ClientVendor's ClientCompanyId instead.
        /// </summary>
        public async Task<bool> IsOrderClientCompanyAsync(int serviceOrderId, int companyId) =>
            await (from serviceOrder in Source.Where(item => item.Id == serviceOrderId)
                   join clientVendor in _uow.ClientVendorRepository.Source.Where(item => item.ClientCompanyId == companyId)
                       on serviceOrder.VendorId equals clientVendor.Id
                   select true)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Follows the order's Currency navigation to its Culture string. Returns null when no
        /// order matches.
        /// </summary>
        public async Task<string> GetCurrencyCultureAsync(int serviceOrderId) =>
            await Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.Currency.Culture)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Returns 0 when no order has this id, since the result is a non-nullable int.
        /// </summary>
        public async Task<int> GetCurrencyIdAsync(int serviceOrderId) =>
            await Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.CurrencyId)
                .FirstOrDefaultAsync();

        /// <summary>
        /// Reads both discounts through the order's ServiceContract navigation. The view is null
        /// when the id matches no order.
        /// </summary>
        public async Task<ServiceContractsView> GetServiceOrderContractViewAsync(int serviceOrderId)
        {
            var view = await Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => new ServiceContractsView
                {
                    ContractPartsDiscount = item.ServiceContract.PartsDiscount,
                    ContractRepairsDiscount = item.ServiceContract.RepairsDiscount
                })
                .FirstOrDefaultAsync();
            return view;
        }

        /// <summary>
        /// Returns the task directly without awaiting it. The companyId argument is copied into the
        /// view unchanged, next to the order's client and vendor ids, for the caller to compare.
        /// </summary>
        public Task<Views.Orders.OrderClientVendorInfoView> GetOrderClientVendorInfoAsync(int serviceOrderId, int companyId) =>
            Source
            .Where(item => item.Id == serviceOrderId)
            .Select(item => new Views.Orders.OrderClientVendorInfoView
            {
                CompanyId = companyId,
                ClientCompanyId = item.ClientVendor.ClientCompanyId,
                VendorCompanyId = item.ClientVendor.VendorCompanyId,
                ClientSiteId = item.ClientSiteId,
                VendorSiteId = item.VendorSiteId,
                IsInternal = item.Internal
            })
            .FirstOrDefaultAsync();

        /// <summary>
        /// Reads PartsDiscount through the ServiceContract navigation. The result is null when no
        /// order has this id.
        /// </summary>
        public Task<decimal?> GetPartsDiscountAsync(int serviceOrderId) =>
            Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.ServiceContract.PartsDiscount)
                .FirstOrDefaultAsync();


        /// <summary>
        /// Loads the full entity with its ServiceOrderTasks collection loaded by Include, so
        /// callers can read the tasks without another query.
        /// </summary>
        public Task<ServiceOrder> GetWithServiceOrderTasksAsync(int serviceOrderId) =>
            Source
            .Where(item => item.Id == serviceOrderId)
            .Include(item => item.ServiceOrderTasks)
            .FirstOrDefaultAsync();
        

        /// <summary>
        /// Filters with the expression built by the given specification, and returns the
        /// MasterTemplateId of the first matching order, or null if none match.
        /// </summary>
        public Task<int?> GetMasterTemplateIdAsync(Specification<ServiceOrder> specification) =>
            Source.Where(specification.ToExpression())
            .Select(item => item.MasterTemplateId)
            .FirstOrDefaultAsync();

        /// <summary>
        /// The second Where drops orders to which currentCompanyId is neither client nor vendor, so
        /// such a caller gets null. AsProvider is true whenever the company is the vendor. For
        /// example, with currentCompanyId 7, a ClientCompanyId of 7 and a VendorCompanyId of 9 give
        /// AsProvider false.
        /// </summary>
        public async Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId, int currentCompanyId) =>
            await Source
                .Where(item => item.Id == serviceOrderId)
                .Where(item => item.ClientVendor.ClientCompanyId == currentCompanyId || item.ClientVendor.VendorCompanyId == currentCompanyId)
                .Select(item => new OrderStatusInfoView
                {
                    AsProvider = item.ClientVendor.VendorCompanyId == currentCompanyId,
                    IsInternal = item.Internal,
                    OrderStatus = item.OrderStatus
                })
                .FirstOrDefaultAsync();
    }
}
