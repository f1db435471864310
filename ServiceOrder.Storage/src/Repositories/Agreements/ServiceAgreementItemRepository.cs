/*
 * Reads agreement items and their parent agreements to build per-item category views, asset id
 * lists and price rows. The simple lookups use EF Core queries over this repository's own Source
 * and over the agreement repository reached through the unit of work. The category and pricing
 * reads use raw SQL run by the unit of work's QueryAsync. GetAgreementSegmentViewsAsync drives the
 * main path: it takes the flat rows from GetAgreementAssetViewsAsync and the agreement header from
 * GetMasterAgreementViewAsync, then folds them into one view per item.
 */
using Dapper;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Agreements
{
    public class ServiceAgreementItemRepository : BaseOrderRepository<ServiceAgreementItem>, IServiceAgreementItemRepository
    {
        /// <summary>
        /// Unit of work that gives access to the agreement repository and runs the raw SQL queries.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;

        public ServiceAgreementItemRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<List<AgreementSegmentView>> GetAgreementSegmentViewsAsync(int? serviceAgreementId)
        {
            var agreementAssetViews = await GetAgreementAssetViewsAsync(serviceAgreementId);
            // The header lookup needs a plain int, so a null id becomes 0 here, while the SQL
            // query above receives the null as is.
            var masterAgreementView = await GetMasterAgreementViewAsync(serviceAgreementId.GetValueOrDefault());

            // Rows are grouped by item id, so each item yields one segment even though items with
            // several components or categories span several rows. AssetId comes from the group's
            // first row. Every CategoryType value gets an entry, checked only when some row of the
            // group carries that category id. For example, rows with category ids 2 and 5 check
            // exactly the enum members whose integer value is 2 or 5.
            return agreementAssetViews.GroupBy(item => item.ServiceAgreementItemId).Select(item =>
            {
                if (item is null)
                    return null;

                return new AgreementSegmentView
                {
                    PONumber = masterAgreementView.PONumber,
                    SecondaryPoNumber = masterAgreementView.SecondaryPoNumber,
                    ServiceAgreementId = masterAgreementView.ServiceAgreementId,
                    AssetId = item.FirstOrDefault()?.AssetId,
                    ServiceAgreementItemId = item.Key,
                    Categories = EnumHelper.AsList<CategoryType>().Select(resultItem => new AgreementSegmentView.CategoryView
                    {
                        CategoryId = (int)resultItem,
                        IsChecked = item.Any(childItem => (CategoryType?)childItem.CategoryId == resultItem)
                    }).ToArray()
                };
            }).ToList();
        }

        /// <summary>
        /// Projects only the header fields and yields null when no agreement has the id.
        /// </summary>
        public async Task<MasterAgreementView> GetMasterAgreementViewAsync(int serviceAgreementId) =>
            await _uow.ServiceAgreementRepository.Source.Where(item => item.Id == serviceAgreementId)
            .Select(serviceAgreement => new MasterAgreementView
            {
                PONumber = serviceAgreement.PoNumber,
                SecondaryPoNumber = serviceAgreement.SecondaryPoNumber,
                ServiceAgreementId = serviceAgreement.Id
            }).FirstOrDefaultAsync();

        /// <summary>
        /// Null asset ids are filtered out first, so the ?? 0 fallback never produces a 0. Ids
        /// repeated across items are kept.
        /// </summary>
        public async Task<List<int>> GetAgreementAssetIdsAsync(int serviceAgreementId) =>
            await Source.Where(item => item.ServiceAgreementId == serviceAgreementId)
            .Where(item => item.AssetId != null)
            .Select(item => item.AssetId ?? 0).ToListAsync();

        /// <summary>
        /// Returns one row per distinct combination of item, component of the item's asset system,
        /// and category of a schedule linked to that asset. Both joins are LEFT joins, so an item
        /// with no components or no scheduled categories still returns rows with a null AssetId or
        /// CategoryId. DISTINCT removes the duplicates the two-way join fan-out produces. AssetId
        /// here is the component id, not the item's own AssetId.
        /// </summary>
        public async Task<List<AgreementItemAssetView>> GetAgreementAssetViewsAsync(int? serviceAgreementId) => await _uow.QueryAsync<AgreementItemAssetView>(@"SELECT DISTINCT
    _category.Value as CategoryId,
    sai.Id as ServiceAgreementItemId,
    assetSystemComponent.AssetComponentId as AssetId
FROM ServiceAgreementItem AS  sai
LEFT JOIN AssetSystemComponent AS assetSystemComponent ON sai.AssetId = assetSystemComponent.AssetSystemId

LEFT JOIN (
    SELECT
        CategoryId AS [Value],
        _ass.AssetId
    FROM ScheduleCategory _sc
    JOIN ServiceSchedule _ss ON _sc.ServiceScheduleId = _ss.Id
    JOIN AssetServiceSchedule _ass ON _ss.Id = _ass.ServiceScheduleId
) _category ON _category.AssetId = sai.AssetId

WHERE sai.ServiceAgreementId = @ServiceAgreementId
order by sai.Id", new { ServiceAgreementId = serviceAgreementId });

        /// <summary>
        /// GroupJoin followed by SelectMany over the joined items works as an inner join, so only
        /// agreements that have an item on the given asset produce rows. With no ordering, the row
        /// returned when several agreements reference the asset is whichever the database yields
        /// first. The result is null when none do.
        /// </summary>
        public async Task<MasterAgreementView> GetMasterAgreementViewByAssetAsync(int assetId) => await _uow.ServiceAgreementRepository.Source
            .GroupJoin(Source.Where(item => item.AssetId == assetId), serviceAgreement => serviceAgreement.Id, serviceAgreementItem => serviceAgreementItem.ServiceAgreementId, (serviceAgreement, serviceAgreementItemJoin) => new { serviceAgreement, serviceAgreementItemJoin })
            .SelectMany(temporaryVariable => temporaryVariable.serviceAgreementItemJoin, (temporaryVariable, serviceAgreementItem) => new MasterAgreementView
            {
                PONumber = temporaryVariable.serviceAgreement.PoNumber,
                SecondaryPoNumber = temporaryVariable.serviceAgreement.SecondaryPoNumber,
                ServiceAgreementId = serviceAgreementItem.ServiceAgreementId
            }).FirstOrDefaultAsync();

        /// <summary>
        /// Price rows of the items of the given agreements, in item order.
        /// </summary>
        public async Task<List<AgreementPricingView>> GetAgreementServiceOrderItemViewsAsync(List<int?> serviceAgreementIds) =>
            await _uow.QueryAsync<AgreementPricingView>(@"SELECT
    sai.ServiceGroupId,
    sai.ServiceLevelId,
    sai.ProductId,
    sai.AssetId,
    sai.ServicePricingId,
    sai.ContractPrice,
    sai.ListPrice,
    sai.SalePrice,
    sai.HourlyPrice
FROM ServiceAgreementItem AS sai
WHERE sai.ServiceAgreementId IN @ServiceAgreementIds
ORDER BY sai.Id", new { ServiceAgreementIds = serviceAgreementIds });
    }
}
