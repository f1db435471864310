/*
 * Returns the station id for an asset, or null, by passing the asset id to the asset repository.
 */
namespace Sydabex.Services.Services.Assets
{
    using System.Threading.Tasks;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Services.Services.Assets.Interfaces;

    internal class StationService : IStationService
    {
        private readonly IUnitOfWork _uow;

        public StationService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<int?> GetStationIdByAssetAsync(int assetId)
        {
            return await _uow.AssetRepository.GetStationIdByAssetAsync(assetId);
        }
    }
}
