/*
 * Builds base URLs from the schema, port and host values in Settings. ComposeBaseUrl ignores the
 * domain and uses SyncApiHost whenever single sign-on is available. ComposeBaseByDomainUrl always
 * uses the domain and appends the configured port whenever one is set.
 */
using System;
using Sydabex.Core.Helpers;


namespace Sydabex.Core.Utils
{
    public sealed class UrlUtils
    {
        public static string ComposeBaseUrl(string domain)
        {
            string defaultSchema = Core.Helpers.Settings.DefaultSchema;

            string defaultPort = Core.Helpers.Settings.DefaultPort;

            string url;

            // With single sign-on, no port is appended to the host.
            if (Core.Helpers.Settings.IsSingleSignOnAvailable)
            {
                url = defaultSchema + "://" + Core.Helpers.Settings.SyncApiHost;
            }
            else
            {
                url = defaultSchema + "://" + domain;

                var uri = new Uri(url);
                // Parsing shows whether the domain already carries its own non-default port; such
                // a domain is left unchanged. A bare host gets ":" plus DefaultPort when a port is
                // configured, and new Uri throws if the composed text is not a valid URI.
                if (!string.IsNullOrWhiteSpace(defaultPort) && uri.IsDefaultPort)
                {
                    url = url + ":" + defaultPort;
                }
            }
            return url;
        }

        /// <summary>
        /// Appends the port without parsing or checking the domain, unlike ComposeBaseUrl.
        /// </summary>
        public static string ComposeBaseByDomainUrl(string domain)
        {
            string defaultSchema = Core.Helpers.Settings.DefaultSchema;
            string defaultPort = Core.Helpers.Settings.DefaultPort;

            var result = defaultSchema + "://" + domain;

            if (!string.IsNullOrWhiteSpace(defaultPort))
            {
                result = result + ":" + defaultPort;
            }

            return result;
        }
    }
}
