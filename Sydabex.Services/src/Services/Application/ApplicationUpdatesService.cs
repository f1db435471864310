/*
 * Finds the newest mobile app version published on the default host and compares it with the
 * installed one. GetLastAvailableApplicationVersion downloads the apps index page through the REST
 * service, checks the response status, and takes the first four-part version number in the page
 * text. IsLastAvailableApplicationVersionInstalled calls it and compares the result with
 * Settings.AppVersion, so each check makes one download.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Sydabex.Core.Helpers;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Services.Services.Application.Interfaces;

namespace Sydabex.Services.Services.Application
{
    /// <summary>
    /// Represent the application updates' service.
    /// </summary>
    internal sealed class ApplicationUpdatesService : IApplicationUpdatesService
    {
        private readonly IRestService _restService;

        #region Constructors

        public ApplicationUpdatesService(IRestService restService)
        {
            _restService = restService;
        }

        #endregion

        public async Task<string> GetLastAvailableApplicationVersion()
        {
            var versionUrl = UrlUtils.ComposeBaseByDomainUrl(Settings.DefaultHost) + "/apps/mobile/index.html";
            var indexContent = await DownloadFileContentAsync(versionUrl);
            var lastVersionNumber = GetLastVersionNumber(indexContent);
            return lastVersionNumber;
        }

        public async Task<bool> IsLastAvailableApplicationVersionInstalled()
        {
            // System.Version.Parse throws if either string is not a valid version, for example
            // when the page text uses a separator other than a dot between the parts.
            var lastAvailableVersion = await GetLastAvailableApplicationVersion();

            // Compared as versions, part by part (2.10.0.0 is after 2.9.5.21294). The result is true
            // when the installed version is at or after the latest available one.
            var isNewVersionAvailable =
                    System.Version.Parse(Settings.AppVersion) >= System.Version.Parse(lastAvailableVersion);
            return isNewVersionAvailable;
        }

        #region Private Methods

        private static string GetLastVersionNumber(string indexContent)
        {
            // Matches four digit runs with one non-word character between each, so "2.9.5.21294"
            // matches. At least one match must exist, or matches[0] throws
            // ArgumentOutOfRangeException.
            var regex = new Regex(@"\d+\W\d+\W\d+\W\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var matches = regex.Matches(indexContent);
            return matches[0].ToString();
        }

        private async Task<string> DownloadFileContentAsync(string url)
        {
            var restResponse = await _restService.GetFileContentAsync<string>(url);

            // The response status is checked before Data is read and handed on.
            restResponse.CheckIsSuccessStatusCode();

            return restResponse.Data;
        }

        #endregion
    }
}
