/*
 * Checks that the REST service retries a busy server and sends its token on every attempt. A local
 * HttpListener answers the first two requests with 503 "busy" and the third with a JSON date. The
 * test then asserts success, the parsed value and the three Authorization headers the listener
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Logging;
using Sydabex.Http.Rest;
using Xunit;

namespace Sydabex.Tests.Http
{
    public class RestServiceTests
    {
        [Fact]
        public async Task A_busy_server_is_retried_and_the_token_is_sent_as_api_token()
        {
            // Each run gets its own data folder through SYDABEX_DATA, so it shares no files with
            // other runs.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid()));
            var port = TestServer.FreePort();
            var url = $"http://127.0.0.1:{port}/api/common/utcnow/";

            var seen = new List<string>();
            using var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var server = Task.Run(async () =>
            {
                // Exactly three requests are served: i = 0 and i = 1 get 503 as plain text, and i
                // = 2 gets 200 with a JSON string. The service must therefore retry twice to
                // succeed.
                for (var i = 0; i < 3; i++)
                {
                    var context = await listener.GetContextAsync();
                    // The header is recorded on each attempt, so the final assertion also covers
                    // the retried requests, not just the successful one.
                    seen.Add(context.Request.Headers["Authorization"]);
                    context.Response.StatusCode = i < 2 ? 503 : 200;
                    var bytes = Encoding.UTF8.GetBytes(i < 2 ? "busy" : "\"2026-12-13T10:00:00Z\"");
                    context.Response.ContentType = i < 2 ? "text/plain" : "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });

            var container = AppServices.Create(typeof(IRestService).Assembly);
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var rest = container.GetInstance<IRestService>();
                rest.AddToken("abc");
                var response = await rest.GetAsync<DateTime>(url);

                Assert.True(response.IsSuccessStatusCode);
                // ToUniversalTime normalises whatever DateTimeKind the deserializer produced
                // before comparing with the UTC value.
                Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc), response.Data.ToUniversalTime());
            }
            // Awaiting the server first ensures all three entries are in seen, and surfaces any
            // exception from the listener loop.
            await server;
            Assert.Equal(new[] { "Api-Token abc", "Api-Token abc", "Api-Token abc" }, seen);
        }
    }
}
