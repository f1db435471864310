using System.Threading.Tasks;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Assets;
using Sydabex.Services.Descriptors.Assets;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    /// <summary>
    /// Updates single fields on an asset service record and starts its next service.
    /// </summary>
    public interface IAssetServiceRecordService
    {
        Task UpdateSerialNumberChangeAsync(int assetServiceRecordId, string serialNumberChange);

        Task UpdateCertificateNumberAsync(int assetServiceRecordId, string certificateNumber);

        Task UpdateAssetTagChangeAsync(int assetServiceRecordId, string assetTagChange);

        Task UpdateAssetUserChangeAsync(int assetServiceRecordId, string assetUserChange);

        /// <summary>
        /// Certificate data for one asset service record.
        /// </summary>
        Task<AssetServiceRecordCertificateView> GetAssetServiceRecordCertificateViewAsync(int assetServiceRecordId);

        /// <summary>
        /// Launches the next service process.
        /// Pushes the service due date forward and set the next service date on asset service record.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        Task<AssetServiceRecord> UpdateNextServiceAsync(AssetNextServiceDescriptor descriptor);
    }
}
