/*
 * Retrieves schedule-related sync data. Each method hands the token to the injected IRestService,
 * appends a fixed /api/sync path to the base URL composed from the domain, and POSTs the
 * SyncRequest body as application/json. None of these methods takes a cancellation token; each
 * passes default(CancellationToken) instead. The typed responses are returned unchecked, for
 * callers to inspect.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Schedules;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class ScheduleService : IScheduleService
    {
        /// <summary>
        /// Shared by every method; the token is set on it immediately before each POST.
        /// </summary>
        private readonly IRestService _restService;

        public ScheduleService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<RestResponse<List<ServiceScheduleResponse>>> GetServiceSchedulesAsync(SyncRequest body,
            string token,
            string domain)
        {
            // Must precede PostAsync so the request is made after this call's token has been
            // handed over.
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/Schedules";

            // default(CancellationToken) equals CancellationToken.None, which can never be
            // cancelled, so a caller has no way to abort this request.
            return await _restService.PostAsync<List<ServiceScheduleResponse>>(url, body, "application/json", default(CancellationToken));
        }

        public async Task<RestResponse<List<ServiceScheduleSegmentResponse>>> GetServiceScheduleSegmentsAsync(
            SyncRequest body,
            string token, string domain)
        {
            _restService.AddToken(token);
            // Segments use the same uncancellable POST, with a different path and element type.
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ScheduleSegments";

            return await _restService.PostAsync<List<ServiceScheduleSegmentResponse>>(url, body, "application/json", default(CancellationToken));
        }

        public async Task<RestResponse<List<AssetServiceScheduleResponse>>> GetAssetServiceSchedulesAsync(SyncRequest body,
            string token,
            string domain)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/AssetSchedules";
            // No blank line here, but the flow matches the other schedule calls: token, URL, then
            // the POST.
            return await _restService.PostAsync<List<AssetServiceScheduleResponse>>(url, body, "application/json", default(CancellationToken));
        }

        public async Task<RestResponse<List<ServiceScheduleOptionResponse>>> GetServiceScheduleOptionsAsync(
            SyncRequest body, string token,
            string domain)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ScheduleOptions";

            // Options are returned as a list of ServiceScheduleOptionResponse, without a status
            // check.
            return await _restService.PostAsync<List<ServiceScheduleOptionResponse>>(url, body, "application/json", default(CancellationToken));
        }

        public async Task<RestResponse<List<SegmentEmployeeResponse>>> GetSegmentEmployeesAsync(SyncRequest body,
            string token, string domain)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/SegmentEmployees";

            // Segment employees come from the same base URL; only the path and the element type
            // differ.
            return await _restService.PostAsync<List<SegmentEmployeeResponse>>(url, body, "application/json", default(CancellationToken));
        }

        public async Task<RestResponse<List<ScheduleCategoryResponse>>> GetScheduleCategoriesAsync(SyncRequest body,
            string token, string domain)
        {
            _restService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/ScheduleCategories";

            // Categories complete the set, and this call also cannot be cancelled.
            return await _restService.PostAsync<List<ScheduleCategoryResponse>>(url, body, "application/json", default(CancellationToken));
        }
    }
}
