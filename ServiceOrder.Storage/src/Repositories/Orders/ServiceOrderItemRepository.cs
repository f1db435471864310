using Sydabex.Core.Entities;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Shared.Views;
using Sydabex.Core.Shared;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Extensions;
using Microsoft.EntityFrameworkCore;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using Sydabex.Core.Shared.Models.Assets;

namespace ServiceOrder.Storage.Repositories.Orders
{
    /// <summary>
    /// ServiceOrderItemRepository class that provide the service order item operations.
    /// </summary>
    public sealed class ServiceOrderItemRepository : BaseOrderRepository<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItem>, IServiceOrderItemRepository
    {
        /// <summary>
        /// The unit of work.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;

        /// <summary>
        /// The mapper.
        /// </summary>
        private readonly IMapper _mapper;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceOrderItemRepository" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="uow">The UOW.</param>
        /// <param name="mapper">The mapper.</param>
        public ServiceOrderItemRepository(OrderDbContext context, IOrderUnitOfWork uow, IMapper mapper)
            : base(context)
        {
            _uow = uow;
            _mapper = mapper;
        }
        #endregion

        /// <summary>
        /// Gets the service order item result view async.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns></returns>
        public async Task<List<ServiceOrderItemResultView>> GetServiceOrderItemResultViewAsync(int[] serviceOrderItemIds)
        {
            // Returns one row per measurement batch, so an item can appear several times or not at
            // all.
            return await _uow.MeasurementBatchRepository.Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Select(item => new ServiceOrderItemResultView
                {
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    BatchResult = item.BatchResult,
                    BatchType = item.BatchType
                }).ToListAsync();
        }

        /// <summary>
        /// Gets the asset service record due view.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns></returns>
        public async Task<List<AssetServiceRecordDueView>> GetAssetServiceRecordDueViewsAsync(int[] serviceOrderItemIds)
        {
            // Items without an asset service record or schedule segment are skipped, which lets
            // ServiceScheduleSegmentId be cast to int without a null check.
            return await Source.Include(soi => soi.AssetServiceRecord)
                .ThenInclude(asr => asr.ServiceScheduleSegment)
                .Include(soi => soi.ServiceOrder)
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => item.AssetServiceRecord != null && item.AssetServiceRecord.ServiceScheduleSegment != null)
                .Select(item => new AssetServiceRecordDueView
                {
                    Id = item.AssetServiceRecordId,
                    AssetId = item.AssetServiceRecord.AssetId,
                    ForwardSegmentId = item.AssetServiceRecord.ForwardSegmentId,
                    ServiceScheduleSegmentId = (int)item.AssetServiceRecord.ServiceScheduleSegmentId,
                    ServiceInterval = item.AssetServiceRecord.ServiceScheduleSegment.ServiceInterval,
                    OnSegmentId = item.AssetServiceRecord.ServiceScheduleSegment.OnSegmentId,
                    ServiceScheduleId = item.AssetServiceRecord.ServiceScheduleSegment.ServiceScheduleId,
                    SegmentName = item.AssetServiceRecord.ServiceScheduleSegment.SegmentName,
                    ServiceDate = item.AssetServiceRecord.ServiceDate,
                    ResultStatus = item.AssetServiceRecord.ResultStatus,
                    AsFoundResult = item.AssetServiceRecord.AsFoundResult,
                    AsLeftResult = item.AssetServiceRecord.AsLeftResult,
                    ServiceOrderItemId = item.Id,
                    OrderStatus = item.ServiceOrder.OrderStatus,
                    ItemResultStatus = item.ResultStatus,
                    ItemAsFoundResult = item.AsFoundResult,
                    ItemAsLeftResult = item.AsLeftResult,
                    CompletedOn = item.CompletedOn
                }).ToListAsync();
        }

        /// <summary>
        /// Gets the service total charges by order async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <returns></returns>
        public async Task<decimal?[]> GetServiceTotalChargesByOrderAsync(int serviceOrderId)
        {
            return await GetItemsPriceByOrderAsSource(serviceOrderId).Select(item => item.ServiceTotal).ToArrayAsync();
        }

