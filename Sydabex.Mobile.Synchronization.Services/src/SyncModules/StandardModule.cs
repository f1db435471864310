/*
 * Downloads five kinds of standards data one after another: standard groups, standards,
 * specifications, specification tolerances and product standards. Each step goes to the inherited
 * ExecuteAsync with a domain model type, a response type and a fetch delegate. The delegate calls
 * the matching standard service method with the descriptor's Token and Domain. Two settings built
 * from that step's endpoint path are passed as well. Each step is awaited before the next starts,
 * so an exception in one step ends the method and the later steps never run.
 */
namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    using Base;
    using Descriptors;
    using Extensions;
    using Queuing;
    using Sydabex.Mobile.Synchronization.Domain.Models.Standards;
    using Sydabex.Sync.Models.Responses.Standards;
    using Services.DataRequest.Interfaces;
    using Services.DataRequest.Models;
    using Storage.Persistance.Uow;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    internal class StandardModule : BaseSyncModule, ISyncModule
    {
        private readonly IStandardService _standardService;

        public StandardModule(IStandardService standardService,
                              ISyncUnitOfWork uow,
                              ISynchronizationQueueManager syncService)
            : base(uow, syncService)
        {
            _standardService = standardService;
        }

        /// <summary>
        /// onSyncing is invoked without a null check before every step, so it must not be null; it
        /// receives five progress messages, one per entity kind.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing.Invoke("Downloading StandardGroups...");
            // The first generic argument is the model from Domain.Models.Standards and the second
            // the matching type from Sync.Models.Responses.Standards; the pair must agree with
            // what the service method in the delegate returns.
            await ExecuteAsync<StandardGroup, StandardGroupResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                {
                    // The delegate uses the token that ExecuteAsync passes into it, not the outer
                    // cancellationToken, and reads Token and Domain from the captured descriptor
                    // on each call.
                    return await _standardService.GetStandardGroupsAsync(request, descriptor.Token, descriptor.Domain, token);
                },
                SyncExtension.NeedRequestDataSeparately("api/sync/StandardGroups"),
                SyncExtension.ParticipateInInternalSync("api/sync/StandardGroups"),
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading Standards...");
            await ExecuteAsync<Standard, StandardResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                {
                    return await _standardService.GetStandardsAsync(request, descriptor.Token, descriptor.Domain, token);
                },
                SyncExtension.NeedRequestDataSeparately("api/sync/Standards"),
                SyncExtension.ParticipateInInternalSync("api/sync/Standards"),
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading Specifications...");
            await ExecuteAsync<Specification, SpecificationResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                {
                    return await _standardService.GetSpecificationsAsync(request, descriptor.Token, descriptor.Domain, token);
                },
                SyncExtension.NeedRequestDataSeparately("api/sync/Specifications"),
                SyncExtension.ParticipateInInternalSync("api/sync/Specifications"),
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading SpecificationTolerances...");
            await ExecuteAsync<SpecificationTolerance, SpecificationToleranceResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                {
                    return await _standardService.GetSpecificationToleranceAsync(request, descriptor.Token, descriptor.Domain, token);
                },
                SyncExtension.NeedRequestDataSeparately("api/sync/SpecificationTolerances"),
                SyncExtension.ParticipateInInternalSync("api/sync/SpecificationTolerances"),
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading ProductStandards...");
            // Product standards are requested last, only after the four other kinds have finished.
            await ExecuteAsync<ProductStandard, ProductStandardResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                {
                    return await _standardService.GetProductStandardsAsync(request, descriptor.Token, descriptor.Domain, token);
                },
                SyncExtension.NeedRequestDataSeparately("api/sync/ProductStandards"),
                SyncExtension.ParticipateInInternalSync("api/sync/ProductStandards"),
                cancellationToken: cancellationToken);
        }
    }
}
