using System;
using System.Linq;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Infrastructure;

namespace Sydabex.Mobile
{
    public static class SimpleInjectorSetup
    {
        /// <summary>
        /// Every IDependencyRegistrar class in the start-up assemblies registers its services in
        /// the shared container. The container is not verified here: the first resolve locks it,
        /// and the database context is first built (migrating the database) when the start-up
        /// resolves it afterwards.
        /// </summary>
        public static void Init()
        {
            var registrars = AssemblyHelper.GetAssemblies()
                .SelectMany(item => item.GetTypes())
                .Where(item => item.IsClass && !item.IsAbstract)
                .Where(item => typeof(IDependencyRegistrar).IsAssignableFrom(item))
                .Select(item => (IDependencyRegistrar)Activator.CreateInstance(item))
                .ToList();

            foreach (var registrar in registrars)
            {
                registrar.Register(DependencyResolver.Container);
            }
        }
    }
}
