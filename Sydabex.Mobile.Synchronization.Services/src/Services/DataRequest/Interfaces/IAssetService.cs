/*
 * Declares asset-side calls that send lists of put models and request lists of response models.
 * Four Add methods take a list of items, a token, a domain, a nullable lastSyncOnUtc and a
 * DateTime sessionId, and resolve to a list of NewItem. The Get methods all take a SyncRequest
 * body, a token and a domain, and resolve to a RestResponse that wraps a list of response models.
 * UpdateAssetVendorAsync takes no body and resolves with no value. Every member is asynchronous
 * and accepts an optional cancellation token.
 */
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Put.Assets;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Sites;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    /// <summary>
    /// Any implementation must supply all 26 members, so adding a member here breaks each
    /// implementer until it adds the member too.
    /// </summary>
    public interface IAssetService
    {
        /// <summary>
        /// The Add methods return the NewItem list itself rather than a RestResponse, so a caller
        /// gets no wrapper to inspect. lastSyncOnUtc may be null, while sessionId is a non-nullable
        /// DateTime.
        /// </summary>
        Task<List<NewItem>> AddAssetsAsync(List<Asset> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddAssetServiceRecordsAsync(List<AssetServiceRecord> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddAssetVendorsAsync(List<AssetVendor> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        Task<List<NewItem>> AddAssetsSystemComponentAsync(List<AssetSystemComponent> items, string token, string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Every Get method takes its arguments in the same order: the request body, then the
        /// token, then the domain. Token and domain are both strings, so the compiler will not
        /// catch them if they are passed in swapped order.
        /// </summary>
        Task<RestResponse<List<AssetAttributeResponse>>> GetAssetAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolAttributeResponse>>> GetToolAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<SopResponse>>> GetSopsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<SopTypeResponse>>> GetSopTypesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetPoolResponse>>> GetAssetPoolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetResponse>>> GetAssetsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetServiceRecordResponse>>> GetAssetServiceRecordsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetSystemComponentResponse>>> GetAssetSystemComponentAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolResponse>>> GetToolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolServiceRecordResponse>>> GetToolServiceRecordsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolRangeResponse>>> GetToolRangesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolErrorCorrectionResponse>>> GetToolErrorCorrectionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetEmployeeResponse>>> GetAssetEmployeesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetVendorResponse>>> GetAssetVendorsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetAreaResponse>>> GetAssetAreasAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolPreferenceResponse>>> GetToolPreferencesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// Unlike the Get methods, this takes a startSyncDate instead of a SyncRequest body and
        /// completes with no result. A caller therefore learns only whether it completed, faulted
        /// or was cancelled.
        /// </summary>
        Task UpdateAssetVendorAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default);
        /// <summary>
        /// The three agreement methods name the Sydabex.Sync.Models.Responses.Agreements namespace
        /// in full because the file has no using directive for it. They otherwise keep the same
        /// order of body, token and domain.
        /// </summary>
        Task<RestResponse<List<Sydabex.Sync.Models.Responses.Agreements.ServiceAgreementResponse>>> GetServiceAgreementsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<Sydabex.Sync.Models.Responses.Agreements.ServiceAgreementItemResponse>>> GetServiceAgreementItemsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<Sydabex.Sync.Models.Responses.Agreements.ServiceAgreementOptionResponse>>> GetServiceAgreementOptionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AssetServiceForecastResponse>>> GetAssetServiceForecastsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolRangeAttributeResponse>>> GetToolRangeAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
