/*
 * Builds the page address for new app versions from the default host, and reports that update
 * checks are enabled.
 */
namespace Sydabex.Core.Utils
{
    public static class ApplicationUtils
    {
        public static string GetNewVersionUrl() => UrlUtils.ComposeBaseByDomainUrl(Core.Helpers.Settings.DefaultHost) + "/apps/mobile/index.html";

        public static bool CheckUpdateEnabled()
        {
            return true;
        }
    }
}
