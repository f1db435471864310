/*
 * Adds to the base asset standard repository one query that returns specification standard views,
 * taking a standard group id, an array of company ids and an asset id.
 */
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using AssetStandard = MeasurementCommon.Domain.Models.Standards.AssetStandard;

namespace MeasurementCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetStandardRepository : IBaseMeasurementRepository<AssetStandard>
    {
        Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardGroupId, int[] companyIds, int assetId);
    }
}
