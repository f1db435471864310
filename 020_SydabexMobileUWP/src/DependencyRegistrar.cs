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
            // as long as the app.
            container.RegisterSingleton<ILoggingUtils, LoggingUtils>();
            container.RegisterSingleton<ISynchronizationScheduler, SynchronizationScheduler>();

            container.Register<ISqLite, SqLite>();
            container.Register<ISydabexFileSystem, SydabexFileSystem>();
            container.Register<ISydabexPdf, SydabexPdf>();
            container.Register<IPdfGenerator, SydabexPdf>();
            container.Register<ISydabexBarcode, SydabexBarcode>();
            container.Register<ILogShare, UwpLogShare>();
            container.Register<IEncryptionService, EncryptionService>();
            container.Register<IIdentityUtils, IdentityUtils>();
            container.Register<IAppVersion, ApplicationVersion>();
            container.Register<IBrowser, SignOnBrowser>();
        }
    }
}
