/*
 * Declares nine internal send steps for order data. Each takes a SyncModuleDescriptor and an
 * optional CancellationToken and returns a bare Task. By name, they match the nine Add methods of
 * IOrderService one for one.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    internal interface ISyncOrderService
    {
        /// <summary>
        /// The Add methods of IOrderService take explicit token, domain and date arguments. These
        /// steps take only the descriptor, so any such values must come from the descriptor or from
        /// the implementation.
        /// </summary>
        Task SendNewItemPartsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewItemTasksAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewContractsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrdersAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrderTasksAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrderNotesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrderItemsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrderItemFieldAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewOrderItemStatusHistoryAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
    }
}
