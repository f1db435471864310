/*
 * Declares an internal contract with one step that takes a SyncModuleDescriptor and an optional
 * CancellationToken and returns no data.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    internal interface ISyncCompanyService
    {
        Task SendAddressesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
    }
}
