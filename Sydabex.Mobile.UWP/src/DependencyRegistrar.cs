using IdentityModel.OidcClient.Browser;
using SimpleInjector;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Logging;
using Sydabex.Core.Reports;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.UWP.Utils;
using Sydabex.Mobile.UWP.Utils.Reporting;

namespace Sydabex.Mobile.UWP
{
    /// <summary>
    /// The platform services of the UWP head.
    /// </summary>
    internal sealed class DependencyRegistrar : IDependencyRegistrar
    {
        public void Register(Container container)
        {
            // The logger keeps its file path from Init and the scheduler its timers, so both live
            // as long as the app. The others keep no state; as singletons the scoped services
            // (the database context among them) may depend on them.
            container.RegisterSingleton<ILoggingUtils, LoggingUtils>();
            container.RegisterSingleton<ISynchronizationScheduler, SynchronizationScheduler>();

            container.RegisterSingleton<ISqLite, SqLite>();
            container.RegisterSingleton<ISydabexFileSystem, SydabexFileSystem>();
            container.RegisterSingleton<ISydabexPdf, SydabexPdf>();
            container.RegisterSingleton<IPdfGenerator, SydabexPdf>();
            container.RegisterSingleton<ISydabexBarcode, SydabexBarcode>();
            container.RegisterSingleton<ILogShare, UwpLogShare>();
            container.RegisterSingleton<IEncryptionService, EncryptionService>();
            container.RegisterSingleton<IIdentityUtils, IdentityUtils>();
            container.RegisterSingleton<IAppVersion, ApplicationVersion>();
            container.RegisterSingleton<IBrowser, SignOnBrowser>();
        }
    }
}
