using System.Threading.Tasks;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    /// <summary>
    /// Looks up the first schedule segment of an asset within a given schedule.
    /// </summary>
    public interface IAssetServiceScheduleService
    {
        /// <summary>
        /// Gets the asset schedule segment identifier by schedule.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="serviceScheduleId">The service schedule identifier.</param>
        Task<int?> GetAssetInitialScheduleSegmentIdByScheduleAsync(int assetId, int serviceScheduleId);
    }
}
