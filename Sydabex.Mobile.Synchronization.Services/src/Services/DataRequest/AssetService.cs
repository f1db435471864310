/*
 * Moves asset-related sync data between the device and the server, all through the RestService
 * instance handed to the base class. Upload methods wrap the caller's items in a PutModel with the
 * last sync time and session id, then pass it to AddItemsAsync with a relative route. Download
 * methods set the token, build an absolute URL from the domain, and POST the SyncRequest body.
 * UpdateAssetVendorAsync is the one method that reads and writes local storage. It sends dirty
 * vendor records, checks the status, clears their dirty flags, and commits, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Put.Assets;
using Sydabex.Sync.Models.Responses.Agreements;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Sites;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Uploads local asset data and downloads sync data for assets, tools, procedures, vendors,
    /// service records, forecasts and agreements. Download methods return the raw response and
    /// leave status checks to the caller.
    /// </summary>
    internal sealed class AssetService : HttpBaseService, IAssetService
    {
        /// <summary>
        /// Used only by UpdateAssetVendorAsync, which reads dirty vendors, clears their flags and
        /// commits through this unit of work.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;

        /// <summary>
        /// The rest service goes to HttpBaseService and is reached afterwards through its
        /// RestService member. Every method in this class shares that instance.
        /// </summary>
        public AssetService(IRestService restService, ISyncUnitOfWork uow) : base(restService)
        {
            _uow = uow;
        }

        /// <summary>
        /// Uploads assets together with the last sync time and session id; the returned list
        /// describes the items the server created.
        /// </summary>
        public async Task<List<NewItem>> AddAssetsAsync(List<Asset> items, string token, string domain,
            DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            // A null lastSyncOnUtc is passed through as is, so the first upload of a device
            // carries no previous sync time.
            var putModel = new PutModel<Asset> (lastSyncOnUtc, items, sessionId);
            // The route has no leading slash because AddItemsAsync receives a relative route and
            // works out the domain itself. The Get methods instead append a slash-prefixed path to
            // ComposeBaseUrl.
            return await AddItemsAsync(putModel, token, domain, "api/sync/assets", cancellationToken);
        }

        /// <summary>
        /// The fully qualified type separates the upload model from the response model of the same
        /// name.
        /// </summary>
        public async Task<List<NewItem>> AddAssetServiceRecordsAsync(List<Sydabex.Sync.Models.Put.Assets.AssetServiceRecord> items, string token, string domain,
            DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var putModel = new PutModel<Sydabex.Sync.Models.Put.Assets.AssetServiceRecord>(lastSyncOnUtc, items, sessionId);
            // Same lower-case route as GetAssetServiceRecordsAsync. The upload sends a PutModel,
            // while the download sends a SyncRequest.
            return await AddItemsAsync(putModel, token, domain, "api/sync/assetservicerecords", cancellationToken);
        }

        public async Task<List<NewItem>> AddAssetsSystemComponentAsync(List<AssetSystemComponent> items, string token,
            string domain, DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var putModel = new PutModel<AssetSystemComponent>(lastSyncOnUtc, items, sessionId);
            // The method name is singular but the route is plural. The route must stay equal to
            // the one in GetAssetSystemComponentAsync, which addresses the same resource.
            return await AddItemsAsync(putModel, token, domain, "api/sync/AssetSystemComponents", cancellationToken);
        }

        public async Task<List<NewItem>> AddAssetVendorsAsync(List<AssetVendor> items, string token, string domain,
            DateTime? lastSyncOnUtc, DateTime sessionId, CancellationToken cancellationToken = default)
        {
            var putModel = new PutModel<AssetVendor>(lastSyncOnUtc, items, sessionId);
            // This route takes new vendors as a PutModel. Edited vendors marked dirty go through
            // UpdateAssetVendorAsync to a separate forms route instead.
            return await AddItemsAsync(putModel, token, domain, "api/sync/AssetVendors", cancellationToken);
        }

        /// <summary>
        /// Each download posts the same SyncRequest body to its own endpoint and returns the
        /// response unchecked; the caller must test the status before reading Data.
        /// </summary>
        public async Task<RestResponse<List<AssetAttributeResponse>>> GetAssetAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            // The token is set again before each request because it arrives per call, and the
            // RestService instance is shared with every other method here.
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetAttributes";
            // The body goes out unchanged as JSON. Passing the cancellation token by name keeps it
            // from binding to any optional parameter of PostAsync that comes before it.
            return await RestService.PostAsync<List<AssetAttributeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolAttributeResponse>>> GetToolAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolAttributes";
            return await RestService.PostAsync<List<ToolAttributeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolRangeAttributeResponse>>> GetToolRangeAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolRangeAttributes";
            return await RestService.PostAsync<List<ToolRangeAttributeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<SopResponse>>> GetSopsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Sops";
            return await RestService.PostAsync<List<SopResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<SopTypeResponse>>> GetSopTypesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/SopTypes";
            return await RestService.PostAsync<List<SopTypeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetPoolResponse>>> GetAssetPoolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetPools";
            return await RestService.PostAsync<List<AssetPoolResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetResponse>>> GetAssetsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/assets";
            // Same route as AddAssetsAsync. Here the body is a SyncRequest and the result is a
            // list of AssetResponse.
            return await RestService.PostAsync<List<AssetResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetEmployeeResponse>>> GetAssetEmployeesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetEmployees";
            return await RestService.PostAsync<List<AssetEmployeeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetVendorResponse>>> GetAssetVendorsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetVendors";
            // Reads the same AssetVendors route that AddAssetVendorsAsync uploads to, not the
            // AssetVendorForms route used by UpdateAssetVendorAsync.
            return await RestService.PostAsync<List<AssetVendorResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetSystemComponentResponse>>> GetAssetSystemComponentAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetSystemComponents";
            // The method name is singular, but the route and the returned list cover all system
            // components matching the request.
            return await RestService.PostAsync<List<AssetSystemComponentResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetServiceRecordResponse>>> GetAssetServiceRecordsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/assetservicerecords";
            // Pairs with AddAssetServiceRecordsAsync. Any call site that works through the
            // RestService must use the response model from the Responses namespace, not the upload
            // model of the same name.
            return await RestService.PostAsync<List<AssetServiceRecordResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolResponse>>> GetToolsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Tools";
            // Tool data has download routes only in this class. Tools, tool ranges, preferences,
            // service records and error corrections have no matching upload method here.
            return await RestService.PostAsync<List<ToolResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolServiceRecordResponse>>> GetToolServiceRecordsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolServiceRecords";
            // Lists the service records of tools, which come from a route separate from the asset
            // service records route.
            return await RestService.PostAsync<List<ToolServiceRecordResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolErrorCorrectionResponse>>> GetToolErrorCorrectionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolErrorCorrections";
            return await RestService.PostAsync<List<ToolErrorCorrectionResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetAreaResponse>>> GetAssetAreasAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetAreas";
            return await RestService.PostAsync<List<AssetAreaResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolPreferenceResponse>>> GetToolPreferencesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolPreferences";
            return await RestService.PostAsync<List<ToolPreferenceResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ToolRangeResponse>>> GetToolRangesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ToolRanges";
            return await RestService.PostAsync<List<ToolRangeResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Sends every dirty local vendor record in one request, then clears their dirty flags.
        /// </summary>
        public async Task UpdateAssetVendorAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default)
        {
            // Nothing is sent when no record is dirty, so a sync with no vendor changes makes no
            // request.
            var assetVendors = await _uow.AssetVendorRepository.GetDirtyAsync();
            // A null result from GetDirtyAsync would throw here. The method relies on the
            // repository returning an empty sequence when nothing is dirty.
            if(!assetVendors.Any())
            {
                // Returning at this point also skips FinishDirtyAsync and CompleteAsync, so the
                // unit of work is left untouched.
                return;
            }

            // The token is set only after the empty check, so a run with nothing to send changes
            // nothing on the shared RestService.
            RestService.AddToken(token);
            // The endpoint differs from the one used by AddAssetVendorsAsync and expects the post
            // model, not the put model.
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetVendorForms";
            // Records are mapped to the post model and wrapped as an object with an items
            // property, which is the shape this endpoint receives.
            var items = assetVendors.Select(os => SydabexMapper.Map<Sydabex.Sync.Models.Post.Assets.AssetVendor>(os)).ToList();
            // The body is read as a plain string and never used. Only the status code decides
            // whether the flags are cleared.
            var response = await RestService.PostAsync<string>(url, 
                content: new { items }, contentType: "application/json", 
                cancellationToken: cancellationToken);
            // Throws before the flags are cleared, so a failed upload leaves the records dirty and
            // they are sent again next sync.
            response.CheckIsSuccessStatusCode();

            // Only the ids read at the start are cleared; a record that turns dirty after the read
            // but before this point may lose its flag, depending on how FinishDirtyAsync matches
            // rows.
            await _uow.AssetVendorRepository.FinishDirtyAsync(assetVendors.SelectIds());
            // The flag changes are persisted only here; if this fails, the server already holds
            // the data and the records are sent again next time.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Agreement, item and option downloads use separate endpoints, so the caller decides in
        /// which order they are stored.
        /// </summary>
        public async Task<RestResponse<List<ServiceAgreementResponse>>> GetServiceAgreementsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Agreements";
            // Agreements, their items and their options come from three routes with the same
            // SyncRequest body. A caller that stores items before their agreements must not depend
            // on the agreements already being present.
            return await RestService.PostAsync<List<ServiceAgreementResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceAgreementItemResponse>>> GetServiceAgreementItemsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AgreementItems";
            // Items are downloaded here. Local agreement items are uploaded through the mapping of
            // Domain.Models.Price.ServiceAgreementItem to the post model, whose Conflicted member
            // is left unmapped.
            return await RestService.PostAsync<List<ServiceAgreementItemResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceAgreementOptionResponse>>> GetServiceAgreementOptionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AgreementOptions";
            // Options have only a download route in this class, so they are never sent from the
            // device through this service.
            return await RestService.PostAsync<List<ServiceAgreementOptionResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<AssetServiceForecastResponse>>> GetAssetServiceForecastsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/AssetServiceForecasts";
            // Forecasts are download-only here. No Add or Update method sends them, so local
            // changes to them are never uploaded through this class.
            return await RestService.PostAsync<List<AssetServiceForecastResponse>>(url, content: body, contentType: "application/json", cancellationToken: cancellationToken);
        }
    }
}
