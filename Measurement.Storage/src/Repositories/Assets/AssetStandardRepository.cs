/*
 * Queries the standards linked to an asset and reports each standard's id with its number of
 * specifications.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Assets
{
    public class AssetStandardRepository : BaseMeasurementRepository<AssetStandard>, IAssetStandardRepository
    {
        public AssetStandardRepository(MeasurementDbContext context) : base(context)
        {
        }
        /// <summary>
        /// The specification count is part of the projection, so it is computed in the database
        /// query rather than by loading the specifications.
        /// </summary>
        public async Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardGroupId, int[] companyIds, int assetId)
        {
            var assetStandardQuery = GetAssetStandardQuery(standardGroupId, companyIds, assetId);

            return await assetStandardQuery
                .Select(item => new SpecificationStandardView
                {
                    SpecificationsCount = item.Standard.Specifications.Count,
                    StandardId = item.StandardId
                })
                .ToListAsync();
        }
        /// <summary>
        /// Keeps the asset's standards in the given standard group whose group is owned by one of
        /// companyIds or by company 1. An empty companyIds array therefore still matches groups
        /// owned by company 1.
        /// </summary>
        private IQueryable<AssetStandard> GetAssetStandardQuery(int standardGroupId, int[] companyIds, int assetId)
        {
            return Source
                .Where(item => item.AssetId == assetId)
                .Where(item => item.Standard.StandardGroupId == standardGroupId)
                .Where(item => companyIds.Contains(item.Standard.StandardGroup.CompanyId) || item.Standard.StandardGroup.CompanyId == 1);
        }
    }
}
