/*
 * Builds a SimpleInjector container for tests the way the app's start-up fills its own. A silent
 * logger and a database file of its own are registered first. Then each given assembly's concrete
 * IDependencyRegistrar is created and adds that part's services.
 */
using System;
using System.Linq;
using System.Reflection;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Logging;
using Sydabex.Database.Interfaces;

namespace Sydabex.Tests
{
    /// <summary>A container filled by the parts' own registrars, as the app's start-up fills its one.</summary>
    internal static class AppServices
    {
        public static Container Create(params Assembly[] parts)
        {
            var container = new Container();
            // Scoped services resolve only inside AsyncScopedLifestyle.BeginScope, which is why
            // every caller opens a scope before GetInstance.
            container.Options.DefaultScopedLifestyle = new AsyncScopedLifestyle();
            container.RegisterInstance<ILoggingUtils>(new SilentLog());
            container.RegisterInstance<ISqLite>(new TempDb());
            foreach (var assembly in parts)
            {
                // Single throws when an assembly holds no concrete registrar or more than one, so
                // every assembly passed in must contain exactly one.
                var registrar = assembly.GetTypes().Single(t => typeof(IDependencyRegistrar).IsAssignableFrom(t) && !t.IsAbstract);
                ((IDependencyRegistrar)Activator.CreateInstance(registrar)).Register(container);
            }
            return container;
        }
    }
}
