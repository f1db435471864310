/*
 * Declares four internal send steps for asset data. Each takes a SyncModuleDescriptor and an
 * optional CancellationToken and returns a bare Task. The descriptor is the only per-call input,
 * and the interface is visible only inside its assembly.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    internal interface ISyncAssetService
    {
        Task SendAssetsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendAssetServiceRecordsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendAssetVendorsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendAssetsSystemComponentAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
    }
}