        /// <summary>
        /// Gets the items price by order as source.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <returns></returns>
        private IQueryable<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItem> GetItemsPriceByOrderAsSource(int serviceOrderId)
        {
            // The price source covers non-deleted items of the order itself plus those of orders
            // whose parent is this order. UNION ALL keeps every row, so both sets are counted.
            // Items marked ItemNotPerformed are excluded after the union, which applies the filter
            // to both sets.
            return Source.Where(item => item.ServiceOrderId == serviceOrderId)
                  .Where(item => !item.IsDeleted)
                  .Select(serviceOrderItem => serviceOrderItem)
                .UnionAll(
                Source.Where(item => item.ServiceOrder.ParentOrderId == serviceOrderId)
                    .Where(item => !item.IsDeleted)
                    .Select(serviceOrderItem => serviceOrderItem)
                ).Where(item => item.WorkStatus != WorkStatus.ItemNotPerformed);
        }

        /// <summary>
        /// Gets the repairs totals by order.
        /// </summary>
        /// <param name="serviceOrderId">The order id.</param>
        public async Task<decimal?[]> GetRepairsTotalsByOrderAsync(int serviceOrderId)
        {
            return await GetItemsPriceByOrderAsSource(serviceOrderId).Select(item => item.RepairsTotal).ToArrayAsync();
        }

        /// <summary>
        /// Gets the parts totals by order.
        /// </summary>
        /// <param name="serviceOrderId">The order id.</param>
        public async Task<decimal?[]> GetPartsTotalsByOrderAsync(int serviceOrderId)
        {
            return await GetItemsPriceByOrderAsSource(serviceOrderId).Select(item => item.PartsTotal).ToArrayAsync();
        }

        /// <summary>
        /// Gets the parts totals before discount by order.
        /// </summary>
        /// <param name="serviceOrderId">The order id.</param>
        public async Task<decimal?[]> GetPartsTotalsBeforeDiscountByOrderAsync(int serviceOrderId)
        {
            return await GetItemsPriceByOrderAsSource(serviceOrderId).Select(item => item.PartsTotalBeforeDiscount).ToArrayAsync();
        }

        /// <summary>
        /// Gets the service order items summary weight async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        public async Task<decimal> GetServiceOrderItemsSummaryWeightAsync(int serviceOrderId)
        {
            // Distinct on the (asset, weight) pair counts each asset's product weight once, even
            // when several items share the same asset. For example, two items on one asset
            // weighing 2.5 plus one item on another weighing 1 give 3.5.
            var units = await Source
                .Include(item => item.AssetServiceRecord)
                .ThenInclude(item => item.Asset)
                .ThenInclude(item => item.Product)
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => !item.IsDeleted)
                .Select(item => new
                {
                    item.AssetServiceRecord.AssetId,
                    item.AssetServiceRecord.Asset.Product.Weight
                }).Distinct().Select(item => item.Weight).ToArrayAsync();

