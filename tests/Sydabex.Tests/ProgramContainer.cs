using System;
using System.IO;
using System.Reflection;
using SimpleInjector;
using Sydabex.Mobile;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// The tests share the program's one static container, its maps and the data folder it points at.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sydabex.Tests
{
    /// <summary>
    /// The app's own infrastructure, set up as its loading page does on the UWP platform (maps, the
    /// container filled by every registrar, Dapper's type handlers), over a fresh data folder.
    /// </summary>
    internal static class ProgramContainer
    {
        public class Uwp : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_RuntimePlatform" ? "UWP" : method.Name == "GetAssemblies" ? AppDomain.CurrentDomain.GetAssemblies()
                : method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }

        private static readonly Lazy<Container> Filled = new Lazy<Container>(() =>
        {
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid()));
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, Uwp>();
            // The host's system styles, so that an Application can stand as the sender of the app's messages.
            DependencyService.RegisterSingleton((ISystemResourcesProvider)Activator.CreateInstance(
                Assembly.Load("Sydabex.Host").GetType("Sydabex.Host.SystemResourcesProvider"), true));
            Application.Current = new Application();
            MapperSetup.Init();
            SimpleInjectorSetup.Init();
            Infrastructure("RegisterSqlMapperTypeHandlers").GetMethod("Init").Invoke(null, null);
            return Sydabex.Core.DependencyInjection.DependencyResolver.Container;
        });

        public static Container Container => Filled.Value;

        public static Type Infrastructure(string name) => typeof(App).Assembly.GetType("Sydabex.Mobile.Infrastructure." + name);
    }
}
