using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SimpleInjector.Lifestyles;
using Sydabex.Authorization.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Xunit;
using PutOrder = Sydabex.Sync.Models.Put.Orders.ServiceOrder;

namespace Sydabex.Tests.Sync
{
    /// <summary>Login, one download and one upload through the app's own services against the server replacement.</summary>
    public class ServerReplacementTests
    {
        [Fact]
        public async Task The_seed_employee_logs_in_downloads_the_orders_and_uploads_a_new_one()
        {
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid()));
            using (var server = new TestServer())
            {
                var domain = "127.0.0.1:" + server.Port;
                var container = AppServices.Create(typeof(Sydabex.Http.Rest.IRestService).Assembly, typeof(IAuthorizationService).Assembly,
                    typeof(IOrderService).Assembly, typeof(Sydabex.Mobile.Synchronization.Storage.Persistance.Context.SynchronizationContext).Assembly);
                using (AsyncScopedLifestyle.BeginScope(container))
                {
                    var authorization = container.GetInstance<IAuthorizationService>();
                    var login = await authorization.AuthorizeAsync(domain, "tech@demo.example", "demo");
                    Assert.True(login.IsSuccessStatusCode);
                    var refused = await authorization.AuthorizeAsync(domain, "tech@demo.example", "wrong");
                    Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);

                    var token = login.Data.Token.ToString();
                    var orders = container.GetInstance<IOrderService>();
                    var page = await orders.GetOrdersAsync(SyncRequest.Create(DateTime.UtcNow, null, new int[0], 250, true), token, domain);
                    Assert.True(page.IsSuccessStatusCode);
                    Assert.NotEmpty(page.Data);

                    var added = await orders.AddServiceOrdersAsync(new[] { new PutOrder { Id = -5, ServiceNotes = "from the app" } }.ToList(), token, domain, null, DateTime.UtcNow);
                    var stored = JArray.Parse(File.ReadAllText(Path.Combine(server.Data, "serviceorders.json")));
                    Assert.Contains(stored, row => (int)row["Id"] == added.Single().ServerId && (string)row["ServiceNotes"] == "from the app");
                }
            }
        }
    }
}
