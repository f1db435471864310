/*
 * Drives the synchronization services' order service against a local HttpListener that answers one
 * request. Listen opens the listener on a free loopback port. AnswerOnce serves a single request,
 * records what arrived and replies with a given status and JSON. WithOrderService builds a
 * container from the REST, synchronization service and storage assemblies in a fresh data folder,
 * and hands the service to each test inside a scope. The tests cover a download page, an upload of
 * new orders and a refused upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Logging;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Xunit;
using PutOrder = Sydabex.Sync.Models.Put.Orders.ServiceOrder;

namespace Sydabex.Tests.Sync
{
    /// <summary>A download page and an upload round through the synchronization services' order service against a local listener.</summary>
    public class SyncRoundTests
    {
        /// <summary>
        /// The listener takes every path on the port, so the path the service builds shows up in
        /// the record. The returned domain is host and port only, the form the service is given as
        /// its domain.
        /// </summary>
        private static (HttpListener listener, string domain) Listen()
        {
            var port = TestServer.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            return (listener, $"127.0.0.1:{port}");
        }

        private static Task<JObject> AnswerOnce(HttpListener listener, int status, string json)
        {
            return Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                // The request body is parsed as JSON. A body that is empty or not JSON makes
                // JToken.Parse throw, which faults the returned task and thus the test's await on
                // the server.
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var seen = new JObject
                {
                    ["method"] = context.Request.HttpMethod,
                    ["path"] = context.Request.Url.AbsolutePath,
                    ["auth"] = context.Request.Headers["Authorization"],
                    ["body"] = JToken.Parse(body)
                };
                // Status and content type are set before the body is written, because the headers
                // go out with the first write.
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(json);
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
                // The record is returned through the task, so a test can await it after the
                // service call and assert on what the server received.
                return seen;
            });
        }

        private static async Task<T> WithOrderService<T>(Func<IOrderService, Task<T>> use)
        {
            // Every use gets a new data folder, so no database state carries over between tests.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid()));
            var container = AppServices.Create(typeof(Sydabex.Http.Rest.IRestService).Assembly, typeof(IOrderService).Assembly,
                typeof(Sydabex.Mobile.Synchronization.Storage.Persistance.Context.SynchronizationContext).Assembly);
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // The await stays inside the using, so the scope stays open until the service call
                // has finished; returning the task without awaiting it would end the scope early.
                return await use(container.GetInstance<IOrderService>());
            }
        }

        [Fact]
        public async Task A_download_page_posts_the_sync_request_and_reads_the_orders()
        {
            var (listener, domain) = Listen();
            using (listener)
            {
                var server = AnswerOnce(listener, 200, "[{\"Id\":7,\"CustomOrderNumber\":\"SO-7\",\"Internal\":true}]");
                var start = new DateTime(2026, 12, 13, 9, 0, 0, DateTimeKind.Utc);
                // With SyncRequest.Create(start, null, [3], 50), the body must carry Take = 50 and
                // ClientCompanyIds = [3], which ties those two arguments to the fields on the
                // wire.
                var response = await WithOrderService(s => s.GetOrdersAsync(SyncRequest.Create(start, null, new[] { 3 }, 50), "tok", domain));
                // The server task is awaited only after the response, so the record of the request
                // is complete before the assertions.
                var seen = await server;

                Assert.True(response.IsSuccessStatusCode);
                Assert.Equal(7, response.Data.Single().Id);
                Assert.Equal("POST", (string)seen["method"]);
                Assert.Equal("/api/sync/serviceorders", (string)seen["path"]);
                Assert.Equal("Api-Token tok", (string)seen["auth"]);
                Assert.Equal(50, (int)seen["body"]["Take"]);
                Assert.Equal(new[] { 3 }, seen["body"]["ClientCompanyIds"].Select(i => (int)i));
            }
        }

        [Fact]
        public async Task An_upload_puts_the_new_orders_and_returns_their_server_ids()
        {
            var (listener, domain) = Listen();
            using (listener)
            {
                // The reply pairs ServerId 120 with OriginalId -1 and OperationType 1, and the
                // final assertion shows that 1 is read as OperationType.Inserted.
                var server = AnswerOnce(listener, 200, "[{\"ServerId\":120,\"OriginalId\":-1,\"OperationType\":1}]");
                var session = new DateTime(2026, 12, 13, 9, 0, 0, DateTimeKind.Utc);
                // The order's Id of -1 is the value the server echoes back as OriginalId, which
                // links the server id to this item.
                var items = new List<PutOrder> { new PutOrder { Id = -1, ServiceNotes = "checked" } };
                var added = await WithOrderService(s => s.AddServiceOrdersAsync(items, "tok", domain, null, session));
                var seen = await server;

                Assert.Equal("PUT", (string)seen["method"]);
                Assert.Equal("checked", (string)seen["body"]["Items"][0]["ServiceNotes"]);
                // SessionId is converted to UTC before comparing, since JSON date parsing may
                // return it with local kind.
                Assert.Equal(session, ((DateTime)seen["body"]["SessionId"]).ToUniversalTime());
                var result = Assert.Single(added);
                Assert.Equal((120, -1, OperationType.Inserted), (result.ServerId, result.OriginalId, result.OperationType));
            }
        }

        [Fact]
        public async Task A_refused_upload_throws_instead_of_returning_ids()
        {
            var (listener, domain) = Listen();
            using (listener)
            {
                // A 400 status with a JSON string body must make the upload throw SyncException
                // rather than return a list.
                var server = AnswerOnce(listener, 400, "\"bad\"");
                var items = new List<PutOrder> { new PutOrder { Id = -1 } };
                await Assert.ThrowsAsync<SyncException>(() => WithOrderService(s => s.AddServiceOrdersAsync(items, "tok", domain, null, DateTime.UtcNow)));
                // Awaiting the server after the throw confirms that the request reached the
                // listener, so the exception came from the refusal.
                await server;
            }
        }
    }
}
