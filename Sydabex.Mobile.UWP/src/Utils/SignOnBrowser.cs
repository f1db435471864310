using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;

namespace Sydabex.Mobile.UWP.Utils
{
    /// <summary>
    /// The sign-on browser of this head: it opens the start address and follows the sign-on
    /// service's redirects (no page is shown; the service signs in its configured user) until one
    /// reaches the app's callback address, which is the result.
    /// </summary>
    internal sealed class SignOnBrowser : IBrowser
    {
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            Console.WriteLine("[Browser] " + new Uri(options.StartUrl).GetLeftPart(UriPartial.Path));
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var url = new Uri(options.StartUrl);
                for (var hop = 0; hop < 10; hop++)
                {
                    if (url.AbsoluteUri.StartsWith(options.EndUrl, StringComparison.OrdinalIgnoreCase))
                    {
                        return new BrowserResult { ResultType = BrowserResultType.Success, Response = url.AbsoluteUri };
                    }

                    using (var response = await client.GetAsync(url, cancellationToken))
                    {
                        if (response.Headers.Location == null)
                        {
                            var body = await response.Content.ReadAsStringAsync();
                            return new BrowserResult { ResultType = BrowserResultType.HttpError, Error = $"{(int)response.StatusCode} {body}" };
                        }

                        url = new Uri(url, response.Headers.Location);
                    }
                }
            }

            return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = "Too many redirects." };
        }
    }
}
