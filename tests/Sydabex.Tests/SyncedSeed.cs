using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SimpleInjector.Lifestyles;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Application.Interfaces;
using Xamarin.Essentials;
using Xunit;

namespace Sydabex.Tests
{
    /// <summary>
    /// The seed of the server replacement synchronized into a data folder of the program's own: the login
    /// page's model logs the seed employee in to the seed company, then the sync popup's manager downloads
    /// the internal orders. One server (<see cref="Server"/>) stays up for the whole run.
    /// </summary>
    internal static class SyncedSeed
    {
        private static readonly Lazy<TestServer> SharedServer = new Lazy<TestServer>(() => new TestServer());

        private static Task<string> _shared;

        public static TestServer Server => SharedServer.Value;

        /// <summary>The classes that use the synchronized seed (<c>[Collection(SyncedSeed.Users)]</c>); when they are done, its server stops.</summary>
        public const string Users = "Synced seed";

        public static void StopServer()
        {
            if (SharedServer.IsValueCreated) Server.Dispose();
        }

        /// <summary>The folder synchronized once for all tests; other tests point the data folder and login elsewhere, so each call logs in to it again.</summary>
        public static async Task EnsureAsync() => await LogInAsync(await (_shared ??= FreshAsync()));

        /// <summary>A new data folder, logged in and synchronized; its path.</summary>
        public static async Task<string> FreshAsync()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-seed-" + Guid.NewGuid());
            await LogInAsync(data);
            var container = ProgramContainer.Container;
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                await container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId, App.CurrentEmployeeId,
                    App.CurrentDomain, new int[0]);
            }
            await ChooseInternalOrdersAsync();
            return data;
        }

        /// <summary>
        /// The client manager's first choice, the internal orders only: the clients it lists are known from then on, so the
        /// sync of the seed company (a service provider) offers none of them as new.
        /// </summary>
        public static async Task ChooseInternalOrdersAsync()
        {
            var container = ProgramContainer.Container;
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var clients = await container.GetInstance<IClientManager>().RequestClientsDataAsync(App.CurrentDomain, App.AuthToken.ToString(), false);
                await container.GetInstance<IUserService>().UpdateAvailableCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId,
                    clients.Select(client => client.ClientCompanyId).ToList());
            }
        }

        private static async Task LogInAsync(string data)
        {
            var container = ProgramContainer.Container;
            Environment.SetEnvironmentVariable("SYDABEX_DATA", data);
            Preferences.Set("DefaultPort", Server.Port.ToString());
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var login = new LoginPageModel();
                var domains = await login.GetDomainsAsync("tech@demo.example", "demo");
                var result = await login.AuthorizeAsync("tech@demo.example", "demo", domains.DomainModels.Single());
                if (!result.Success) throw new InvalidOperationException(result.ErrorMessage);
            }
        }
    }

    /// <summary>The collection of <see cref="SyncedSeed.Users"/>: when its classes are done, the seed's server stops.</summary>
    [CollectionDefinition(SyncedSeed.Users)]
    public sealed class SyncedSeedUsers : ICollectionFixture<SyncedSeedUsers>, IDisposable
    {
        public void Dispose() => SyncedSeed.StopServer();
    }
}
