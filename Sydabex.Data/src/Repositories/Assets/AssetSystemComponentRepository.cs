/*
 * Reads the links between composite assets and their parts, where AssetSystemId holds the parent
 * asset and AssetComponentId the child. Most lookups filter the Entity Framework Source set by
 * arrays of ids, and some narrow the children to Tool or Product records or to one company's
 * sites. The view lookup instead runs raw SQL through the unit of work, writing the id lists into
 * the query text and passing the company as a parameter.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Core.Shared;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Assets;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.Assets;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>AssetSystemComponentRepository</c> models the respository for the Asset System Component entity.
    /// </summary>
    internal sealed class AssetSystemComponentRepository : Repository<AssetSystemComponent>, IAssetSystemComponentRepository
    {
        /// <summary>
        /// Unit of work used only by the raw SQL view query.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public AssetSystemComponentRepository(DatabaseContext context, IUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Children are kept only when their component's site belongs to the company; a null or
        /// empty parent array adds no parent filter, so for example parentAssetIds = [] returns
        /// every parent link of those children.
        /// </summary>
        public async Task<List<AssetSystemComponent>> GetCompositeAssetsAsync(int[] childAssetIds, int companyId, int[] parentAssetIds = null)
        {
            IQueryable<AssetSystemComponent> source = Source.Where(item => childAssetIds.Contains(item.AssetComponentId))
                                                            .Where(item => item.AssetComponent.Site.CompanyId == companyId);
            if (parentAssetIds != null && parentAssetIds.Any())
            {
                source = source.Where(item => parentAssetIds.Contains(item.AssetSystemId));
            }

            return await source.ToListAsync();
        }

        /// <summary>
        /// Matches on the child side only, with no company filter.
        /// </summary>
        public async Task<List<AssetSystemComponent>> GetByChildAssetIdsAsync(int[] assetIds)
        {
            return await Source.Where(item => assetIds.Contains(item.AssetComponentId)).ToListAsync();
        }

        /// <summary>
        /// Matches on the parent side only, with no company filter.
        /// </summary>
        public async Task<List<AssetSystemComponent>> GetByParentAssetIds(int[] assetIds)
        {
            return await Source.Where(item => assetIds.Contains(item.AssetSystemId)).ToListAsync();
        }

        /// <summary>
        /// Only children whose record type is Tool or Product are returned, unlike the array
        /// overload below.
        /// </summary>
        public Task<int[]> GetChildrenIdsAsync(int compositeAssetId)
        {
            return Source.Where(item => item.AssetSystemId == compositeAssetId)
                    .Where(item => item.AssetComponent.RecordType == Core.Lib.Enums.AssetRecordType.Tool || item.AssetComponent.RecordType == Core.Lib.Enums.AssetRecordType.Product)
                    .Select(item => item.AssetComponentId)
                    .ToArrayAsync();
        }

        /// <summary>
        /// Pairs are fetched, then grouped in memory: rows (5,10), (5,11), (7,12) give {5: [10,11],
        /// 7: [12]}; parents with no links get no key.
        /// </summary>
        public async Task<Dictionary<int, int[]>> GetChildrenIdsAsync(int[] parentAssetIds)
        {
            return (await Source.Where(item => parentAssetIds.Contains(item.AssetSystemId)).Select(item => new { item.AssetSystemId, item.AssetComponentId }).ToListAsync())
                .GroupBy(item => item.AssetSystemId).ToDictionary(key=> key.Key, value=> value.Select(item=> item.AssetComponentId).ToArray());
        }

        public async Task<List<ClientAssetView>> GetChildrenAssetViewsAsync(int[] parentAssetIds, int clientCompanyId)
        {
            // Cast to int so AsSqlArray can write them into the IN list.
            var assetRecordTypes = new[] { (int)Core.Lib.Enums.AssetRecordType.Tool, (int)Core.Lib.Enums.AssetRecordType.Product };
            // ChildrenAssets is selected as null and IsAlreadyAdded as 0, so every view column is
            // filled by the query.
            return await _uow.QueryAsync<ClientAssetView>(
$@"SELECT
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
FROM AssetSystemComponent asc
JOIN Asset asset ON asset.Id = asc.AssetComponentId
JOIN Site site ON asset.SiteId = site.Id
WHERE
asset.RecordType IN ({assetRecordTypes.AsSqlArray()}) AND
asc.AssetSystemId IN ({parentAssetIds.AsSqlArray()}) AND
site.CompanyId = @CompanyId",
                new SqliteParameter("CompanyId", clientCompanyId));
        }
    }
}
