/*
 * Finds the station id for an asset; the result is nullable.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    public interface IStationService
    {
        Task<int?> GetStationIdByAssetAsync(int assetId);
    }
}
