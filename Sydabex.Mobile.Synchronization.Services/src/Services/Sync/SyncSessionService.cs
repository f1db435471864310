/*
 * Wraps the sync-session endpoints of a REST backend: each method attaches the caller's token to
 * the shared rest service, builds a URL from the currently selected domain, sends one request and
 * checks the response status before finishing. Start, active-status update and stop all post the
 * same session id and employee id body shape, with stop adding a status.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Views;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    public class SyncSessionService : ISyncSessionService
    {
        private readonly IRestService _restService;

        public SyncSessionService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<SyncSessionView> GetSyncSessionsCountAsync(int employeeId, string token)
        {
            // The token is set on the shared rest service before each request, because every
            // method receives its token per call.
            _restService.AddToken(token);
            // The base URL is composed from Settings.SelectedDomain when the call runs, so for
            // employeeId 42 the path ends in /api/sync/Sessions?employeeid=42.
            var url = $"{UrlUtils.ComposeBaseUrl(Settings.SelectedDomain)}/{"api/sync/Sessions"}?employeeid={employeeId}";
            var response = await _restService.GetAsync<SyncSessionView>(url);
            response.CheckIsSuccessStatusCode();

            // Data is read only after the status check has run.
            return response.Data;
        }

        public async Task UpdateSessionsStatusAsync(DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(Settings.SelectedDomain)}/api/sync/Sessions/Active";
            // The "s" format renders the DateTime as yyyy-MM-ddTHH:mm:ss, with no offset or
            // fractional seconds, so the session id is sent at one-second precision.
            var body = new { sessionId = sessionId.ToString("s"), employeeId = employeeId };
            var response = await _restService.PostAsync<string>(
                url,
                content: body,
                contentType: "application/json",
                cancellationToken: cancellationToken);

            response.CheckIsSuccessStatusCode();
        }

        public async Task StartSyncSessionAsync(DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(Settings.SelectedDomain)}/api/sync/Sessions/Start";
            // The body matches UpdateSessionsStatusAsync; only the endpoint differs.
            var body = new { sessionId = sessionId.ToString("s"), employeeId = employeeId };
            var response = await _restService.PostAsync<string>(
                url,
                content: body,
                contentType: "application/json",
                cancellationToken: cancellationToken);

            response.CheckIsSuccessStatusCode();
        }

        public async Task StopSyncSessionAsync(DateTime sessionId, int employeeId, Core.Lib.Enums.SyncSessionStatus status, string token, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(Settings.SelectedDomain)}/api/sync/Sessions/Stop";
            // This body differs from the start and active bodies only by the added status
            // property.
            var body = new { sessionId = sessionId.ToString("s"), employeeId = employeeId, status };
            var response = await _restService.PostAsync<string>(
                url,
                content: body,
                contentType: "application/json",
                cancellationToken: cancellationToken);

            response.CheckIsSuccessStatusCode();
        }
    }
}