            // With no items the result is zero rather than an empty sum.
            return units.Any() ? units.Sum() : decimal.Zero;
        }


        /// <summary>
        /// Gets the service order item process views async.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        public async Task<List<ServiceOrderItemProcessView>> GetServiceOrderItemProcessViewsAsync(int[] serviceOrderItemIds)
        {
            // Only original items are returned, not subcontracted copies that point to an
            // OriginalOrderItemId.
            return await Source.Where(item => serviceOrderItemIds.Contains(item.Id))
                               .Where(item => item.OriginalOrderItemId == null)
                               .ProjectTo<ServiceOrderItemProcessView>().ToListAsync();
        }

        /// <summary>
        ///  Gets the subcontractor item views async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        public async Task<List<SubcontractorItemView>> GetSubcontractorItemViewsAsync(int serviceOrderId)
        {
            // Returns items that completed a subcontracted copy of an original item in this order.
            // The copy must have a result while the original is still NA, and the copy's order
            // client must be the original order's vendor.
            return await Source.Where(item => item.OriginalOrderItem.ServiceOrderId == serviceOrderId)
                               .Where(item => item.IsDeleted == false)
                               .Where(item => item.OriginalOrderItem.IsDeleted == false)
                               .Where(item => item.ResultStatus != ServiceResultStatus.NA)
                               .Where(item => item.OriginalOrderItem.ResultStatus == ServiceResultStatus.NA)
                               .Where(item => item.CompletedOn != null)
                               .Where(item => item.OriginalOrderItem.ServiceOrder.ClientVendor.VendorCompanyId == item.ServiceOrder.ClientVendor.ClientCompanyId)// Only items from subcontractors orders
                               .ProjectTo<SubcontractorItemView>().ToListAsync();
        }

        /// <summary>
        /// Gets the service order status async.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        public async Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderItemId)
        {
            // Returns the enum's default value when the item is not found.
            return await GetEntityAsSource(serviceOrderItemId)
                .Select(item => item.ServiceOrder.OrderStatus).FirstOrDefaultAsync();
        }

        /// <summary>
        ///  Gets the list of service order items
        /// </summary>
        /// <param name="serviceOrderIds">The service order ids.</param>
        public async Task<List<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItem>> GetAsync(IEnumerable<int> serviceOrderIds)
        {
            return await Source.Where(item => serviceOrderIds.Contains(item.Id)).Where(item => !item.IsDeleted).ToListAsync();
        }

        /// <summary>
        /// Gets the service order items by work order.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        public async Task<List<ServiceOrderItem>> GetByOrderAsync(int serviceOrderId)
        {
            return await Source.Where(item => item.ServiceOrderId == serviceOrderId).Where(item => !item.IsDeleted).ToListAsync();
        }

        /// <summary>
        /// Gets the service order item status view.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        public async Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderItemId)
        {
            // FirstAsync throws when the item is missing or deleted, unlike the FirstOrDefault
            // lookups elsewhere.
            return await GetEntityAsSource(serviceOrderItemId).Where(item => !item.IsDeleted)
                                  .Select(item => new ServiceOrderStatusView
                                  {
                                      ServiceOrderId = item.ServiceOrder.Id,
                                      ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                                      VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                                      VendorSiteId = item.ServiceOrder.VendorSite.Id,
                                      ClientVendorId = item.ServiceOrder.ClientVendor.Id,
                                      OrderStatus = item.ServiceOrder.OrderStatus,
                                      CurrencyId = item.ServiceOrder.CurrencyId
                                  }).FirstAsync();
        }

        /// <summary>
        /// Gets the order asset segment views async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <returns></returns>
        public Task<List<AssetSegmentView>> GetOrderAssetSegmentViewsAsync(int serviceOrderId)
        {
            // Items of this order plus those of its child orders. UNION removes duplicate rows,
            // unlike the UNION ALL used for prices. Deleted items are not filtered out here.
            var source = Source.Where(item => item.ServiceOrderId == serviceOrderId);
            var generatedFromItems = Source.Where(item => item.ServiceOrder.ParentOrderId == serviceOrderId);

            // ProjectTo builds the projection from the injected mapper's configuration.
            return source.Union(generatedFromItems).ProjectTo<AssetSegmentView>(_mapper.ConfigurationProvider).ToListAsync();
        }

        /// <summary>
        /// Gets the order asset service records async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <returns></returns>
        public async Task<List<OrderAssetServiceRecordView>> GetOrderAssetServiceRecordsAsync(int serviceOrderId)
        {
            return await Source
                   .Where(item => !item.IsDeleted)
                   .Where(item => item.ServiceOrderId == serviceOrderId)
                   .Select(item => new OrderAssetServiceRecordView
                   {
                       AssetServiceRecordId = item.AssetServiceRecordId,
                       ServiceScheduleSegmentId = item.AssetServiceRecord.ServiceScheduleSegmentId,
                       AssetId = item.AssetServiceRecord.AssetId,
                       ServiceOrderItemId = item.Id
                   }).ToListAsync();
        }

        /// <summary>
        /// Gets the order asset service records async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns></returns>
        public async Task<List<OrderAssetServiceRecordView>> GetOrderAssetServiceRecordsAsync(int serviceOrderId, int[] serviceOrderItemIds)
        {
            return await Source
                   .Where(item => !item.IsDeleted)
                   .Where(item => item.ServiceOrderId == serviceOrderId)
                   .Where(item => serviceOrderItemIds.Contains(item.Id))
                   .Select(item => new OrderAssetServiceRecordView
                   {
                       AssetServiceRecordId = item.AssetServiceRecordId,
                       ServiceScheduleSegmentId = item.AssetServiceRecord.ServiceScheduleSegmentId,
                       AssetId = item.AssetServiceRecord.AssetId,
                       ServiceOrderItemId = item.Id
                   }).ToListAsync();
        }

        /// <summary>
        /// Gets the asset service record item views of the order items.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        public async Task<List<AsrItemView>> GetAsrItemViewsAsync(int serviceOrderId, int[] serviceOrderItemIds)
        {
            // DISTINCT collapses duplicate rows from the vendor join. The LEFT JOIN keeps assets
            // that have no vendor tag for the order's vendor, and VendorTag is then null. Item ids
            // are spliced into the SQL text, while the order id is passed as a parameter.
            return await _uow.QueryAsync<AsrItemView>($@"SELECT DISTINCT
soi.Id AS ServiceOrderItemId,
asr.Id AS AssetServiceRecordId,
asr.ServiceScheduleSegmentId,
asset.Id AS AssetId,
assetVendor.VendorTag,
asset.ProductId AS ProductId,
asset.DocumentNumber AS AssetDocumentNumber,
asset.DocumentSection AS AssetDocumentSection

FROM ServiceOrderItem AS soi
JOIN ServiceOrder AS so ON soi.ServiceOrderId = so.Id
JOIN AssetServiceRecord AS asr ON asr.Id = soi.AssetServiceRecordId
JOIN Asset AS asset ON asset.Id = asr.AssetId
LEFT JOIN AssetVendor AS assetVendor ON asset.Id = assetVendor.AssetId and assetVendor.ClientVendorId = so.VendorId

WHERE
soi.ServiceOrderId = @ServiceOrderId AND
soi.IsDeleted = 0 AND
soi.Id IN (" + serviceOrderItemIds.AsSqlArray() + ")", new
            {
                ServiceOrderId = serviceOrderId
            });
        }

        /// <summary>
        /// Gets async service order item asset product views by service order item id.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        public async Task<List<ServiceOrderItemAssetProductView>> GetServiceOrderItemAssetProductViewsAsync(int[] serviceOrderItemIds)
        {
            // Deleted items are included.
            return await Source.Where(item => serviceOrderItemIds.Contains(item.Id)).
                Select(item => new ServiceOrderItemAssetProductView
                {
                    ServiceOrderItemId = item.Id,
                    AssetId = item.AssetServiceRecord.AssetId,
                    ProductId = item.AssetServiceRecord.Asset.ProductId
                }).ToListAsync();
        }

        /// <summary>
        /// Asynchronously gets the list of service order item channels view by service order item ids.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns>List of service order item channels view.</returns>
        public async Task<List<OrderItemChannelsView>> GetOrderItemChannelsViewsAsync(int[] serviceOrderItemIds)
        {
            return await _uow.QueryAsync<OrderItemChannelsView>(@"SELECT
soi.Id AS ServiceOrderItemId,
(SELECT assetAttr.Value FROM AssetAttribute AS assetAttr JOIN Attribute AS attr ON assetAttr.AttributeId = attr.Id WHERE assetAttr.AssetId = asr.AssetId AND attr.Name = 'Channels') AS AssetChannelsCount,
(SELECT productAttr.Value FROM ProductAttribute AS productAttr JOIN Attribute AS attr ON productAttr.AttributeId = attr.Id JOIN Asset AS asset ON asset.ProductId = productAttr.ProductId WHERE asset.Id = asr.AssetId AND attr.Name = 'Channels') AS ProductChannelsCount
FROM ServiceOrderItem AS soi
JOIN AssetServiceRecord AS asr ON soi.AssetServiceRecordId = asr.Id
WHERE soi.Id IN @ServiceOrderItemIds", new { ServiceOrderItemIds = serviceOrderItemIds });
        }

        /// <summary>
        /// Asynchronously gets the list of service order item attributes view by service order item ids and attribute names.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <param name="attributeNames">The attribute names.</param>
        /// <returns>List of service order item attributes view.</returns>
        public async Task<List<OrderItemAttributesView>> GetOrderItemAttributesViewsAsync(int[] serviceOrderItemIds, string[] attributeNames)
        {
            // Each attribute value comes from the asset's own attribute of the same name when one
            // exists, and falls back to its product's (the asset type's) value otherwise. Only items
            // with a non-zero ServiceAgreementItemId are returned. Dapper expands the
            // @AttributeNames array into the IN list; the item ids are spliced into the SQL text
            // instead.
            return await _uow.QueryAsync<OrderItemAttributesView>($@"SELECT
soi.Id as ServiceOrderItemId,
attr.Name as AttributeName,
attr.Id as AttributeId,
COALESCE(assetAttr.Value, productAttr.Value) as AttributeValue
FROM ServiceOrderItem AS soi
JOIN AssetServiceRecord AS asr ON asr.Id = soi.AssetServiceRecordId
JOIN Asset AS asset ON asset.Id = asr.AssetId
JOIN Attribute AS attr ON attr.Name IN @AttributeNames
LEFT JOIN AssetAttribute AS assetAttr ON assetAttr.AssetId = asset.Id AND assetAttr.AttributeId = attr.Id
LEFT JOIN ProductAttribute AS productAttr ON productAttr.ProductId = asset.ProductId AND productAttr.AttributeId = attr.Id
WHERE
soi.Id IN ({serviceOrderItemIds.AsSqlArray()})
AND (assetAttr.Id IS NOT NULL OR productAttr.Id IS NOT NULL)
AND Coalesce(soi.ServiceAgreementItemId, 0) <> 0;", new
            {
                soi = serviceOrderItemIds,
                AttributeNames = attributeNames
            });
        }

        /// <summary>
        /// Gets the original work order items.
        /// </summary>
        /// <param name="asrIds">The asr ids.</param>
        /// <returns></returns>
        public async Task<List<ServiceOrderItem>> GetOriginalWithAsrAsync(IEnumerable<int> asrIds)
        {
            // Only original items are returned. Deleted items are not filtered out.
            return await Source.Where(item => item.OriginalOrderItemId == null)
                .Where(item => asrIds.Contains(item.AssetServiceRecordId)).Include(item => item.AssetServiceRecord).ToListAsync();
        }

        /// <summary>
        /// Gets the order item agreement views async.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns></returns>
        public Task<List<OrderItemAgreementView>> GetOrderItemAgreementViewsAsync(int serviceOrderId, int[] serviceOrderItemIds)
        {
            // Deleted items are included.
            return Source.Where(item => item.ServiceOrderId == serviceOrderId)
                 .Where(item => serviceOrderItemIds.Contains(item.Id))
                 .Select(item => new OrderItemAgreementView
                 {
                     ServiceOrderItemId = item.Id,
                     ServicePricingId = item.ServicePricingId,
                     ServiceGroupId = item.AssetServiceRecord.ServiceScheduleSegment.ServiceGroupId,
                     ServiceLevelId = item.AssetServiceRecord.ServiceScheduleSegment.ServiceLevelId,
                     AssetId = item.AssetServiceRecord.AssetId,
                     ProductId = item.AssetServiceRecord.Asset.ProductId
                 }).ToListAsync();
        }

        /// <summary>
        /// Gets the service order item selected asset level views async.
        /// </summary>
        /// <param name="serviceOrderId">The service Order Id.</param>
        /// <returns></returns>
        public async Task<List<ServiceOrderItemAssetLevelView>> GetServiceOrderItemAssetLevelViewsAsync(int serviceOrderId)
        {
            // The default task is one with no service option and Default availability. The view is
            // built in memory after loading, so a missing default task leaves the level fields
            // null. Deleted items are included.
            return (await Source
                 .Where(item => item.ServiceOrderId == serviceOrderId)
                 .Include(soi => soi.ServiceOrderItemTasks)
                 .ThenInclude(soiTask => soiTask.ServiceTask)
                 .ThenInclude(st => st.ServiceLevel)
                 .Include(soi => soi.AssetServiceRecord)
                 .ThenInclude(asr => asr.Asset)
                 .Include(item => item.ServiceGroup)
                 .Select(item => new
                 {
                     ServiceOrderItem = item,
                     item.AssetServiceRecord,
                     DefaultTask = item.ServiceOrderItemTasks.FirstOrDefault(task => task.ServiceTask.ServiceOptionId == null && task.Availability == ServiceTaskAvailability.Default)
                 }).ToListAsync()).Select(item => new ServiceOrderItemAssetLevelView
                 {
                     ServiceOrderItemId = item.ServiceOrderItem.Id,
                     AssetId = item.AssetServiceRecord.AssetId,
                     ProductId = item.AssetServiceRecord.Asset.ProductId,
                     ServiceGroupId = item.ServiceOrderItem.ServiceGroupId,
                     ServiceType = item.ServiceOrderItem.ServiceGroup?.ServiceGroupName,
                     ServiceLevelId = item.DefaultTask?.ServiceTask.ServiceLevelId,
                     ServiceLevelName = item.DefaultTask?.ServiceTask.ServiceLevel.Name,
                     ServiceLevelCode = item.DefaultTask?.ServiceTask.ServiceLevel.ServiceLevelCode,
                     DocumentNumber = item.DefaultTask?.ServiceTask.ServiceLevel.DocumentNumber,
                     DocumentSection = item.DefaultTask?.ServiceTask.ServiceLevel.DocumentSection,
                     AsFoundStandardGroupId = item.ServiceOrderItem.AsFoundStandardGroupId,
                     AsLeftStandardGroupId = item.ServiceOrderItem.AsLeftStandardGroupId,
                     ServiceNotes = item.ServiceOrderItem.ServiceComments,
                     ServicePricingId = item.ServiceOrderItem.ServicePricingId,
                     PoNumber = item.ServiceOrderItem.PONumber,
                     ServiceAgreementId = item.ServiceOrderItem.ServiceAgreementId,
                     ServiceAgreementItemId = item.ServiceOrderItem.ServiceAgreementItemId
                 }).ToList();
        }


        /// <summary>
        /// Gets the service order item views async.
        /// </summary>
        /// <param name="serviceOrderItemIds">The Service Order Item Ids.</param>
        /// <returns></returns>
        public async Task<List<ServiceOrderAssetView>> GetServiceOrderAssetViewsAsync(IEnumerable<int> serviceOrderItemIds)
        {
            // Only non-deleted original items are returned.
            return await Source.Where(item => serviceOrderItemIds.Contains(item.Id))
                    .Where(item => item.OriginalOrderItemId == null)
                    .Where(item => !item.IsDeleted)
                    .Select(item => new ServiceOrderAssetView
                    {
                        ServiceOrderItemId = item.Id,
                        ServiceOrderId = item.ServiceOrderId,
                        CategoryId = item.AssetServiceRecord.Asset.Product.CategoryId,
                        RootCategoryId = item.AssetServiceRecord.Asset.Product.Category.RootCategoryId,
                        AssetId = item.AssetServiceRecord.AssetId,
                        SiteId = item.AssetServiceRecord.Asset.SiteId,
                        AssetTag = item.AssetServiceRecord.Asset.AssetTag,
                        AssetUser = item.AssetServiceRecord.Asset.AssetUser,
                        AssetDescription = item.AssetServiceRecord.Asset.AssetDescription,
                        AssetName = item.AssetServiceRecord.Asset.AssetName,
                        SerialNumber = item.AssetServiceRecord.Asset.SerialNumber,
                        ManufacturerPartNumber = item.AssetServiceRecord.Asset.Product.ManufacturerPartNumber,
                        ProductId = item.AssetServiceRecord.Asset.ProductId,
                        OriginalOrderItemId = item.OriginalOrderItemId,
                        AssetServiceRecordId = item.AssetServiceRecordId
                    }).ToListAsync();
        }


        /// <summary>
        /// Gets the service order items by work order.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <param name="includeAsr">if set to <c>true</c> [include asr].</param>
        public async Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, bool includeAsr = false)
        {
            var source = Source.Where(soi => soi.ServiceOrderId == serviceOrderId).Where(item => !item.IsDeleted);
            // The asset service record is loaded only when includeAsr is true.
            return includeAsr ? await source.Include(soi => soi.AssetServiceRecord).ToListAsync() : await source.ToListAsync();
        }

        /// <summary>
        /// Gets the service order items by service order item id.
        /// </summary>
        /// <param name="serviceOrderId">The service order id.</param>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <param name="includeAsr">if set to <c>true</c> [include asr].</param>
        public async Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, int[] serviceOrderItemIds, bool includeAsr = false)
        {
            var source = Source.Where(soi => soi.ServiceOrderId == serviceOrderId).Where(soi => serviceOrderItemIds.Contains(soi.Id)).Where(item => !item.IsDeleted);
            // The asset service record is loaded only when includeAsr is true.
            return includeAsr ? await source.Include(soi => soi.AssetServiceRecord).ToListAsync() : await source.ToListAsync();
        }

        /// <summary>
        /// Gets the service order items by ids that belong to orders of the company.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <param name="companyId">CompanyId.</param>
        public async Task<List<ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItem>> GetServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds, int companyId)
        {
            // The item's order must have the company as either its vendor or its client.
            return await Source.Where(item => !item.IsDeleted)
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => item.ServiceOrder.ClientVendor.VendorCompanyId == companyId || item.ServiceOrder.ClientVendor.ClientCompanyId == companyId).ToListAsync();
        }

        /// <summary>
        /// Gets the service order items by service order item ids.
        /// </summary>
        /// <returns>The list of service order items.</returns>
        public Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int[] serviceOrderItemIds)
        {
            return Source.Where(item => serviceOrderItemIds.Contains(item.Id))
                          .Where(item => !item.IsDeleted).ToListAsync();
        }

        /// <summary>
        /// Gets the selected service order item and items with unassigned service levels.
        /// </summary>
        /// <param name="serviceOrderId">Service order id.</param>
        /// <param name="serviceOrderItemIds">Service order item ids.</param>
        /// <returns>List of service order items.</returns>
        public Task<List<ServiceOrderItem>> GetSelectedItemsAndItemsWithUnassignedLevelAsync(int serviceOrderId, int[] serviceOrderItemIds)
        {
            // Returns the requested items plus every item of the order that has no Default task.
            // An item with no tasks at all also qualifies, because All over an empty set is true.
            return Source.Where(item => item.ServiceOrderId == serviceOrderId)
                          .Where(item => !item.IsDeleted)
                          .Where(item => serviceOrderItemIds.Contains(item.Id) || item.ServiceOrderItemTasks.All(soit => soit.Availability != ServiceTaskAvailability.Default)).ToListAsync();
        }

        /// <summary>
        /// Gets the order item level options views async.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids.</param>
        /// <returns></returns>
        public async Task<List<ServiceOrderCommon.Domain.Views.ServiceOrderItem.OrderItemLevelOptionsView>> GetOrderItemLevelOptionsViewsAsync(int[] serviceOrderItemIds)
        {
            // Dapper maps into the storage-side OrderItemLevelOptionsView and the rows are then
            // copied into the domain view of the same name. Only the task with Availability 0
            // supplies the level, and rows whose level is null are dropped by the WHERE. The inner
            // select collects, per item, the option ids of tasks with Availability 2 as a
            // ';'-joined string. OptionIds is parsed back into integers, and a null or blank
            // string gives an empty list. For example, "3;7" gives [3, 7].
            return (await _uow.QueryAsync<Views.OrderItemLevelOptionsView>($@"
               Select ServiceOrderItem.Id as ServiceOrderItemId,
                ServiceTask.ServiceLevelId as ServiceLevelId,
                ClientVendor.VendorCompanyId as VendorCompanyId,
                ServiceOrderItem.ServiceGroupId as ServiceGroupId,
                ServiceGroup.AllowVendorSelectSpecifications as AllowVendorSelectSpecifications,
                ServiceLevel.Name as ServiceLevelName,
                ServiceLevel.ServiceLevelCode as ServiceLevelCode,
                ServiceGroup.ServiceGroupName as ServiceGroupName,
                ServiceLevel.DocumentNumber as DocumentNumber,
                ServiceLevel.DocumentSection as DocumentSection,
                ServiceOrderItem.AsFoundStandardGroupId as AsFoundStandardGroupId,
                ServiceOrderItem.AsLeftStandardGroupId as AsLeftStandardGroupId,
                ServiceOrderItem.ClientNotes as ClientNotes,
ServiceOrderItem.ServicePricingId as ServicePricingId, 
ServiceOrderItem.ServiceAgreementId as ServiceAgreementId,
null as ServiceAgreementPoNumber,
ServiceOption.result as OptionIds

            FROM ServiceOrderItem as ServiceOrderItem
            JOIN ServiceOrder ServiceOrder ON ServiceOrderItem.ServiceOrderId = ServiceOrder.Id
            JOIN ClientVendor ClientVendor ON ServiceOrder.VendorId = ClientVendor.Id
            JOIN AssetServiceRecord AssetServiceRecord ON ServiceOrderItem.AssetServiceRecordId = AssetServiceRecord.Id
            LEFT JOIN ServiceOrderItemTask ServiceOrderItemTask ON ServiceOrderItem.Id = ServiceOrderItemTask.ServiceOrderItemId AND ServiceOrderItemTask.Availability = 0
            LEFT JOIN ServiceTask ServiceTask ON ServiceOrderItemTask.ServiceTaskId = ServiceTask.Id
            LEFT JOIN ServiceGroup ServiceGroup ON ServiceOrderItem.ServiceGroupId = ServiceGroup.Id 
            LEFT JOIN ServiceLevel ServiceLevel ON ServiceTask.ServiceLevelId = ServiceLevel.Id 
            
left join (
    select 
    GROUP_CONCAT(_so.id, ';') as result,
soi.id as ServiceOrderItemId
from ServiceOption as _so
Left Join ServiceTask as _st on _st.ServiceOptionId = _so.Id
Left Join ServiceOrderItemTask as _soit on _soit.ServiceTaskId = _st.Id
Join ServiceOrderItem as soi on soi.Id = _soit.ServiceOrderItemId
where 
_soit.Availability = 2 and
soi.Id In ({serviceOrderItemIds.AsSqlArray()}) and 
soi.IsDeleted = 0
group by soi.id
) ServiceOption On ServiceOption.ServiceOrderItemId = ServiceOrderItem.Id

          WHERE
            ServiceOrderItem.Id In ({serviceOrderItemIds.AsSqlArray()}) And ServiceLevel.Id Is Not Null")).Select(item => new ServiceOrderCommon.Domain.Views.ServiceOrderItem.OrderItemLevelOptionsView()
            {
                ServiceOrderItemId = item.ServiceOrderItemId,
                ServiceLevelId = item.ServiceLevelId,
                VendorCompanyId = item.VendorCompanyId,
                ServiceGroupId = item.ServiceGroupId,
                AllowVendorSelectSpecifications = item.AllowVendorSelectSpecifications,
                ServiceLevelName = item.ServiceLevelName,
                ServiceLevelCode = item.ServiceLevelCode,
                ServiceGroupName = item.ServiceGroupName,
                DocumentNumber = item.DocumentNumber,
                DocumentSection = item.DocumentSection,
                AsFoundStandardGroupId = item.AsFoundStandardGroupId,
                AsLeftStandardGroupId = item.AsLeftStandardGroupId,
                ClientNotes = item.ClientNotes,
                OptionIds = item.OptionIds.IsNotNullOrWhiteSpace() ? item.OptionIds.Split(';').Select(id => { return int.Parse(id); }).ToList() : new List<int>(),
                ServicePricingId = item.ServicePricingId,
                ServiceAgreementId = item.ServiceAgreementId,
                ServiceAgreementPoNumber = item.ServiceAgreementPoNumber,
            }).ToList();
        }

        /// <summary>
        /// Gets the service order item async.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        /// <param name="includeAsr">if set to <c>true</c> [include asr].</param>
        public Task<ServiceOrderItem> GetServiceOrderItemAsync(int serviceOrderItemId, bool includeAsr = false)
        {
            // Returns null when the item is missing or deleted. The asset service record is loaded
            // only on request.
            var source = GetEntityAsSource(serviceOrderItemId).Where(item => !item.IsDeleted);
            source = includeAsr ? source.Include(soi => soi.AssetServiceRecord) : source;
            return source.FirstOrDefaultAsync();
        }

        /// <summary>
        /// Gets async product id by service order item id.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        public Task<int> GetProductIdAsync(int serviceOrderItemId)
        {
            // Returns 0 when the item is missing or deleted.
            return Source.Where(item => item.Id == serviceOrderItemId)
                .Where(item => !item.IsDeleted)
                .Select(item => item.AssetServiceRecord.Asset.ProductId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Gets service order item asr.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        public Task<int> GetAssetServiceRecordIdAsync(int serviceOrderItemId)
        {
            // Returns 0 when the item is missing or deleted.
            return GetEntityAsSource(serviceOrderItemId).Where(item => !item.IsDeleted)
                .Select(item => item.AssetServiceRecordId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Asset identity of the given items; the part number is the one the company shows for the
        /// asset's product, null when it has none.
        /// </summary>
        public Task<List<ServiceOrderItemAddedView>> GetServiceOrderItemAddedViewsAsync(int companyId, int[] serviceOrderItemIds)
        {
            return (from item in Source.Where(item => serviceOrderItemIds.Contains(item.Id))
                    join productPart in Context.ProductParts.Where(part => part.CompanyId == companyId)
                        on item.AssetServiceRecord.Asset.ProductId equals productPart.ProductId into productParts
                    from productPart in productParts.DefaultIfEmpty()
                    select new ServiceOrderItemAddedView
                    {
                        DisplayPartNumber = productPart.DisplayPartNumber,
                        SerialNumber = item.AssetServiceRecord.Asset.SerialNumber,
                        AssetTag = item.AssetServiceRecord.Asset.AssetTag,
                        EquipmentId = item.AssetServiceRecord.Asset.EquipmentId
                    }).ToListAsync();
        }
    }
}
