/*
 * Drives the download of twenty-one kinds of asset, tool, service-agreement and standard records
 * from a remote sync API, one kind after another. Sync is the single entry point. For each kind it
 * first sends a progress message through the caller's callback. It then awaits the inherited
 * ExecuteAsync with the descriptor, a fetch delegate that calls the matching service method, and
 * two flags that SyncExtension looks up by route key. The unit of work and queue manager go to the
 * base class at construction and are not touched here. Each step is awaited before the next
 * begins, so the kinds are handled strictly in the order written.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Agreements;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Sites;
using ToolPreference = Sydabex.Mobile.Synchronization.Domain.Models.Assets.ToolPreference;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Implements ISyncModule only through Sync. All persistence and queueing behaviour sits in
    /// BaseSyncModule, so this class does little more than list the record kinds, their fetch calls
    /// and their route keys.
    /// </summary>
    internal sealed class AssetModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// Used by a single step, AssetStandards; every other kind is fetched through
        /// _assetService.
        /// </summary>
        private readonly IStandardService _standardService;
        /// <summary>
        /// Supplies the fetch call for twenty of the twenty-one kinds, each method taking the same
        /// request, token, domain and cancellation arguments.
        /// </summary>
        private readonly IAssetService _assetService;

        /// <summary>
        /// The unit of work and queue manager are not stored here; they go straight to the base
        /// constructor, which ExecuteAsync relies on.
        /// </summary>
        public AssetModule(
            IStandardService standardService,
            IAssetService assetService,
            ISyncUnitOfWork uow,
            ISynchronizationQueueManager syncService) : base(uow, syncService)
        {
            // No null checks are made, so a null service only surfaces when its first fetch
            // delegate runs inside Sync.
            _assetService = assetService;
            _standardService = standardService;
        }

        /// <summary>
        /// onSyncing must not be null: it is invoked with Invoke before any step, which throws on a
        /// null delegate. cancellationToken is passed unchanged to every ExecuteAsync call; Sync
        /// itself never checks it between steps. An exception from any awaited step leaves Sync at
        /// that point, and the later kinds are not attempted.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            // Each progress message goes out before its step starts, so the last message seen
            // names the kind that was running when a failure or cancellation stopped Sync.
            onSyncing.Invoke("Downloading SopTypes...");

            #region SopTypes

            // The first type argument is the domain model from the Domain.Models namespaces and
            // the second is the response type from Sync.Models.Responses. The delegate receives
            // its request and token from ExecuteAsync, and takes the auth token and domain from
            // the descriptor it captures. The same route string is used for both flags, so the two
            // keys must be kept in step when a route is renamed.
            await ExecuteAsync<SopType, SopTypeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetSopTypesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/SopTypes"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/SopTypes"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Sops follow SopTypes; as with every step, the order here is the order of the awaits
            // below.
            onSyncing.Invoke("Downloading Sops...");

            #region Sops

            // Same shape as SopTypes; only the fetch method, type pair and route key change.
            // Copying this block is the pattern for adding a further record kind.
            await ExecuteAsync<Sop, SopResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetSopsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/Sops"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/Sops"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Asset pools are fetched before assets, in keeping with the sequence fixed by the
            // awaits.
            onSyncing.Invoke("Downloading AssetPools...");

            #region AssetPools
            
            // The fetch delegate keeps the cancellation token ExecuteAsync hands it rather than
            // the outer one, so any token ExecuteAsync derives is the one the HTTP call sees.
            await ExecuteAsync<AssetPool, AssetPoolResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _assetService.GetAssetPoolsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetPools"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetPools"),
                cancellationToken: cancellationToken
             );

            #endregion

            // Assets come after their pools and before every per-asset kind (employees, vendors,
            // system components, service records, attributes, areas).
            onSyncing.Invoke("Downloading Assets...");

            #region Assets
            // The route key here is written in lower case, unlike most keys in this method. It is
            // passed to SyncExtension exactly as written, so its lookup sees this spelling.
            await ExecuteAsync<Asset, AssetResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/assets"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/assets"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Links between assets and employees are fetched once assets have been processed.
            onSyncing.Invoke("Downloading AssetEmployees...");

            #region AssetEmployees

            // Route key and service method both use the plural AssetEmployees name.
            await ExecuteAsync<AssetEmployee, AssetEmployeeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetEmployeesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetEmployees"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetEmployees"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Asset vendors are fetched after asset employees and before the agreement kinds.
            onSyncing.Invoke("Downloading AssetVendors...");

            #region AssetVendors

            // Same shape as the other asset steps, keyed by the AssetVendors route.
            await ExecuteAsync<AssetVendor, AssetVendorResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetVendorsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetVendors"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetVendors"),
                cancellationToken: cancellationToken
            );

            #endregion

            // The progress text says ServiceAgreements while the route key is api/sync/Agreements;
            // the key, not the message, drives the flag lookups.
            onSyncing.Invoke("Downloading ServiceAgreements...");

            #region ServiceAgres

            // ServiceAgreement and ServiceAgreementResponse come from the imported Agreements
            // response namespace and the domain models.
            await ExecuteAsync<ServiceAgreement, ServiceAgreementResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _assetService.GetServiceAgreementsAsync(request, descriptor.Token, descriptor.Domain, token),
               needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/Agreements"),
               participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/Agreements"),
               cancellationToken: cancellationToken
            );

            #endregion

            // Agreement items are fetched only after their agreements have been handled.
            onSyncing.Invoke("Downloading ServiceAgreementItems...");

            #region ServiceAgreItems
            // Route key api/sync/AgreementItems drops the Service prefix that the type and method
            // names carry.
            await ExecuteAsync<ServiceAgreementItem, ServiceAgreementItemResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _assetService.GetServiceAgreementItemsAsync(request, descriptor.Token, descriptor.Domain,
                       token),
               needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AgreementItems"),
               participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AgreementItems"),
               cancellationToken: cancellationToken
            );

            #endregion

            // Agreement options come last of the three agreement kinds.
            onSyncing.Invoke("Downloading ServiceAgreementOptions...");

            #region ServiceAgreOptions

            // Route key api/sync/AgreementOptions likewise omits the Service prefix.
            await ExecuteAsync<ServiceAgreementOption, ServiceAgreementOptionResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetServiceAgreementOptionsAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AgreementOptions"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AgreementOptions"),
                cancellationToken: cancellationToken
            );

            #endregion

            // The message and the service method use the singular AssetSystemComponent, while the
            // route key and response type use the plural.
            onSyncing.Invoke("Downloading AssetSystemComponent...");

            #region AssetSystemComponents

            // Flags are keyed by api/sync/AssetSystemComponents, the plural form.
            await ExecuteAsync<AssetSystemComponent, AssetSystemComponentResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetSystemComponentAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetSystemComponents"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetSystemComponents"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Tools start the tool group, which runs ahead of tool ranges, error corrections,
            // service records, attributes and preferences.
            onSyncing.Invoke("Downloading Tools...");

            #region Tools
            // Same shape as the asset steps, but it serves the tool kinds.
            await ExecuteAsync<Tool, ToolResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolsAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/Tools"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/Tools"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Tool ranges follow tools in the await order.
            onSyncing.Invoke("Downloading ToolRanges...");

            #region ToolRanges

            // Keyed by api/sync/ToolRanges for both flags.
            await ExecuteAsync<ToolRange, ToolRangeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolRangesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolRanges"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolRanges"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Error corrections for tools are fetched after ranges.
            onSyncing.Invoke("Downloading ToolErrorCorrections...");

            #region ToolErrorCorrections

            // Keyed by api/sync/ToolErrorCorrections for both flags.
            await ExecuteAsync<ToolErrorCorrection, ToolErrorCorrectionResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolErrorCorrectionsAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolErrorCorrections"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolErrorCorrections"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Asset service records are fetched here, well after assets themselves.
            onSyncing.Invoke("Downloading AssetServiceRecords...");

            #region AssetServiceRecords

            // The route key is entirely lower case, like the assets key. It is passed as written
            // to SyncExtension.
            await ExecuteAsync<AssetServiceRecord, AssetServiceRecordResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetServiceRecordsAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/assetservicerecords"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/assetservicerecords"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Tool service records follow the asset service records.
            onSyncing.Invoke("Downloading ToolServiceRecords...");

            #region ToolServiceRecords
            // Keyed by api/sync/ToolServiceRecords, in mixed case.
            await ExecuteAsync<ToolServiceRecord, ToolServiceRecordResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolServiceRecordsAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolServiceRecords"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolServiceRecords"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Standards are the one kind fetched through the standard service instead of the asset
            // service.
            onSyncing.Invoke("Downloading AssetStandards...");

            #region AssetStandards

            // Swapping _standardService for _assetService here would need a matching
            // GetAssetStandardsAsync on IAssetService; the delegate signature is otherwise
            // identical.
            await ExecuteAsync<AssetStandard, AssetStandardResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _standardService.GetAssetStandardsAsync(request, descriptor.Token, descriptor.Domain, token),
               needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetStandards"),
               participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetStandards"),
               cancellationToken: cancellationToken
            );

            #endregion

            // Asset attributes are fetched after standards.
            onSyncing.Invoke("Downloading AssetAttributes...");

            #region AssetAttributes

            // Keyed by api/sync/AssetAttributes.
            await ExecuteAsync<AssetAttribute, AssetAttributeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetAssetAttributesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetAttributes"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetAttributes"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Tool attributes follow asset attributes.
            onSyncing.Invoke("Downloading ToolAttributes...");

            #region ToolAttributes

            // Keyed by api/sync/ToolAttributes.
            await ExecuteAsync<ToolAttribute, ToolAttributeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolAttributesAsync(request, descriptor.Token, descriptor.Domain, token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolAttributes"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolAttributes"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Tool range attributes follow tool attributes.
            onSyncing.Invoke("Downloading ToolRangeAttributes...");

            #region ToolRangeAttributes

            // Keyed by api/sync/ToolRangeAttributes.
            await ExecuteAsync<ToolRangeAttribute, ToolRangeAttributeResponse>(
                descriptor,
                async (SyncRequest request, CancellationToken token) =>
                    await _assetService.GetToolRangeAttributesAsync(request, descriptor.Token, descriptor.Domain,
                        token),
                needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolRangeAttributes"),
                participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolRangeAttributes"),
                cancellationToken: cancellationToken
            );

            #endregion

            // Asset areas are the second-to-last kind; the message text contains a space that the
            // type name does not.
            onSyncing.Invoke("Downloading Asset Areas...");

            #region Asset Areas

            // Keyed by api/sync/AssetAreas.
            await ExecuteAsync<AssetArea, AssetAreaResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _assetService.GetAssetAreasAsync(request, descriptor.Token, descriptor.Domain, token),
               needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/AssetAreas"),
               participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/AssetAreas"),
               cancellationToken: cancellationToken
            );

            #endregion

            // Tool preferences end the sequence; once this await completes, Sync returns.
            onSyncing.Invoke("Downloading Tool Preferences...");

            #region Tool Preferences

            // ToolPreference resolves through the using alias to the domain model in
            // Domain.Models.Assets, not to any same-named type in the other imported namespaces.
            await ExecuteAsync<ToolPreference, ToolPreferenceResponse>(
               descriptor,
               async (SyncRequest request, CancellationToken token) =>
                   await _assetService.GetToolPreferencesAsync(request, descriptor.Token, descriptor.Domain, token),
               needRequestDataSeparately: SyncExtension.NeedRequestDataSeparately("api/sync/ToolPreferences"),
               participateInInternalSync: SyncExtension.ParticipateInInternalSync("api/sync/ToolPreferences"),
               cancellationToken: cancellationToken
            );

            #endregion
        }
    }
}
