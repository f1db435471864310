/*
 * Answers read-only questions about service order items for the data layer. Each public method
 * either composes a LINQ query over the base repository's Source or the shared DatabaseContext, or
 * sends hand-written SQLite through the unit of work's QueryAsync and QueryFirstAsync with
 * SqliteParameter values, then maps the rows into view types. The unit of work is kept so methods
 * can reach sibling repositories and run raw SQL against the same data. Most lookups take an item
 * id or an order id; several widen an order to its child orders through ParentOrderId, and many
 * skip rows flagged IsDeleted. SelectLabelsReportSql and GetVendorAndAssetSiteRooms are shared
 * pieces reused by the report and room methods, and no method shown here writes data.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Extensions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.Schedules;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Orders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed partial class ServiceOrderItemRepository : Repository<ServiceOrderItem>, IServiceOrderItemRepository
    {
        /// <summary>
        /// Stored by the constructor and used to reach the measurement point, item task and service
        /// group repositories, and the QueryAsync and QueryFirstAsync helpers that run raw SQL.
        /// </summary>
        private readonly IUnitOfWork _uow;

        private const string ServiceOrderItemChannelViewsQuery = @"SELECT
result.ServiceOrderItemId as ServiceOrderItemId,
result.ClientVendorId as ClientVendorId,
max(result.ChannelCount) as ChannelsCount,
max(result.UseChannelConditionLogic) as UseChannelConditionLogic

FROM (
	SELECT DISTINCT

	soi.Id as ServiceOrderItemId,
	mPoint.ChannelCount as ChannelCount,
	cv.Id as ClientVendorId,
	CASE WHEN (mPoint.ChannelsType = @IndividualAcrossLogic OR mPoint.ChannelsType = @IndividualDownLogic) THEN 1 ELSE 0  END as UseChannelConditionLogic

	FROM ServiceOrderItem as soi
    JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
    JOIN ClientVendor as cv on so.VendorId = cv.Id
	LEFT JOIN Measurement as m on soi.Id = m.ServiceOrderItemId
	LEFT JOIN MeasurementPoint as mPoint on m.MeasurementPointId = mPoint.Id

	{0}
) as result

GROUP BY result.ServiceOrderItemId, result.ClientVendorId";

        /// <summary>
        /// The context goes to the base Repository, which supplies Source and _context to the
        /// queries below. The unit of work is kept for queries that cross repositories.
        /// </summary>
        public ServiceOrderItemRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Lists the order's non-deleted items that are still Pending, each with the asset service
        /// record it points at. An order with no such items gives an empty list.
        /// </summary>
        public async Task<List<OrderItemRecordView>> GetNewOrderItemRecordViewsAsync(int serviceOrderId)
        {
            return await Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.IsDeleted == false)
                .Where(item => item.WorkStatus == WorkStatus.Pending)
                .Select(item => new OrderItemRecordView
                {
                    ServiceOrderItemId = item.Id,
                    AssetServiceRecordId = item.AssetServiceRecordId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Resolves a vendor tag to an item of the given order in two round trips. The first finds
        /// the asset carrying the tag, and the second finds the order item whose service record is
        /// for that asset.
        /// </summary>
        public async Task<int?> GetServiceOrderItemIdAsync(int serviceOrderId, string searchString)
        {
            // The tag match is not limited to a company or an order. When several AssetVendor rows
            // share a tag, whichever row the database returns first decides the asset.
            int assetId = await _context.AssetVendors
                .AsNoTracking()
                .Where(x => x.VendorTag == searchString)
                .Select(item => item.AssetId)
                .FirstOrDefaultAsync();


            // FirstOrDefaultAsync over an int yields 0 when no tag matches, so 0 is read as not
            // found and the item query is skipped.
            if (assetId == 0)
            {
                return null;
            }

            // Projecting into SelectIdsView lets a miss come back as a null object, which the
            // null-conditional below turns into a null id rather than 0. Deleted items are not
            // filtered here.
            var result = await Source.Where(item => item.ServiceOrderId == serviceOrderId && item.AssetServiceRecord.AssetId == assetId).Select(item => new SelectIdsView
            {
                Id = item.Id
            }).FirstOrDefaultAsync();

            return result?.Id;
        }

        /// <summary>
        /// Returns every item id of the order, including deleted items. GetOrderItemIdsAsync is the
        /// variant that leaves deleted items out.
        /// </summary>
        public async Task<int[]> GetServiceOrderItemIdsAsync(int serviceOrderId)
        {
            var result = await Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Select(item => item.Id)
                .ToArrayAsync();

            return result;
        }

        public async Task<bool> IsPricingHiddenToClientAsync(int serviceOrderItemId, int companyId)
        {
            // Steps from the item to its order and lets the IsPricingHiddenToClientAsync query
            // extension decide for the given company.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrder)
                .IsPricingHiddenToClientAsync(companyId);

            return result;
        }

        /// <summary>
        /// Returns the service record of each item whose id is in the list. The list becomes an IN
        /// filter, so result order is not tied to input order and ids without an item add nothing.
        /// </summary>
        public async Task<List<AssetServiceRecord>> GetAssetServiceRecordsByOriginalServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds)
        {
            return await Source
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Select(item => item.AssetServiceRecord)
                .ToListAsync();
        }

        public async Task<ServiceOrderItemSearchView> GetServiceOrderItemSearchViewAsync(int companyId, string search)
        {
            // Unlike GetServiceOrderItemIdAsync, this lookup only considers assets whose site
            // belongs to the given company. It also searches all orders rather than a single one.
            int assetId = await _context.AssetVendors
                .AsNoTracking()
                .Where(x => x.VendorTag == search && x.Asset.Site.CompanyId == companyId).Select(x => x.AssetId).FirstOrDefaultAsync();


            // 0 is the int default from FirstOrDefaultAsync and means no tagged asset exists in
            // this company, so null is returned.
            if (assetId == 0)
            {
                return null;
            }

            // A pending item reports item id 0, so only the order is offered. Sorting by item id
            // descending puts items with ids before those with 0 and picks the highest id.
            var result = await Source.Where(item => item.AssetServiceRecord.AssetId == assetId)
                .Select(item => new ServiceOrderItemSearchView
                {
                    ServiceOrderId = item.ServiceOrderId,
                    ServiceOrderItemId = item.WorkStatus == WorkStatus.Pending ? 0 : item.Id,
                    CustomOrderNumber = item.ServiceOrder.CustomOrderNumber
                })
                .OrderByDescending(item => item.ServiceOrderItemId)
                .FirstOrDefaultAsync();

            // Example: items 12 (Open) and 15 (Pending) project to 12 and 0, so item 12 and its
            // order are returned even though 15 has the larger id. The result is null when the
            // asset has no order items.
            return result;
        }

        public async Task<AssetToolPreferenceView> GetAssetToolPreferenceViewAsync(int measurementBatchId)
        {
            // Follows the batch to its item's service record to read the asset id. The result is
            // null when no batch has the id.
            var result = await _context.MeasurementBatches
            .AsNoTracking()
            .Where(x => x.Id == measurementBatchId)
            .Select(item => new AssetToolPreferenceView
            {
                AssetId = item.ServiceOrderItem.AssetServiceRecord.AssetId
            })
            .FirstOrDefaultAsync();

            return result;

        }

        /// <summary>
        /// Not async: the query task is handed straight to the caller to await. A missing item
        /// yields false, the default for bool.
        /// </summary>
        public Task<bool> IsInternalOrderAsync(int serviceOrderItemId)
        {
            var result = Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrder.Internal)
                .FirstOrDefaultAsync();

            return result;
        }

        /// <summary>
        /// An order counts as ready when none of its items is Open or OnHold. Items in any other
        /// status, and an order with no items at all, do not block completion, and IsDeleted is not
        /// checked.
        /// </summary>
        public async Task<bool> IsOrderReadyToCompleteAsync(int serviceOrderId)
        {
            // AnyAsync stops at the first blocking item, and the result is inverted on return, so
            // true means no blocking item was found.
            var anyItem = await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.WorkStatus == WorkStatus.Open || item.WorkStatus == WorkStatus.OnHold)
                .AnyAsync();

            return anyItem == false;
        }

        /// <summary>
        /// Returns the ids of the order's items in the InProgress status. Deleted items are not
        /// filtered out, and child orders are not searched.
        /// </summary>
        public async Task<int[]> GetInProgressServiceOrderItemIdsByOrderAsync(int serviceOrderId)
        {
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.WorkStatus == WorkStatus.InProgress)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// For each non-deleted item of the order, reports whether an as-found batch and an as-left
        /// batch exist among its measurement batches.
        /// </summary>
        public async Task<List<ServiceOrderItemNavigationView>> GetServiceOrderItemNavigationViewsAsync(int serviceOrderId)
        {
            // Both Any checks are translated into subqueries of the single SQL statement, so there
            // is no extra round trip per item.
            return await Source
                .Where(item => item.IsDeleted == false)
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Select(item => new ServiceOrderItemNavigationView
                {
                    OrderItemId = item.Id,
                    AsFoundExist = item.MeasurementBatches.Any(mBatch => mBatch.BatchType == MeasurementBatchType.AsFound),
                    AsLeftExist = item.MeasurementBatches.Any(mBatch => mBatch.BatchType == MeasurementBatchType.AsLeft)
                })
                .ToListAsync();
        }

        /// <summary>
        /// Builds the item rows for an order and its child orders in raw SQLite. Each item joins
        /// its asset, service record, site, room, service group, product, grouped parent product,
        /// at most one visible task and its service agreement. ParentProductName takes the
        /// company's ProductPart display name when one exists and otherwise the grouped product's
        /// own name. ServiceOrderId and CompanyId are bound as parameters, while the Visible
        /// availability is written into the SQL text as its integer value.
        /// </summary>
        public async Task<List<FulfilmentOrderItemView>> GetFulfilmentOrderItemViewsAsync(int serviceOrderId, int companyId)
        {
            // The visible task name comes from a LIMIT 1 subquery so each item joins at most one
            // task. Deleted items are left out both for the order and for its child orders
            // (ParentOrderId = @ServiceOrderId).
            var query = await _uow.QueryAsync<FulfilmentOrderItemView>($@"SELECT
ServiceOrderItem.Id as ServiceOrderItemId,
Asset.Id as AssetId,
Asset.ProductId as ProductId,
AssetServiceRecord.AssetTag as AssetTag,
AssetServiceRecord.AssetTagChange as ChangedAssetTag, 
AssetServiceRecord.AssetUser as AssetUser,
AssetServiceRecord.AssetUserChange as ChangedAssetUser,
Asset.LegacyIdentifier as LegacyId,
Asset.EquipmentId as EquipmentId,
Asset.Location as Location,
Site.SiteName as SiteName,
ServiceOrder.ParentOrderId as ParentOrderId,
ServiceOrderItem.WorkStatus as WorkStatus,
ServiceOrderItem.CustomWorkStatus as CustomWorkStatus,
ServiceOrderItem.CompletedById as FulfilledById,
ServiceOrderItem.CompletedByName as FulfilledBy,
ServiceOrderItem.CompletedOn as FulfilledOn,
sa.Id as ServiceAgreementId,

ServiceOrderItem.AsFoundResult, 
ServiceOrderItem.AsLeftResult,

ServiceOrderItem.OrderItemNumber as OrderItemNumber,
AssetServiceRecord.AsFoundResult as AsrAsFoundResult,
AssetServiceRecord.AsLeftResult as AsrAsLeftResult,
Environment.RoomNumber as Room,
ServiceOrderItem.ServiceComments as ServiceComment,
ServiceOrderItem.PrivateComments as PrivateComment,
ServiceGroup.ServiceGroupName as ServiceGroupName,
simpleProduct.ManufacturerPartNumber as ManufacturerPartNumber,    
productPart.DisplayPartNumber as DisplayPartNumber,

Asset.AssetName as AssetName,
Asset.AssetDescription as AssetDescription,
productPart.DisplayName as DisplayProductName,
simpleProduct.Name ProductName,
IfNull(_gpp.DisplayName, groupedProduct.Name) as ParentProductName,

AssetServiceRecord.SerialNumber as SerialNumber,
AssetServiceRecord.SerialNumberChange as ChangedSerialNumber,
ServiceOrderItemTask.TaskName as ServiceLevelName

FROM ServiceOrderItem
JOIN ServiceOrder ON ServiceOrderItem.ServiceOrderId = ServiceOrder.Id
JOIN AssetServiceRecord ON ServiceOrderItem.AssetServiceRecordId = AssetServiceRecord.Id
JOIN Asset ON AssetServiceRecord.AssetId = Asset.Id
LEFT JOIN Site ON Asset.SiteId = Site.Id
LEFT JOIN Environment ON Asset.EnvironmentId = Environment.Id
LEFT JOIN ServiceGroup ON ServiceGroup.Id = ServiceOrderItem.ServiceGroupId
LEFT JOIN Product AS simpleProduct ON Asset.ProductId = simpleProduct.Id
LEFT JOIN Product AS groupedProduct ON  simpleProduct.ParentGroupedProductId = groupedProduct.Id
LEFT JOIN ProductPart AS productPart on simpleProduct.Id = productPart.ProductId
LEFT JOIN ProductPart _gpp on _gpp.ProductId=groupedProduct.Id and _gpp.CompanyId=@CompanyId
LEFT JOIN ServiceOrderItemTask ON ServiceOrderItemTask.Id = 
(
    select Id 
    from ServiceOrderItemTask 
    where ServiceOrderItemTask.ServiceOrderItemId = ServiceOrderItem.Id
    and ServiceOrderItemTask.Availability = {(int)ServiceTaskAvailability.Visible}
    limit 1
)
LEFT JOIN ServiceAgreement sa ON sa.Id = ServiceOrderItem.ServiceAgreementId
Where (ServiceOrderItem.IsDeleted=0 AND (ServiceOrderItem.ServiceOrderId = @ServiceOrderId OR ServiceOrder.ParentOrderId = @ServiceOrderId))",
                new SqliteParameter("@ServiceOrderId", serviceOrderId),
                new SqliteParameter("@CompanyId", companyId));

            // The ProductPart join for the simple product is not tied to a company, so a product
            // with several ProductPart rows repeats its item. DistinctBy keeps only the first row
            // for each item id. Example: item 7, whose product has two ProductPart rows, arrives
            // twice and is kept once.
            var orderItems = query.DistinctBy(item => item.ServiceOrderItemId).ToList();
            // Rows are returned in ascending item id order, whatever order the SQL produced them
            // in.
            return orderItems.OrderBy(oi => oi.ServiceOrderItemId).ToList();
        }

        /// <summary>
        /// Returns one report row per item of the order whose tasks belong to a service level
        /// listed in the report definition's ReportPreference rows. Cancelled and deleted items are
        /// left out, and child orders are not included.
        /// </summary>
        public async Task<List<AssetSummaryReport>> GetAssetSummaryReportViewsByOrderAsync(int serviceOrderId, int reportDefinitionId)
        {
            // The shared SELECT DISTINCT column list is placed in front of this FROM clause, so
            // the aliases soi, asr, site, company and completedByEmployee must match the names
            // SelectLabelsReportSql uses. An item with several tasks in preferred levels joins
            // several times but collapses to one row, because the selected columns are identical.
            var queryTask = _uow.QueryAsync<AssetSummaryReport>($@"{SelectLabelsReportSql()}
FROM ReportPreference as rp
JOIN ServiceTask as st on st.ServiceLevelId = rp.ServiceLevelId
JOIN ServiceOrderItemTask as soit on soit.ServiceTaskId = st.Id
JOIN ServiceOrderItem as soi on soi.Id = soit.ServiceOrderItemId
JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
JOIN Asset as asset ON asr.AssetId = asset.Id
JOIN Site as site on asset.SiteId = site.Id
JOIN Company as company on site.CompanyId = company.Id
LEFT JOIN Employee as completedByEmployee on completedByEmployee.Id = soi.CompletedById

WHERE
rp.ReportDefinitionId = @ReportDefinitionId
AND soi.ServiceOrderId = @ServiceOrderId
AND soi.IsDeleted = 0
AND soi.WorkStatus != {(int)WorkStatus.Cancelled}",
                new SqliteParameter("@ReportDefinitionId", reportDefinitionId),
                new SqliteParameter("@ServiceOrderId", serviceOrderId));

            // The query was started when QueryAsync was called and is only awaited here. The
            // Cancelled status is embedded in the SQL as an integer.
            return await queryTask;
        }

        public async Task<AssetSummaryReport> GetAssetSummaryReportViewByOrderItemAsync(int serviceOrderItemId)
        {
            // Uses the same column list for a single item, reached directly from ServiceOrderItem.
            // There is no ReportPreference filter and no check on deleted or cancelled status. The
            // inner joins through site and company mean an asset without a site yields no row.
            var queryTask = _uow.QueryFirstAsync<AssetSummaryReport>($@"{SelectLabelsReportSql()}

FROM ServiceOrderItem soi
JOIN AssetServiceRecord asr on soi.AssetServiceRecordId = asr.Id
JOIN Asset asset ON asr.AssetId = asset.Id
JOIN Site site on asset.SiteId = site.Id
JOIN Company company on site.CompanyId = company.Id
LEFT JOIN Employee as completedByEmployee on completedByEmployee.Id = soi.CompletedById

WHERE
soi.Id = @ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return await queryTask;
        }

        /// <summary>
        /// Get service levels ids by item
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        /// <returns></returns>
        public async Task<int?> GetServiceLevelIdByItem(int serviceOrderItemId)
        {
            // Takes the service level of the item's first visible task; with no ordering applied,
            // which task counts as first is left to the database. The method returns null when no
            // item has the id.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => new SelectIdsView
                {
                    Id = item.ServiceOrderItemTasks
                        .Where(orderItemTask => orderItemTask.ServiceTask.Availability == ServiceTaskAvailability.Visible)
                            .Select(orderItemTask => orderItemTask.ServiceTask.ServiceLevelId)
                            .FirstOrDefault()
                })
                .FirstOrDefaultAsync();

            return result?.Id;
        }

        /// <summary>
        /// Gets Service Level Information View Async
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        /// <returns></returns>
        public async Task<ServiceLevelInformationView> GetServiceLevelInformationViewAsync(int serviceOrderItemId)
        {
            // Collects an item's identifiers into one view: its standard groups, service group,
            // client vendor and both companies, vendor site, product, category, currency, pricing,
            // and the level of its first visible task. A product without a category reports
            // CategoryId 0. Deleted items are filtered out.
            var result = await GetEntityAsSource(serviceOrderItemId)
                .Where(item => item.IsDeleted == false)
                .Select(item => new ServiceLevelInformationView
                {
                    ServiceOrderItemId = item.Id,
                    AsFoundStandardGroupId = item.AsFoundStandardGroupId,
                    AsLeftStandardGroupId = item.AsLeftStandardGroupId,
                    ServiceGroupId = item.ServiceGroupId,
                    Internal = item.ServiceOrder.Internal,
                    ClientVendorId = item.ServiceOrder.ClientVendor.Id,
                    ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                    VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                    VendorSiteId = item.ServiceOrder.VendorSite.Id,
                    ProductId = item.AssetServiceRecord.Asset.ProductId,
                    CurrencyId = item.ServiceOrder.CurrencyId,
                    CategoryId = item.AssetServiceRecord.Asset.Product.CategoryId ?? 0,
                    ServiceLevelId = item.ServiceOrderItemTasks
                        .Where(orderItemTask => orderItemTask.ServiceTask.Availability == ServiceTaskAvailability.Visible)
                            .Select(orderItemTask => orderItemTask.ServiceTask.ServiceLevelId)
                            .FirstOrDefault(),
                    ServicePricingId = item.ServicePricingId
                })
                .FirstOrDefaultAsync();

            // Null when no row survives the id and IsDeleted filters.
            return result;
        }

        /// <summary>
        /// Gets Fulfilment Labels Reports View Async
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        /// <returns></returns>
        public async Task<FulfilmentLabelsReportsView> GetFulfilmentLabelsReportsViewAsync(int serviceOrderItemId, int companyId)
        {
            // EnableOneTimeService comes from the service group the item was created from (false
            // without one); IsSponsored is the client company's flag.
            var result = await _uow.ServiceOrderItemRepository
                .Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => new FulfilmentLabelsReportsView
                {
                    DocumentNumber = item.DocumentNumber,
                    DocumentSection = item.DocumentSection,
                    CertificateProviderReportDefinitionId = item.CertificateProviderReportDefinitionId,
                    LabelProviderReportDefinitionId = item.LabelProviderReportDefinitionId,
                    AssetServiceRecordId = item.AssetServiceRecordId,
                    ClientVendorId = item.ServiceOrder.VendorId ?? 0,
                    EnableOneTimeService = _context.Set<ServiceGroup>().Where(group => group.Id == item.ServiceGroupId).Select(group => group.EnableOneTimeService).FirstOrDefault(),
                    ServiceOrderId = item.ServiceOrderId,
                    IsSubcontractorItems = item.SubcontractorOrderItems.Any(),
                    IsSponsored = item.ServiceOrder.ClientVendor.ClientCompany.IsSponsored,
                    NextServiceDate = item.AssetServiceRecord.NextServiceDate,
                    NextServiceLevel = item.AssetServiceRecord.NextServiceLevel,
                    ServiceOrderGuid = item.ServiceOrder.Guid,
                    CompletedOn = item.CompletedOn,
                    ReceivedDate = item.ReceivedOn,
                    DueDate = item.AssetServiceRecord.DueDate,
                    DocumentNumberValues = item.DocumentNumberValues
                })
                .FirstOrDefaultAsync();

            // The view is filled by a single query. ClientVendorId is 0 when the order has no
            // vendor, and IsSubcontractorItems is true when any subcontractor order item belongs
            // to this item. EnableOneTimeService is read through a correlated subquery on the
            // ServiceGroup set, matched by ServiceGroupId. The result is null when no item has the
            // id.
            return result;
        }

        /// <summary>
        /// Query to obtain prices only for an order
        /// </summary>
        /// <param name="serviceOrderId"></param>
        /// <returns></returns>
        private IQueryable<ServiceOrderItem> GetPricesByOrderSqlQuery(int serviceOrderId)
        {
            // Selects items of the order, and of every order whose ParentOrderId is this order,
            // leaving out cancelled items but not deleted ones. The query is only composed here;
            // it runs when the caller enumerates it.
            return _uow.ServiceOrderItemRepository.Source
                .Where(item => (item.ServiceOrderId == serviceOrderId || item.ServiceOrder.ParentOrderId == serviceOrderId))
                .Where(item => item.WorkStatus != WorkStatus.Cancelled);
        }

        public async Task<FulfilmentChecklistView> GetFulfilmentChecklistViewAsync(int serviceOrderItemId)
        {
            // Reads the item's own checklist columns, the service level of its record's schedule
            // segment, and ChecklistPassFail from the levels of its service group.
            // ChecklistPassFail is 0 when no level is joined. A group with several ServiceLevel
            // rows joins once per level, so which level supplies ChecklistPassFail is not pinned
            // to a particular one. The inner join means an item without a service record yields no
            // row.
            var result = await _uow.QueryFirstAsync<FulfilmentChecklistView>(@"SELECT
ServiceOrderItem.DocumentNumber,
ServiceOrderItem.DocumentSection,
ServiceOrderItem.ClientNotes,
ServiceOrderItem.ServiceGroupId,
ServiceOrderItem.ServiceComments,
ServiceOrderItem.PrivateComments,
ServiceOrderItem.WorkStatus,
ServiceOrderItem.CustomWorkStatus,
ServiceOrderItem.CheckedByName,
ServiceOrderItem.CheckedOn,
ServiceOrderItem.CheckedById,
ServiceOrderItem.IsLimited,
ServiceScheduleSegment.ServiceLevelId as ScheduleSegmentServiceLevelId,
IFNULL (ServiceLevel.ChecklistPassFail, 0) as ChecklistPassFail
FROM ServiceOrderItem
JOIN AssetServiceRecord  on ServiceOrderItem.AssetServiceRecordId = AssetServiceRecord.Id
LEFT JOIN ServiceScheduleSegment on ServiceScheduleSegment.Id =  AssetServiceRecord.ServiceScheduleSegmentId
LEFT JOIN ServiceGroup on ServiceOrderItem.ServiceGroupId = ServiceGroup.Id
Left JOIN ServiceLevel on ServiceLevel.ServiceGroupId = ServiceGroup.Id
WHERE ServiceOrderItem.Id=@ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return result;
        }

        public async Task<FulfilmentCheckListResultStatusesView> GetFulfilmentCheckListResultStatusesViewAsync(int serviceOrderItemId)
        {
            // Reads only the item's two check result columns, AsFoundCheck and AsLeftCheck.
            var result = await _uow.QueryFirstAsync<FulfilmentCheckListResultStatusesView>(@"SELECT
AsFoundCheck,
AsLeftCheck
FROM ServiceOrderItem
WHERE Id = @ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return result;
        }

        public async Task<ServiceOrderItemForSegmentView> GetServiceOrderItemForSegmentViewAsync(int serviceOrderItemId)
        {
            // Gathers asset, schedule segment, client vendor, sponsorship and agreement data for
            // one item. The CASE expressions report a missing segment interval as 0. They report
            // EnableOneTimeService as 1 whenever the item's group has a non-null value in that
            // column, and as 0 when there is no group. Inner joins on order, client vendor and
            // client company drop items lacking them, while segment, schedule, group and agreement
            // item stay optional.
            var result = await _uow.QueryFirstAsync<ServiceOrderItemForSegmentView>(@"SELECT
asr.AssetId,
asr.ServiceScheduleSegmentId,
clientVendor.Id as ClientVendorId,
clientVendor.VendorCompanyId,
clientVendor.ClientCompanyId,
clientCompany.IsSponsored as ClientIsSponsored,
ServiceSchedule.Id as ServiceScheduleId,
ServiceScheduleSegment.SegmentName as SegmentName,
ServiceSchedule.ScheduleName as ScheduleName,
(case when ServiceScheduleSegment.ServiceInterval is NULL then 0 else ServiceScheduleSegment.ServiceInterval end) as ServiceInterval,
(case when ServiceGroup.EnableOneTimeService is null then 0 else 1 end) as EnableOneTimeService,
sai.AssetId as ServiceAgreementItemAssetId

FROM ServiceOrderItem ServiceOrderItem
JOIN AssetServiceRecord asr ON ServiceOrderItem.AssetServiceRecordId = asr.Id
JOIN ServiceOrder ServiceOrder ON ServiceOrderItem.ServiceOrderId = ServiceOrder.Id
JOIN ClientVendor clientVendor ON ServiceOrder.VendorId = clientVendor.Id
JOIN Company clientCompany ON clientVendor.ClientCompanyId = clientCompany.Id

LEFT JOIN ServiceScheduleSegment ServiceScheduleSegment ON asr.ServiceScheduleSegmentId = ServiceScheduleSegment.Id
LEFT JOIN ServiceSchedule ServiceSchedule ON ServiceScheduleSegment.ServiceScheduleId = ServiceSchedule.Id
LEFT JOIN ServiceGroup ServiceGroup ON ServiceOrderItem.ServiceGroupId = ServiceGroup.Id
LEFT JOIN ServiceAgreementItem sai ON sai.Id = ServiceOrderItem.ServiceAgreementItemId
WHERE
ServiceOrderItem.Id = @ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return result;
        }

        public async Task<int> GetAssetIdByServiceOrderItemIdAsync(int serviceOrderItemId)
        {
            // Reads the asset id through the item's service record. It yields 0, the int default,
            // when no item has the id.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.AssetServiceRecord.AssetId)
                .FirstOrDefaultAsync();

            return result;
        }

        /// <summary>
        /// Returns all items of the order as entities, deleted ones included. The service record
        /// navigation is loaded eagerly only when includeAsr is true.
        /// </summary>
        public async Task<List<ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, bool includeAsr = false)
        {
            var items = Source
                .Where(soi => soi.ServiceOrderId == serviceOrderId);

            // The Include is added on the second branch only, so callers that take the default
            // must not rely on AssetServiceRecord being loaded.
            return includeAsr == false
                ? await items.ToListAsync()
                : await items.Include(soi => soi.AssetServiceRecord).ToListAsync();
        }

        public async Task<int[]> GetOrderItemIdsAsync(int serviceOrderId)
        {
            // Returns the non-deleted item ids of the order, unlike GetServiceOrderItemIdsAsync,
            // which keeps deleted items.
            var result = await Source
                .Where(item => item.IsDeleted == false)
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Select(item => item.Id)
                .ToArrayAsync();

            return result;

        }

        public async Task<FulfilmentOrderItemInfoView> GetFulfilmentOrderItemInfoViewViewAsync(int serviceOrderItemId)
        {
            // Returns header data for one item: order, asset identifiers with their changed
            // values, client site and company, completion and status, and the asset's vendor tag
            // and notes. AssetVendor is left-joined on the asset alone. An asset with several
            // vendor entries therefore yields several rows, which DISTINCT cannot merge because
            // their vendor columns differ. The inner join on the vendor company requires that
            // company to exist.
            var result = await _uow.QueryFirstAsync<FulfilmentOrderItemInfoView>(@"SELECT DISTINCT
ServiceOrder.Guid as Guid,
    ServiceOrderItem.Id as ServiceOrderItemId,
    ServiceOrder.Id as ServiceOrderId,
    ServiceOrder.CustomOrderNumber as CustomOrderNumber,
    AssetServiceRecord.AssetId as AssetId,
AssetServiceRecord.AssetTag as AssetTag,
AssetServiceRecord.AssetTagChange as ChangedAssetTag, 
AssetServiceRecord.AssetUser as AssetUser,
AssetServiceRecord.AssetUserChange as ChangedAssetUser,
Asset.LegacyIdentifier as LegacyId,
Asset.EquipmentId as EquipmentId,
AssetServiceRecord.SerialNumber as SerialNumber,
AssetServiceRecord.SerialNumberChange as ChangedSerialNumber,
    ServiceOrder.Internal as Internal,
    ClientSite.SiteName as ClientSiteName,
    ClientCompany.CompanyName as ClientCompanyName,
    ServiceOrderItem.CompletedById as FulfilledById,
    ServiceOrderItem.CompletedByName as FulfilledBy,
    ServiceOrderItem.WorkStatus as WorkStatus,
    ServiceOrderItem.CustomWorkStatus as CustomWorkStatus,
    ServiceOrder.OrderStatus as OrderStatus,
AssetVendor.VendorTag as VendorTag,
AssetVendor.Id as AssetVendorId,
ClientVendor.VendorCompanyId as VendorCompanyId,
AssetVendor.VendorNotes as ServiceNotes

FROM ServiceOrderItem
JOIN AssetServiceRecord ON ServiceOrderItem.AssetServiceRecordId = AssetServiceRecord.Id
JOIN Asset ON AssetServiceRecord.AssetId = Asset.Id
JOIN ServiceOrder ON ServiceOrderItem.ServiceOrderId = ServiceOrder.Id
JOIN ClientVendor ON ServiceOrder.VendorId = ClientVendor.Id
JOIN Company as ClientCompany ON ClientVendor.ClientCompanyId = ClientCompany.Id
JOIN Company as VendorCompany ON ClientVendor.VendorCompanyId = VendorCompany.Id
LEFT JOIN AssetVendor ON AssetVendor.AssetId = Asset.Id
LEFT JOIN Site as ClientSite ON ServiceOrder.ClientSiteId = ClientSite.Id
WHERE ServiceOrderItem.Id = @ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return result;
        }

        public async Task<OrderItemChargesView> GetOrderItemChargesViewAsync(int serviceOrderItemId)
        {
            // Returns both the computed totals and their override values, leaving the choice
            // between them to the caller.
            var result = await _uow.QueryFirstAsync<OrderItemChargesView>(@"SELECT
soi.ServiceTotal AS ServiceTotal,
soi.PartsTotal AS PartsTotal,
soi.RepairsTotal AS RepairsTotal,
soi.OverrideServiceTotal AS OverrideServiceTotal,
soi.OverridePartsTotal AS OverridePartsTotal,
soi.OverrideRepairsTotal AS OverrideRepairsTotal

FROM ServiceOrderItem as soi
WHERE soi.Id = @ServiceOrderItemId",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            return result;
        }

        public async Task<OrderItemChannelsView> GetOrderItemChannelsViewAsync(int serviceOrderItemId)
        {
            // Joins only the asset and product attribute rows whose attribute is named Channels,
            // so the values returned are channel counts.
            var result = await _uow.QueryFirstAsync<OrderItemChannelsView>(@"SELECT
soi.Id AS ServiceOrderItemId,
assetAttr.Value AS AssetChannelsCount,
productAttr.Value AS ProductChannelsCount

FROM ServiceOrderItem AS soi
JOIN AssetServiceRecord AS asr ON soi.AssetServiceRecordId = asr.Id
JOIN Asset AS asset ON asr.AssetId = asset.Id
JOIN Product AS product on asset.ProductId = product.Id
LEFT JOIN AssetAttribute AS assetAttr ON asset.Id = assetAttr.AssetId AND assetAttr.AttributeId IN (SELECT Id FROM Attribute WHERE Name = 'Channels')
LEFT JOIN ProductAttribute AS productAttr ON product.Id = productAttr.ProductId AND productAttr.AttributeId IN (SELECT Id FROM Attribute WHERE Name = 'Channels')
LEFT JOIN Attribute AS attrForAssets ON assetAttr.AttributeId = attrForAssets.Id AND attrForAssets.Name = 'Channels'
LEFT JOIN Attribute AS attrForProducts ON productAttr.AttributeId = attrForProducts.Id AND attrForProducts.Name = 'Channels'

WHERE
soi.Id = @ServiceOrderItemId
",
                new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId));

            // Both counts come from LEFT JOINs, so they are null when the asset or product has no
            // Channels attribute. They are raw attribute values rather than parsed numbers. Inner
            // joins on service record, asset and product mean an item missing any of these yields
            // no row.
            return result;
        }

        public async Task<int> GetServiceOrderIdAsync(int serviceOrderItemId)
        {
            // Yields 0, the int default, when no item has the id.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrderId)
                .FirstOrDefaultAsync();

            return result;
        }

        public async Task<DateTime?> GetItemCompletionDateAsync(int serviceOrderItemId)
        {
            // Null when the item is missing or when its CompletedOn is unset.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.CompletedOn)
                .FirstOrDefaultAsync();

            return result;
        }

        /// <summary>
        /// The rooms (environments) of the company's sites and of the item's asset site; Value is
        /// the environment id.
        /// </summary>
        private IQueryable<CoreListItem<string, int>> GetVendorAndAssetSiteRooms(int companyId, int serviceOrderItemId)
        {
            // Kept as an IQueryable so that Contains is translated into a subquery inside the
            // environment query, not run as a separate round trip.
            var assetSiteIds = Source.Where(item => item.Id == serviceOrderItemId).Select(item => item.AssetServiceRecord.Asset.SiteId);

            // A room qualifies when its site belongs to the company or is the site of the item's
            // asset. Because the filter is a single OR over environment rows, a room matching both
            // conditions appears once.
            return _context.Set<Sydabex.Entities.Sites.Environment>()
                .Where(environment => environment.Site.CompanyId == companyId || assetSiteIds.Contains(environment.SiteId))
                .Select(environment => new CoreListItem<string, int>
                {
                    Text = environment.RoomNumber,
                    Value = environment.Id
                });
        }

        public async Task<List<CoreListItem<string, int>>> GetVendorAndAssetSiteRoomsAsync(int currentCompanyId, int serviceOrderItemId)
        {
            // Reuses the shared room query unchanged and materialises it.
            var query = GetVendorAndAssetSiteRooms(currentCompanyId, serviceOrderItemId);
            var rooms = await query.ToListAsync();

            return rooms;
        }

        public async Task<List<CoreListItem<string, int>>> GetToolAndAssetSiteRoomsAsync(int companyId, int serviceOrderItemId, int measurementPointId)
        {
            // Starts from the same company and asset-site rooms, then adds the room recorded on
            // the measurement point's tool.
            var query = GetVendorAndAssetSiteRooms(companyId, serviceOrderItemId);

            // The tool room has no environment row, so its Value is fixed at 0. No entry is added
            // when no measurement point has the id.
            var toolRoom = _uow.MeasurementPointRepository.Source
                .Where(x => x.Id == measurementPointId)
                .Select(y => new CoreListItem<string, int>()
                {
                    Text = y.MeasurementTool.ToolRoom,
                    Value = 0
                });

            // The two lists are loaded one after the other on the same context, joined in memory,
            // made distinct with CoreListItemComparer, and sorted by room text.
            var result = (await query.ToListAsync()).Concat(await toolRoom.ToListAsync()).Distinct(new CoreListItemComparer()).OrderBy(x => x.Text).ToList();

            return result;
        }

        public async Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsAsync(int[] serviceOrderItemIds)
        {
            // The SQL text is built with string.Format. {0:D} and {1:D} write the two
            // MultipleChannelLogic values as integers, and {2} receives the ids joined by
            // ToStringIds. No parameters are passed, hence the empty array. The LEFT JOINs keep
            // items without measurements, giving them a null channel count and flag 0.
            var resultQuery = await _uow.QueryAsync<ChannelLogicView>(
                string.Format(@"SELECT DISTINCT
soi.Id as ServiceOrderItemId,
mPoint.ChannelCount as ChannelCount,
(case when mPoint.ChannelsType = {0:D}
        or mPoint.ChannelsType = {1:D} then 1 else 0 end) as UseChannelConditionLogic

FROM ServiceOrderItem as soi

LEFT JOIN Measurement as measurement on measurement.ServiceOrderItemId = soi.Id
LEFT JOIN MeasurementPoint as mPoint on mPoint.Id = measurement.MeasurementPointId

WHERE
soi.Id IN ({2})",
                MultipleChannelLogic.IndividualAcross,
                MultipleChannelLogic.IndividualDown,
                serviceOrderItemIds.ToStringIds()),
                Array.Empty<object>());

            // Copied into a list so the emptiness check and the grouping below work on one
            // materialised result.
            var queryWithParametersResult = resultQuery.ToList();
            if (queryWithParametersResult.Any() == false)
            {
                // No rows at all, for instance when none of the ids exists, yields a fresh empty
                // list.
                return new List<ServiceOrderItemChannelView>();
            }

            // DISTINCT can still leave several rows per item when its measurement points differ.
            // Grouping by item keeps the ChannelCount of the first row in row order and ORs the
            // logic flags. Example: item 5 with rows (2, 0) and (4, 1) gives ChannelsCount 2 and
            // UseChannelConditionLogic true.
            var resultsMap = queryWithParametersResult
                .GroupBy(item => item.ServiceOrderItemId)
                .Select(item => new ServiceOrderItemChannelView
                {
                    ServiceOrderItemId = item.Key,
                    ChannelsCount = item.Select(count => count.ChannelCount).FirstOrDefault(),
                    UseChannelConditionLogic = item.Any(val => val.UseChannelConditionLogic)
                }).ToList();

            return resultsMap;
        }

        private string SelectLabelsReportSql()
        {
            // Column list shared by both asset summary report queries; callers append a FROM
            // clause defining soi, asr, site, company and completedByEmployee. Each changed serial
            // number, asset tag and asset user replaces the original unless it is null or empty;
            // for example, SerialNumber 'X1' with SerialNumberChange '' reports 'X1'. The
            // technician comes from the service record when set, otherwise from CompletedByName,
            // and the alias is '' when the item has no CompletedById. BarCode, QrCode and
            // BarCodeString are always selected as NULL.
            return @"SELECT DISTINCT

soi.Id as ServiceOrderItemId,
case when asr.SerialNumberChange is null or asr.SerialNumberChange = '' then asr.SerialNumber else asr.SerialNumberChange end as SerialNumber,
case when asr.AssetTagChange is null or asr.AssetTagChange = '' then asr.AssetTag else asr.AssetTagChange end as AssetTag,
case when asr.AssetUserChange is null or asr.AssetUserChange = '' then asr.AssetUser else asr.AssetUserChange end as AssetUser,
asr.AssetDescription as AssetDescription,
asr.AssetName as AssetName,
asr.ServiceDate as ServiceDate,
asr.NextServiceDate as NextServiceDate,
soi.ServiceLevel as ServiceLevel,
soi.ServiceLevelCode as ServiceLevelCode,
soi.NextServiceLevel as NextServiceLevel,
soi.NextServiceLevelCode as NextServiceLevelCode,
asr.ProviderCompany as ProviderCompany,
asr.ProviderPhone as ProviderPhone,
asr.AssetId as AssetId,
asr.ServiceOrderNumber as ServiceOrderNumber,
soi.ServiceOrderId as ServiceOrderId,
asr.CustomOrderNumber as CustomOrderNumber,
soi.OrderItemNumber as OrderItemNumber,
asr.CertificateNumber as CertificateNumber,
soi.ResultStatus as ResultStatus,
asr.ServiceNotes as ServiceNotes,
asr.SerialNumberChange as SerialNumberChange,
NULL as BarCode,
NULL as QrCode,
NULL as BarCodeString,

case when asr.ProviderTechnician is null or asr.ProviderTechnician = '' then soi.CompletedByName else asr.ProviderTechnician end as ProviderTechnician,
case when soi.CompletedById is null then '' else completedByEmployee.Alias end as ProviderTechnicianAlias,

site.CompanyId as OwnerCompanyId,
company.CompanyName as OwnerCompanyName,
asr.ServiceCharge as ServiceCharge,
soi.AsFoundResult as AsFoundResult,
soi.AsLeftResult as AsLeftResult,
asr.AssetTagChange as AssetTagChange,
asr.AssetUserChange as AssetUserChange,
asr.DueDate as DueDate,
asr.PartsCharge as PartsCharge,
asr.PartsChargeBeforeDiscount as PartsChargeBeforeDiscount,
asr.RepairsCharge as RepairsCharge,
asr.ScheduleName as ScheduleName,
asr.SegmentName as SegmentName";
        }

        public Task<WorkStatus> GetServiceOrderItemWorkStatusAsync(int serviceOrderItemId)
        {
            // Returns the query task directly. A missing item yields the default WorkStatus value.
            return _uow.ServiceOrderItemRepository.Source
               .Where(item => item.Id == serviceOrderItemId)
               .Select(item => item.WorkStatus)
               .FirstOrDefaultAsync();
        }

        public async Task<int?> GetVendorSiteIdByServiceOrderItemIdAsync(int serviceOrderItemId)
        {
            // Reads VendorSiteId from the item's order in a single query.
            return await Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrder.VendorSiteId)
                .FirstOrDefaultAsync();
        }

        public Task<List<ServiceOrderItem>> GetWithServiceOrderItemPartsAsync(int[] serviceOrderItemIds)
        {
            // Returns the non-deleted items among the given ids, with their part lines loaded
            // eagerly through Include. Ids without an item are ignored.
            return Source
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => item.IsDeleted == false)
                .Include(item => item.ServiceOrderItemParts)
                .ToListAsync();
        }

        /// <summary>
        /// Collects the distinct service level ids of visible, non-option tasks on non-deleted
        /// items, both of the order and of its child orders.
        /// </summary>
        public Task<int[]> GetServiceOrderItemLevelIdsAsync(int serviceOrderId)
        {
            // Task filter for items that belong to the order itself.
            var baseQuery = _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => item.Availability == ServiceTaskAvailability.Visible)
                .Where(item => item.ServiceTask.ServiceOptionId == null)
                .Where(item => item.ServiceOrderItem.IsDeleted == false)
                .Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId);

            // The same filters again, for items of orders whose ParentOrderId is this order.
            var parentOrderBaseQuery = _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => item.Availability == ServiceTaskAvailability.Visible)
                .Where(item => item.ServiceTask.ServiceOptionId == null)
                .Where(item => item.ServiceOrderItem.IsDeleted == false)
                .Where(item => item.ServiceOrderItem.ServiceOrder.ParentOrderId == serviceOrderId);

            // Union merges both sets in one SQL statement and yields each level id once. The array
            // task is returned without being awaited.
            var levelIds = baseQuery.Select(item => item.ServiceTask.ServiceLevelId)
                .Union(parentOrderBaseQuery.Select(item => item.ServiceTask.ServiceLevelId))
                .Distinct()
                .ToArrayAsync();

            return levelIds;
        }

        public async Task<List<WorkOrderStatusView>> GetWorkOrderStatusViewsAsync(int[] serviceOrderItemIds, int companyId)
        {
            // Items whose order has the company neither as vendor nor as client are dropped
            // without error, so the result can be shorter than the id array. Distinct removes
            // identical views.
            var result = await _uow.ServiceOrderItemRepository.Source
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => item.ServiceOrder.ClientVendor.VendorCompanyId == companyId || item.ServiceOrder.ClientVendor.ClientCompanyId == companyId)
                .Select(item => new WorkOrderStatusView
                {
                    ServiceOrderItemId = item.Id,
                    OrderStatus = item.ServiceOrder.OrderStatus,
                    VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                    ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                    ClientIsSponsored = item.ServiceOrder.ClientVendor.ClientCompany.IsSponsored,
                    VendorIsSponsored = item.ServiceOrder.ClientVendor.VendorCompany.IsSponsored
                })
                .Distinct()
                .ToListAsync();

            return result;
        }

        public async Task<AssetServiceRecordDueView> GetAssetServiceRecordDueViewAsync(int serviceOrderItemId)
        {
            // Leaves the projection to the SelectAssetServiceRecordDueViews extension. The result
            // is null when nothing matches.
            return await GetEntityAsSource(serviceOrderItemId)
                .SelectAssetServiceRecordDueViews()
                .FirstOrDefaultAsync();
        }

        public async Task<AssetServiceRecord> GetAssetServiceRecordByOrderItemAsync(int serviceOrderItemId)
        {
            // Returns the item's service record entity, or null when nothing matches.
            return await GetEntityAsSource(serviceOrderItemId)
                .Select(item => item.AssetServiceRecord)
                .FirstOrDefaultAsync();
        }

        public async Task<List<OrderItemLevelOptionView>> GetOrderItemLevelOptionsViewsAsync(int[] serviceOrderItemIds)
        {
            // The intermediate anonymous shape picks each item's first visible task level and the
            // service options of its visible option tasks. Items whose visible tasks give no level
            // are dropped by the ServiceLevel != null filter, so the list can be shorter than the
            // ids. Deleted items and unknown ids are skipped. OptionIds is collected per item
            // within the same query.
            var result = await Source
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => item.IsDeleted == false)
                .Select(item => new
                {
                    soi = item,
                    ServiceLevel = item.ServiceOrderItemTasks
                        .Where(soit => soit.Availability == ServiceTaskAvailability.Visible)
                        .Select(soit => soit.ServiceTask.ServiceLevel)
                        .FirstOrDefault(),
                    // we also need Options for perform tests to displayed labels for visible options
                    Options = item.ServiceOrderItemTasks
                        .Where(soit => soit.Availability == ServiceTaskAvailability.Visible)
                        .Where(soit => soit.ServiceTask.ServiceOptionId != null)
                        .Select(soit => soit.ServiceTask.ServiceOption)
                })
                .Where(item => item.ServiceLevel != null)
                .Select(item => new OrderItemLevelOptionView
                {
                    ServiceOrderItemId = item.soi.Id,
                    ServiceLevelId = item.ServiceLevel.Id,
                    VendorCompanyId = item.ServiceLevel.ServiceGroup.CompanyId,
                    ServiceGroupId = item.ServiceLevel.ServiceGroupId,
                    AllowVendorSelectSpecifications = item.ServiceLevel.ServiceGroup.AllowVendorSelectSpecifications,
                    ServiceLevelName = item.ServiceLevel.Name,
                    ServiceLevelCode = item.ServiceLevel.ServiceLevelCode,
                    ServiceGroupName = item.ServiceLevel.ServiceGroup.ServiceGroupName,
                    DocumentNumber = item.ServiceLevel.DocumentNumber,
                    DocumentSection = item.ServiceLevel.DocumentSection,
                    AsFoundStandardGroupId = item.soi.AsFoundStandardGroupId,
                    AsLeftStandardGroupId = item.soi.AsLeftStandardGroupId,
                    ClientNotes = item.soi.ClientNotes,
                    OptionIds = item.Options.Select(o => o.Id).ToList(),
                    ServicePricingId = item.soi.ServicePricingId,
                    ServiceAgreementId = item.soi.ServiceAgreementId,
                    ServiceAgreementPoNumber = item.soi.ServiceAgreement.PoNumber
                })
                .ToListAsync();

            return result;
        }

        public async Task<List<ServiceOrderItemFormView>> GetServiceOrderItemFormViewsAsync(int serviceOrderId)
        {
            // Returns completion data for each non-deleted item of the order, together with the
            // asset id of the item's service record.
            var result = await Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.IsDeleted == false)
                .Select(item => new ServiceOrderItemFormView
                {
                    AssetId = item.AssetServiceRecord.AssetId,
                    CompletedById = item.CompletedById,
                    CompletedByName = item.CompletedByName,
                    ServiceOrderItemId = item.Id,
                })
                .ToListAsync();

            return result;
        }

        public async Task<TaskNotesView> GetTaskNotesViewAsync(int serviceOrderItemId)
        {
            // GroupJoin followed by DefaultIfEmpty acts as a LEFT JOIN from the item to its
            // service group, so an item without a group still yields a view. In that case
            // HideAsFoundAsLeftNotes and OverrideDefaultNotes are false and
            // CustomAsFoundAsLeftNotes is null.
            var result = await Source
                .Where(item => item.Id == serviceOrderItemId)
                .GroupJoin(
                _uow.ServiceGroupRepository.Source,
                orderItem => orderItem.ServiceGroupId,
                serviceGroup => serviceGroup.Id,
                (orderItem, serviceGroupJoin) => new { orderItem, serviceGroupJoin })
                .SelectMany(joinResult => joinResult.serviceGroupJoin.DefaultIfEmpty(),
                    (_, serviceGroup) => new TaskNotesView
                    {
                        HideAsFoundAsLeftNotes = serviceGroup != null ? serviceGroup.HideAsFoundAsLeftNotes : false,
                        CustomAsFoundAsLeftNotes = serviceGroup != null ? serviceGroup.CustomAsFoundAsLeftNotes : null,
                        OverrideDefaultNotes = serviceGroup == null ? false : serviceGroup.OverrideDefaultNotes,
                    })
                .FirstOrDefaultAsync();

            // Null only when no item has the id.
            return result;
        }
    }
}
