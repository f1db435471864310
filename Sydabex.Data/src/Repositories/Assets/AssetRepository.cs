/*
 * Reads assets for a client company and returns them as flat view models, entities or single
 * values. Picker lists and the info block are built with raw SQL run through the unit of work,
 * with columns aliased to the view's property names. Lookups by id are LINQ queries over an entity
 * source that run in the database. Most reads are limited to one company through the asset's site.
 * Some methods read through the unit of work's repositories rather than this instance's own
 * Source.
 */
namespace Sydabex.Data.Repositories.Assets;

using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Constants;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.Assets;
using Sydabex.Core.Shared.Models.Assets;
using Sydabex.Entities.Assets;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal sealed class AssetRepository : Repository<Asset>, IAssetRepository
{
    /// <summary>
    /// The unit of work runs the raw SQL queries and supplies other repositories, such as the
    /// service order item set used in GetAssetIdByServiceOrderItemAsync.
    /// </summary>
    private readonly IUnitOfWork _uow;

    public AssetRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        _uow = uow;
    }
    public async Task<List<ClientAssetView>> GetClientAssetViewsAsync(int clientCompanyId, string search)
    {
        // Wraps the lower-cased term in wildcards for a contains match, so "Pump" becomes
        // "%pump%". A null or empty term becomes "%%", which matches any non-null value. Because
        // the columns are lower-cased as well, the match ignores case.
        search = $"%{search?.ToLower() ?? string.Empty}%";

        // Only these three record types are listed, and AsSqlArray turns the cast ints into the
        // text of the IN list. Maintainer records are left out here and are handled by the
        // agreement query below.
        var validRecordTypes = new[] { (int)AssetRecordType.Asset, (int)AssetRecordType.Master, (int)AssetRecordType.Field };

        // ChildrenAssets and IsAlreadyAdded are returned as the constants null and 0, for the
        // caller to fill. Assets with a RetirmentDate set are left out.
        string query = $@"SELECT
asset.AssetDescription as AssetDescription,
asset.Id as AssetId,
asset.AssetName as AssetName,
asset.AssetTag as AssetTag,
asset.SerialNumber as SerialNumber,
site.Id as SiteId,
asset.EquipmentId as EquipmentId,
site.SiteName as SiteName,
asset.RecordType as RecordType,
null as ChildrenAssets,
0 as IsAlreadyAdded
FROM Asset asset
JOIN Site site ON site.Id=asset.SiteId
WHERE
asset.RecordType in ({validRecordTypes.AsSqlArray()}) AND 
site.CompanyId = {clientCompanyId} AND 
asset.RetirmentDate IS NULL AND 
(lower(asset.SerialNumber) like @Search OR
lower(asset.AssetTag) like @Search OR
lower(asset.EquipmentId) like @Search)";
        var data = await _uow.QueryAsync<ClientAssetView>(query, new SqliteParameter("@Search", search));

        return data;
    }

    public async Task<List<ClientAssetView>> GetClientAssetAgreementViewsAsync(int clientCompanyId, string search)
    {
        search = $"%{search?.ToLower() ?? string.Empty}%";

        // Unlike the query above, this one keeps only MainTainer records that are linked to an
        // accepted service agreement, and it also searches AssetName. The joins give one row per
        // matching agreement item, so an asset can appear more than once.
        string query = $@"SELECT
asset.AssetDescription as AssetDescription,
asset.Id as AssetId,
asset.AssetName as AssetName,
asset.AssetTag as AssetTag,
asset.SerialNumber as SerialNumber,
site.Id as SiteId,
asset.EquipmentId as EquipmentId,
site.SiteName as SiteName,
asset.RecordType as RecordType,
null as ChildrenAssets,
0 as IsAlreadyAdded
FROM Asset asset
JOIN Site site ON site.Id=asset.SiteId
JOIN ServiceAgreementItem sai ON sai.AssetId = asset.Id
JOIN ServiceAgreement sa ON sa.Id = sai.ServiceAgreementId
WHERE
asset.RecordType = {(int)AssetRecordType.MainTainer} AND 
site.CompanyId = {clientCompanyId} AND 
sa.Status = {(int)ServiceAgreementStatus.Accepted} AND
asset.RetirmentDate IS NULL AND 
(lower(asset.SerialNumber) like @Search OR
lower(asset.AssetName) like @Search OR
lower(asset.AssetTag) like @Search OR
lower(asset.EquipmentId) like @Search)";

        var data = await _uow.QueryAsync<ClientAssetView>(query, new SqliteParameter("@Search", search));
        return data;
    }

    public async Task<List<AssetItemView>> GetAssetItemViewsAsync(int[] assetIds, int? companyId)
    {
        // When companyId is null, the company filter is skipped and every listed id can match.
        // When it has a value, only assets whose site belongs to that company are kept.
        var source = companyId.HasValue
            ? Source.Where(item => item.Site.CompanyId == companyId)
            : Source;

        // Contains becomes an SQL IN over assetIds. Ids that are not found are simply missing, so
        // the list can be shorter than the input.
        return await source
        .Where(item => assetIds.Contains(item.Id))
        .Select(item => new AssetItemView
        {
            AssetId = item.Id,
            SiteId = item.SiteId,
            AssetTag = item.AssetTag,
            AssetUser = item.AssetUser,
            AssetDescription = item.AssetDescription,
            AssetName = item.AssetName,
            SerialNumber = item.SerialNumber,
            ManufacturerPartNumber = item.Product.ManufacturerPartNumber,
            ProductId = item.ProductId
        })
        .ToListAsync();
    }

    public async Task<AssetInfoBlock> GetAssetInfoBlockViewAsync(int assetId, int companyId)
    {
        // IfNull makes the company's CategoryAlias win over the plain name, for both the category
        // and its parent. RootCategoryId is only the direct parent category. The parent product
        // name takes the company's ProductPart display name for the grouped parent first, and
        // falls back to the parent product's Name.
        return await _uow.QueryFirstAsync<AssetInfoBlock>(@"SELECT
    asset.Id as AssetId,
    asset.AssetName as AssetName,
    asset.AssetDescription as AssetDescription,
    asset.AssetMaker as AssetMaker,
    asset.SerialNumber as AssetSerialNumber,
    asset.AssetTag as AssetTag,
    asset.AssetUser as AssetUser,

    product.CategoryId as CategoryId,
    category.ParentCategoryId as RootCategoryId,

    product.Name as ProductName,
    product.ParentGroupedProductId as ParentProductId,
    IfNull(_gpp.DisplayName, _gp.Name) as ParentProductName,
    product.ManufacturerPartNumber,    
    productPart.DisplayPartNumber as DisplayPartNumber,
    productPart.DisplayName as DisplayProductName,
    manufacturer.Name as ManufacturerName,
    IfNull(_catAlias.Alias, category.Name) CategoryName,
    IfNull(_rootAlias.Alias, rootcat.Name) RootCategoryName

FROM Product product
LEFT JOIN Product _gp on _gp.Id=product.ParentGroupedProductId
JOIN Asset AS asset on asset.ProductId = product.Id
JOIN Category AS category on product.CategoryId = category.Id
left join CategoryAlias _catAlias on _catAlias.CategoryId=product.CategoryId and _catAlias.CompanyId=@CompanyId
left join Category rootcat on rootcat.Id=category.ParentCategoryId
left join CategoryAlias _rootAlias on _rootAlias.CategoryId=rootcat.Id and _rootAlias.CompanyId=@CompanyId	 
LEFT JOIN Manufacturer AS manufacturer on product.ManufacturerId = manufacturer.Id
LEFT JOIN ProductPart AS productPart on product.Id = productPart.ProductId
LEFT JOIN ProductPart _gpp on _gpp.ProductId=_gp.Id and _gpp.CompanyId=@CompanyId
where asset.Id = @AssetId",
                new SqliteParameter("@AssetId", assetId),
                new SqliteParameter("@CompanyId", companyId));
    }

    public async Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId)
    {
        // Follows the item's AssetServiceRecord to its asset. Returns 0 when no item has this id.
        return await _uow.ServiceOrderItemRepository.Source
            .Where(item => item.Id == serviceOrderItemId)
            .Select(item => item.AssetServiceRecord.AssetId)
            .FirstOrDefaultAsync();
    }

    public async Task<int?> GetStationIdByAssetAsync(int assetId)
    {
        // Returns null both when the asset has no station and when the asset does not exist.
        return await _uow.AssetRepository.Source
            .Where(item => item.Id == assetId)
            .Select(item => item.StationId)
            .FirstOrDefaultAsync();
    }

    public async Task<List<ClientAssetView>> GetMasterAgreementAssetAsync(int masterAgreementId, int clientCompanyId)
    {
        // No record type or retirement filter applies here. Because the WHERE clause tests sai,
        // assets that have no agreement item are dropped even though the join is a left join.
        var result = await _uow.QueryAsync<ClientAssetView>($@"SELECT
asset.AssetDescription as AssetDescription,
asset.Id as AssetId,
asset.AssetName as AssetName,
asset.AssetTag as AssetTag,
asset.SerialNumber as SerialNumber,
asset.SiteId as SiteId,
asset.EquipmentId as EquipmentId,
site.SiteName as SiteName,
asset.RecordType as RecordType,
null as ChildrenAssets,
0 as IsAlreadyAdded
FROM Asset asset
JOIN Site site ON asset.SiteId = site.Id
LEFT JOIN ServiceAgreementItem sai ON sai.AssetId = asset.Id
Where sai.ServiceAgreementId = {masterAgreementId} AND
site.CompanyId = {clientCompanyId} ");

        return result;
    }

    public async Task<int> GetCompanyIdAsync(int assetId)
    {
        // Returns 0 when the asset id is not found.
        return await Source
            .Where(item => item.Id == assetId)
            .Select(item => item.Site.CompanyId)
            .FirstOrDefaultAsync();
    }

    public async Task<List<Asset>> GetAssetsAsync(int[] assetIds, int companyId)
    {
        // Both filters must hold, so ids that belong to another company are dropped without
        // notice.
        return await _uow.AssetRepository.Source
            .Where(item => assetIds.Contains(item.Id))
            .Where(item => item.Site.CompanyId == companyId)
            .ToListAsync();
    }

    public async Task<int> GetChildrenCountAsync(int assetId)
    {
        // The count of AssetSystems is computed in the query. A missing asset and an asset with no
        // children both return 0.
        return await Source
            .Where(item => item.Id == assetId)
            .Select(item => item.AssetSystems.Count)
            .FirstOrDefaultAsync();
    }
}
