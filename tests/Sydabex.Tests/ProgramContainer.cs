using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SimpleInjector;
using Sydabex.Core.DependencyInjection;
using Xunit;

// The tests share the program's one static container and the data folder it points at.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sydabex.Tests
{
    /// <summary>
    /// The app's own container, filled as SimpleInjectorSetup fills it: every IDependencyRegistrar of
    /// the assemblies AssemblyHelper names for the UWP platform, over a fresh data folder.
    /// </summary>
    internal static class ProgramContainer
    {
        public static readonly string[] Assemblies =
        {
            "Sydabex.Mobile.UWP", "Sydabex.Shared.Enums", "Sydabex.Mobile", "Sydabex.Data", "Sydabex.Entities", "Sydabex.Http",
            "Sydabex.Services", "Sydabex.Mobile.Reporting.Service", "Sydabex.Mobile.Reporting.Storage",
            "Sydabex.Mobile.Synchronization.Services", "Sydabex.Mobile.Synchronization.Storage", "Sydabex.Authorization",
            "Measurement.Storage", "ServiceOrder.Storage"
        };

        private static readonly Lazy<Container> Filled = new Lazy<Container>(() =>
        {
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid()));
            foreach (var type in Assemblies.SelectMany(name => Assembly.Load(name).GetTypes())
                .Where(type => type.IsClass && !type.IsAbstract && typeof(IDependencyRegistrar).IsAssignableFrom(type)))
            {
                ((IDependencyRegistrar)Activator.CreateInstance(type)).Register(DependencyResolver.Container);
            }
            return DependencyResolver.Container;
        });

        public static Container Container => Filled.Value;
    }
}
