using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asset = MeasurementCommon.Domain.Models.Assets.Asset;

namespace MeasurementCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetRepository : IBaseMeasurementRepository<Asset>
    {
        /// <summary>
        /// Each identifier is passed both as given and trimmed, so either form can match within
        /// companyId.
        /// </summary>
        Task<List<int>> SearchAssetIdsAsync(
                   int companyId, string serialNumber, string trimmedSerialNumber,
                   string assetTag, string trimmedAssetTag, string equipmentId, string trimmedEquipmentId
          );
        /// <summary>
        /// Gets the asset id with the given service order item id.
        /// Returns 0 if not and asset with the given service order item id.
        /// </summary>
        Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId);
    }
}
