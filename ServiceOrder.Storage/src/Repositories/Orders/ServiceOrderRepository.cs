/*
 * Reads service orders and figures derived from them, either through LINQ over the base
 * repository's Source and GetEntityAsSource queries or through raw SQL run on the injected order
 * unit of work. Every method is a read. Most look up a single order by id, and when no order
 * matches they return null or the default value of their result type. The raw SQL methods cover
 * the questions that span several tables: the highest item number across an order and its child
 * orders, vendor contact details, and the last service level used on an asset. No state is shared
 * between calls except the context and the unit of work, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Domain.Views.ServiceOrder;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Domain.Views;
using Sydabex.Core.Lib.Extensions;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public sealed class ServiceOrderRepository : BaseOrderRepository<ServiceOrderCommon.Domain.Models.Orders.ServiceOrder>, IServiceOrderRepository
    {
        /// <summary>
        /// Runs the hand-written SQL queries. The LINQ queries go through the DbContext passed to
        /// the base class instead.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;

        public ServiceOrderRepository(
            OrderDbContext context,
            IOrderUnitOfWork uow
            ) : base(context)
        {
            _uow = uow;
        }

        public Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderId) 
        {
            // If no order has this id, the result is default(ServiceOrderStatus), not null, so a
            // caller can't tell a missing order from one in the zero-valued status.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.OrderStatus).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Item numbers are counted across the order itself and its direct child orders (rows whose
        /// ParentOrderId equals the id), so children draw new numbers from the same sequence as the
        /// parent. For example, with items 1 and 2 on the parent and 5 on a child, the result is 5.
        /// Max yields NULL when there are no items, and the nullable int then becomes 0.
        /// </summary>
        public async Task<int> GetMaxOrderItemNumberAsync(int serviceOrderId)
        {
            return (await _uow.QueryFirstOrDefaultAsync<int?>(@"
                select Max(soi.OrderItemNumber) AS MaxOrderItemNumber
                from ServiceOrderItem soi 
	            join ServiceOrder _so on _so.Id=soi.ServiceOrderId
                where _so.Id = @ServiceOrderId or _so.ParentOrderId=@ServiceOrderId"
                , new { ServiceOrderId = serviceOrderId })).GetValueOrDefault();
        }

        /// <summary>
        /// Because the joins to ClientVendor and to both Company rows are inner joins, an order
        /// with no vendor link returns null, even though the client company is joined without being
        /// selected. The address join is a left join, so VendorPhone is null when the vendor has no
        /// shipping address.
        /// </summary>
        public async Task<VendorServiceOrderProcessView> GetVendorServiceOrderProcessViewAsync(int serviceOrderId)
        {
            return await _uow.QueryFirstOrDefaultAsync<VendorServiceOrderProcessView>(@"
                select
	                so.Id ServiceOrderId
	                , so.ServiceOrderNumber
	                , so.CustomOrderNumber
	                , so.Internal
	                , vcomp.CompanyName VendorCompanyName
	                , addr.PhoneNumber VendorPhone
                from ServiceOrder so
                    join ClientVendor cv on so.VendorId=cv.Id
                    join Company ccomp on ccomp.Id=cv.ClientCompanyId
                    join Company vcomp on vcomp.Id=cv.VendorCompanyId
	                left join Address addr on addr.Id=vcomp.ShippingAddressId
                where so.Id=@ServiceOrderId
                limit 1
            ", new { ServiceOrderId = serviceOrderId });
        }

        public async Task<ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId)
        {
            // This projection runs as a single SQL query. ParentServiceOrderNumber and
            // VendorSiteCompanyId are null when the order has no parent order or no vendor site.
            // ItemCount counts every item on this order only, not items on its child orders. The
            // result is null when no order matches.
            return await GetEntityAsSource(serviceOrderId).Select(item => new ServiceOrderProcessView()
            {
                ServiceOrderId = item.Id,
                ClientVendorId = item.VendorId.Value,
                ClientCompanyId = item.ClientVendor.ClientCompanyId,
                ClientSiteId = item.ClientSiteId,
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
                ParentServiceOrderNumber = item.ParentServiceOrder != null ? item.ParentServiceOrder.ServiceOrderNumber : (int?)null,
                ItemCount = item.ServiceOrderItems.Count,
                VendorSiteId = item.VendorSiteId,
                VendorSiteCompanyId = item.VendorSite != null ? item.VendorSite.CompanyId : (int?)null
            }).FirstOrDefaultAsync();
        }

        public async Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderId)
        {
            // Only identifiers, status and currency are projected. The client, vendor and
            // client-vendor ids all come from the order's ClientVendor link.
            return await GetEntityAsSource(serviceOrderId).Include(so => so.ClientVendor).Include(so => so.VendorSite).Select(item => new ServiceOrderStatusView()
            {
                ServiceOrderId = item.Id,
                ClientCompanyId = item.ClientVendor.ClientCompanyId,
                VendorCompanyId = item.ClientVendor.VendorCompanyId,
                VendorSiteId = item.VendorSite.Id,
                ClientVendorId = item.ClientVendor.Id,
                OrderStatus = item.OrderStatus,
                CurrencyId = item.CurrencyId
            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Combines a lookup with a membership check. The result is null both when the order is
        /// missing and when currentCompanyId is neither its client nor its vendor company.
        /// AsProvider is true when the company is on the vendor side, and that includes a company
        /// that is both client and vendor.
        /// </summary>
        public async Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId, int currentCompanyId)
        {
            return await Source
                .Where(item => item.Id == serviceOrderId)
                .Where(item => item.ClientVendor.ClientCompanyId == currentCompanyId || item.ClientVendor.VendorCompanyId == currentCompanyId)
                .Select(item => new OrderStatusInfoView()
                {
                    AsProvider = item.ClientVendor.VendorCompanyId == currentCompanyId,
                    IsInternal = item.Internal,
                    OrderStatus = item.OrderStatus,
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Only orders whose payment is due or after due are considered, within the half-open
        /// window (dueStart, dueEnd]. For example, with a window from 1 to 31, an order due exactly
        /// on day 1 is excluded and one due on day 31 is included.
        /// </summary>
        public Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart, DateTime dueEnd)
        {
            return Source.Where(item => item.VendorId == clientVendorId)
                .Where(item => item.PaymentStatus == PaymentStatus.PaymentDue ||
                    item.PaymentStatus == PaymentStatus.PaymentAfterDue)
                .Where(item => item.PaymentDueOnUtc > dueStart)
                .Where(item => item.PaymentDueOnUtc <= dueEnd)
                .AnyAsync();
        }

        /// <summary>
        /// Unlike the overload above, dueStart here works as an upper bound: it matches any due or
        /// after-due order with PaymentDueOnUtc on or before it, however old.
        /// </summary>
        public Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart)
        {
            return Source.Where(item => item.VendorId == clientVendorId)
                .Where(item => item.PaymentStatus == PaymentStatus.PaymentDue ||
                    item.PaymentStatus == PaymentStatus.PaymentAfterDue)
                .Where(item => item.PaymentDueOnUtc <= dueStart)
                .AnyAsync();
        }

        /// <summary>
        /// The inner query builds one row per order item, carrying its asset, the order's vendor
        /// company, status and completion time, the item's service level and group, and its option
        /// ids. SegmentOptions is an option id followed by '|' and becomes an empty string when
        /// there is none. AllowVendorSelectSpecifications defaults to a false bit. The outer WHERE
        /// keeps rows for the given assets and vendor company whose order status and item work
        /// status match the codes noted inline and that have a service level. Because the outer
        /// filter tests columns from the left-joined subquery, assets without such a row are
        /// dropped. Rows are sorted by CompletedOn ascending and only the first is kept.
        /// </summary>
        public async Task<List<PreviousServiceLevelView>> GetPreviousServiceLevelViews(int[] assetIds, int vendorCompanyId)
        {
            return await _uow.QueryAsync<PreviousServiceLevelView>($@"SELECT DISTINCT
   asset.Id as AssetId, 
   serviceOrderItemInfo.ProductId,
   serviceOrderItemInfo.ServiceLevelId,
   serviceOrderItemInfo.AllowVendorSelectSpecifications,
   serviceOrderItemInfo.ServiceLevelName,
   serviceOrderItemInfo.ServiceLevelCode,
   serviceOrderItemInfo.DocumentNumber,
   serviceOrderItemInfo.DocumentSection,
   IFNULL(serviceOrderItemInfo.SegmentOptions, '') as SegmentOptions,
   serviceOrderItemInfo.ServiceGroupId,
   serviceOrderItemInfo.ServiceGroupName,
   serviceOrderItemInfo.AsFoundStandardGroupId,
   serviceOrderItemInfo.AsLeftStandardGroupId,
   serviceOrderItemInfo.ServicePricingId,
   serviceOrderItemInfo.ServiceAgreementId
FROM Asset as asset
LEFT JOIN (
   SELECT DISTINCT 
      soi.Id as ServiceOrderItemId,
      _cv.VendorCompanyId as VendorCompanyId,
      asset.ProductId as ProductId,
      asset.Id as AssetId,
      soitServiceLevel.Name as ServiceLevelName,
      soitServiceLevel.DocumentNumber as DocumentNumber,
      soitServiceLevel.DocumentSection as DocumentSection,
      soitServiceLevel.Id as ServiceLevelId,
      soitServiceLevel.ServiceLevelCode as ServiceLevelCode,
      _serviceOptions.text as SegmentOptions,
      serviceGroup.Id as ServiceGroupId,
      IFNULL(serviceGroup.AllowVendorSelectSpecifications, cast(0 as BIT)) as AllowVendorSelectSpecifications,
      serviceGroup.ServiceGroupName as ServiceGroupName,
      soi.AsFoundStandardGroupId as AsFoundStandardGroupId,
      soi.AsLeftStandardGroupId as AsLeftStandardGroupId,
      so.CompletedOn as CompletedOn,
      so.OrderStatus as OrderStatus,
      soi.WorkStatus as WorkStatus,
      soi.ServicePricingId,
      soi.ServiceAgreementId
   FROM ServiceOrderItem AS soi
   join ServiceOrder AS so ON soi.ServiceOrderId = so.Id
    join AssetServiceRecord AS asr ON asr.Id = soi.AssetServiceRecordId
    join Asset as asset on asr.AssetId = asset.Id
   left join ServiceGroup as serviceGroup on serviceGroup.Id=soi.ServiceGroupId
   left join ClientVendor as _cv on _cv.Id = so.VendorId
   left join Company as comp on comp.Id = _cv.ClientCompanyId
   
   LEFT JOIN(
      select
      (cast(_serviceOption.Id as varchar) + '|') as text,
      _soit.ServiceOrderItemId as ServiceOrderItemId
      from ServiceOrderItemTask as _soit
      join ServiceTask as _serviceTask on _serviceTask.Id = _soit.ServiceTaskId
      join ServiceOption as _serviceOption on _serviceTask.ServiceOptionId = _serviceOption.Id
      where 
      _serviceOption.SystemMode = 0 -- not repair
      and (_serviceTask.Availability = 2 OR _serviceTask.Availability = 5) -- Optional, Mandatory
     -- for xml PATH('')
   ) as _serviceOptions ON _serviceOptions.ServiceOrderItemId = soi.Id
   
   LEFT JOIN(
      select 
      _serviceLevel.Id as ServiceLevelId,
      _serviceLevel.Name as Name,
      _serviceLevel.Id as Id,
      _serviceLevel.ServiceLevelCode as ServiceLevelCode,
      _serviceLevel.DocumentNumber as DocumentNumber,
      _serviceLevel.DocumentSection as DocumentSection,
      _soit.ServiceOrderItemId as ServiceOrderItemId
      from ServiceOrderItemTask as _soit
      join ServiceTask as _serviceTask on _serviceTask.Id = _soit.ServiceTaskId
      join ServiceLevel as _serviceLevel on _serviceLevel.Id = _serviceTask.ServiceLevelId
      where 
      _soit.Availability = 0
      LIMIT 1
   ) as soitServiceLevel ON soitServiceLevel.ServiceOrderItemId = soi.Id
   
WHERE soi.Id IS NOT NULL
) as serviceOrderItemInfo 

   WHERE 
    asset.Id IN ({assetIds.AsSqlArray()}) AND
  -- pslv.AssetId  = asset.Id AND
    serviceOrderItemInfo.VendorCompanyId = @VendorCompanyId AND
   serviceOrderItemInfo.OrderStatus IN (15, 19) AND --Closed, Completed
   serviceOrderItemInfo.ServiceLevelId IS NOT NULL AND
   serviceOrderItemInfo.WorkStatus = 2 --Completed
   ORDER BY serviceOrderItemInfo.CompletedOn
   LIMIT 1
", new { VendorCompanyId = vendorCompanyId });
        }

        /// <summary>
        /// Returns false both when the order doesn't exist and when companyId is its client company
        /// rather than its vendor company.
        /// </summary>
        public Task<bool> IsOrderVendorCompanyAsync(int serviceOrderId, int companyId)
        {
            return Source.Where(item => item.Id == serviceOrderId)
                .Where(item => item.ClientVendor.VendorCompanyId == companyId)
                .AnyAsync();
        }

        public Task<ServiceOrderCommon.Domain.Views.OrderSignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId)
        {
            // Fills the shared signature view from the client columns. The vendor method below
            // fills the same shape from the vendor columns.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => new ServiceOrderCommon.Domain.Views.OrderSignatureView()
            {
                ServiceOrderId = item.Id,
                Signature = item.ClientSignature,
                SignedOn = item.ClientSignedOn,
            }).FirstOrDefaultAsync();
        }

        public Task<ServiceOrderCommon.Domain.Views.OrderSignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId)
        {
            // Returns null when the order is missing. Signature and SignedOn are passed through
            // exactly as stored.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => new ServiceOrderCommon.Domain.Views.OrderSignatureView()
            {
                ServiceOrderId = item.Id,
                Signature = item.VendorSignature,
                SignedOn = item.VendorSignedOn,
            }).FirstOrDefaultAsync();
        }

        public Task<int> GetCurrencyIdAsync(int serviceOrderId)
        {
            // Returns 0 when no order matches, since the projected value is a non-nullable int.
            return GetEntityAsSource(serviceOrderId).Select(item => item.CurrencyId).FirstOrDefaultAsync();
        }

        public Task<bool> HasMasterAgreementAsync(int serviceOrderId)
        {
            // The null test runs in SQL, so only a boolean comes back. A missing order reads as
            // false.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.MasterAgreementId != null).FirstOrDefaultAsync();
        }

        public Task<int> GetOrderItemCountAsync(int serviceOrderId)
        {
            // Returns 0 both for an order without items and for an id with no order. As with
            // ItemCount above, child orders' items are not counted.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.ServiceOrderItems.Count()).FirstOrDefaultAsync();
        }

        public Task<int?> GetServiceContractIdAsync(int serviceOrderId)
        {
            // Null means either that the order has no service contract or that the order doesn't
            // exist. Callers that need to tell these apart must check existence separately.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.ServiceContractId).FirstOrDefaultAsync();
        }

        public Task<int?> GetMasterAgreementIdAsync(int serviceOrderId)
        {
            // Null covers both a missing order and one without a master agreement, the same way
            // HasMasterAgreementAsync reports both as false.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.MasterAgreementId).FirstOrDefaultAsync();
        }

        public Task<DateTime?> GetCompletedOnAsync(int serviceOrderId)
        {
            // Null is returned both for an order not yet completed and for an id that matches no
            // order.
            return Source.Where(item => item.Id == serviceOrderId).Select(item => item.CompletedOn).FirstOrDefaultAsync();
        }
    }
}
