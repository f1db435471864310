/*
 * Looks up the initial schedule segment id for one asset within one service schedule through the
 * schedule repository, passing on null when it finds none.
 */
namespace Sydabex.Services.Services.Assets
{
    using System.Threading.Tasks;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Services.Services.Assets.Interfaces;

    internal sealed class AssetServiceScheduleService : IAssetServiceScheduleService
    {
        private readonly IUnitOfWork _uow;

        public AssetServiceScheduleService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<int?> GetAssetInitialScheduleSegmentIdByScheduleAsync(int assetId, int serviceScheduleId)
        {
            return await _uow.AssetServiceScheduleRepository.GetAssetInitialScheduleSegmentIdAsync(assetId, serviceScheduleId);
        }
    }
}
