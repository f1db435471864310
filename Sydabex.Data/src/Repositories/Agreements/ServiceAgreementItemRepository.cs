/*
 * Reads service agreement items, mixing LINQ queries over the inherited Source with raw SQLite SQL
 * run through the unit of work. The LINQ methods look up one item, its asset or a service group
 * id. The two SQL methods build view rows that link agreement items to assets, service schedules,
 * schedule segments and product categories. No method writes, and each call builds its own query,
 * so no call order is needed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Agreements;
using Sydabex.Data.Views.Agreements;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Repositories.Agreements {
    internal sealed class ServiceAgreementItemRepository : Repository<ServiceAgreementItem>, IServiceAgreementItemRepository {
        /// <summary>
        /// Runs the raw SQL queries; entity queries go through the base repository's Source
        /// instead.
        /// </summary>
        private readonly IUnitOfWork _uow;
        public ServiceAgreementItemRepository(DatabaseContext context, IUnitOfWork uow) : base(context) {
            _uow = uow;
        }

        /// <summary>
        /// Returns the ServiceGroupId of some item whose asset is in assetIds and that has a group.
        /// It returns null when nothing matches or assetIds is empty, and with no ordering the
        /// database picks which match wins. Null AssetIds are removed first, so the ?? 0 only makes
        /// the nullable comparable and never lets a missing asset match an id of 0.
        /// </summary>
        public Task<int?> GetAgreementItemMasterTemplateIdAsync(int[] assetIds) {
            return Source.Where(item => item.AssetId != null)
                .Where(item => assetIds.Contains(item.AssetId ?? 0))
                .Where(item => item.ServiceGroupId != null)
                .Select(item => item.ServiceGroupId).FirstOrDefaultAsync();
        }


        public Task<List<AgreementItemServicePlanView>> GetAgreementItemServicePlanViewsAsync(int serviceAgreementId, int assetId) {
            // Each item of @ServiceAgreementId is joined to its asset's schedules and segments,
            // and DISTINCT removes the duplicate rows these one-to-many joins add. The categories
            // subquery gives at most one row because LIMIT 1 applies to the whole UNION, and
            // AssetCategory holds the parent category of @AssetId. Both are single rows, so the
            // final filter keeps all of the agreement's rows or none. For example, category 7
            // against parent 7 keeps them, 7 against 9 drops them, and no category keeps them. If
            // @AssetId matches no asset, the inner join to AssetCategory empties the result.
            string sqlQuery = @"
 
SELECT DISTINCT
	sai.Id AS ServiceAgreementItemId,
	sai.ServiceDescription AS ServiceDescription,
	_sss.Id AS ScheduleSegmentId,
	_ss.ScheduleName AS ServicePlanName,
	asset.ChildrenCount,
	asset.Id
 
FROM ServiceAgreementItem sai
LEFT JOIN AssetSystemComponent AS assetSystemComponent ON sai.AssetId = assetSystemComponent.AssetSystemId
LEFT JOIN Asset asset ON sai.AssetId = asset.Id
LEFT JOIN AssetServiceSchedule _assetss ON asset.Id = _assetss.AssetId
LEFT JOIN ServiceSchedule _ss ON _ss.Id = _assetss.ServiceScheduleId
LEFT JOIN ServiceScheduleSegment _sss ON _ss.Id = _sss.ServiceScheduleId

Left Join (
	SELECT CategoryId
    FROM (
		SELECT 
            DISTINCT _parentCategory.Id AS CategoryId
	    FROM AssetSystemComponent _assetSystemComponent
	    JOIN Asset _asset on _assetSystemComponent.AssetComponentId = _asset.Id
	    JOIN Product _product on _asset.ProductId = _product.Id
	    JOIN Category _category on _product.CategoryId = _category.Id
	    JOIN Category _parentCategory on _category.ParentCategoryId = _parentCategory.Id
	    WHERE _assetSystemComponent.AssetComponentId = @AssetId AND
	   
	    _asset.IsDeleted = 0 AND
	    _asset.RecordType > 0
        UNION
	    SELECT
		    DISTINCT _scheduleCategory.CategoryId AS CategoryId
	    FROM ServiceSchedule _serviceSchedule 
	    JOIN ScheduleCategory _scheduleCategory ON _serviceSchedule.Id = _scheduleCategory.ServiceScheduleId
	    JOIN ServiceAgreementItem AS _serviceAgreementItem ON _serviceSchedule.ServiceAgreementItemId = _serviceAgreementItem.Id
	    WHERE _serviceAgreementItem.ServiceAgreementId = @ServiceAgreementId
     Limit 1
	) categories
) AS categories

Join (SELECT _parentCategory.Id as Id
FROM Asset _asset 
LEFT JOIN Product _product on _asset.ProductId = _product.Id
LEFT JOIN Category _category on _product.CategoryId = _category.Id
LEFT JOIN Category _parentCategory on _category.ParentCategoryId = _parentCategory.Id
WHERE _asset.Id = @AssetId) as AssetCategory
WHERE sai.ServiceAgreementId = @ServiceAgreementId
AND (categories.CategoryId IS NULL OR categories.CategoryId = AssetCategory.Id)";

            return _uow.QueryAsync<AgreementItemServicePlanView>(sqlQuery,
                new SqliteParameter("@ServiceAgreementId", serviceAgreementId),
                new SqliteParameter("@AssetId", assetId));
        }

        /// <summary>
        /// Returns the item only when companyId is the client or the vendor on its agreement's
        /// ClientVendor, and null otherwise. A missing item and an unrelated company therefore look
        /// the same to the caller.
        /// </summary>
        public async Task<ServiceAgreementItem> GetValidatedServiceAgreementItemAsync(int companyId, int serviceAgreementItemId) {
            return await Source.Where(item => item.Id == serviceAgreementItemId)
                .Where(item => item.ServiceAgreement.ClientVendor.ClientCompanyId == companyId || item.ServiceAgreement.ClientVendor.VendorCompanyId == companyId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Projects the navigation so only the asset is returned; the result is null when the item
        /// does not exist or has no asset.
        /// </summary>
        public Task<Asset> GetAgreementAssetAsync(int serviceAgreementItemId) {
            return Source.Where(item => item.Id == serviceAgreementItemId).Select(item => item.Asset).FirstOrDefaultAsync();
        }

        public Task<AgreementItemProductNamesView> GetProductNamesViewAsync(int serviceAgreementItemId) {
            // Two single-row subqueries are cross joined, so the query always returns exactly one
            // row. Each joins distinct category names with '|', so Pump and Valve give Pump|Valve.
            // The first uses the components of the item's asset system that have IsDeleted = 0 and
            // RecordType > 0, and the second uses the categories of schedules attached to the
            // item's asset. group_concat gives NULL when nothing matches, and the order of names
            // is not fixed.
            string sqlQuery = @"SELECT 	
	_productByAsset.productAssetsTypes AS AssetProductNames
	,_productBySchedule.productTypes AS ScheduleProductNames
FROM 
(
	SELECT (	
		SELECT group_concat(sub.Name, '|')			
		FROM (
			SELECT DISTINCT 					
				_c.Id,
				_c.Name
                                        from ServiceAgreementItem sai
			JOIN AssetSystemComponent _asc on _asc.AssetSystemId = sai.AssetId 
			JOIN Asset _a on _asc.AssetComponentId = _a.Id
			JOIN Product _p on _a.ProductId = _p.Id
			JOIN Category _c on _p.CategoryId = _c.Id		
			WHERE 
                                           sai.Id = @ServiceAgreementItemId AND
				_a.IsDeleted = 0 AND
				_a.RecordType > 0
		) sub				
	) AS productAssetsTypes		
) _productByAsset 

cross JOIN(
	SELECT (	
		SELECT group_concat(sub.Name, '|')			
		FROM (
			SELECT DISTINCT 					
				_c1.Id,
				_c1.Name
      from ServiceAgreementItem sai
      	JOIN AssetServiceSchedule _ass on _ass.AssetId = sai.AssetId
       JOIN ServiceSchedule _ss on _ss.Id = _ass.ServiceScheduleId 
       JOIN ScheduleCategory _sc on _sc.ServiceScheduleId = _ss.Id
       JOIN Category _c1 on _sc.CategoryId = _c1.Id	
       WHERE sai.Id = @ServiceAgreementItemId 
		) sub
	) AS productTypes		
) _productBySchedule";

            return _uow.QueryFirstAsync<AgreementItemProductNamesView>(sqlQuery, new SqliteParameter("ServiceAgreementItemId", serviceAgreementItemId));
        }
    }
}
