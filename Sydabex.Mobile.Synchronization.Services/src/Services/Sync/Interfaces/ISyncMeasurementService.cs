/*
 * Declares eleven internal send steps for measurement data, all with the same shape: a
 * SyncModuleDescriptor, an optional CancellationToken and a bare Task result. Nothing in the
 * signatures fixes an order between the steps, so any order between them depends on the caller.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    internal interface ISyncMeasurementService
    {
        Task SendNewMeasurementToolsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementSetsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementFieldsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        /// <summary>
        /// SendNewMeasurementPointAsync has a singular name but the same signature as the plural
        /// steps. Nothing in the signature limits it to one record.
        /// </summary>
        Task SendNewMeasurementPointAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementPointToleranceAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementPointToolRangesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementConditionsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementConditionFactorsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementBatchesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewMeasurementsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
        Task SendNewEmployeeToolSelectionsAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default);
    }
}
