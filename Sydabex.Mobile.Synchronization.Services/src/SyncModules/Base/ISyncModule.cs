/*
 * Defines two module contracts: an internal sync driven by a descriptor and a public download of
 * offline order numbers, both reporting progress as text through a callback.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules.Base
{
    internal interface ISyncModule
    {
        Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface ISyncOrderNumbersModule
    {
        Task DownloadOfflineOrderNumbersAsync(RequestOfflineNumbersDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default(CancellationToken));
    }
}
