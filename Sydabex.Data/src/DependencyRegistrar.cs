/*
 * Registers the data layer's services with a Simple Injector container, each with scoped
 * lifestyle: the database context, the unit of work, an open generic repository and every concrete
 * repository found by reflection. Register is the entry point and calls RegisterRepositories.
 * RegisterRepositories scans the executing assembly for classes and interfaces under namespaces
 * beginning with "Sydabex.Data.Repositories" and pairs each class with an interface it implements.
 * Registration stops with an exception as soon as a scanned class has no matching interface.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.DependencyInjection;
using SimpleInjector;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Uow;

namespace Sydabex.Data
{
    public sealed class DependencyRegistrar : IDependencyRegistrar
    {
        public void Register(Container container)
        {
            container.Register<DatabaseContext>(Lifestyle.Scoped);
            container.Register<IUnitOfWork, UnitOfWork>(Lifestyle.Scoped);
            RegisterRepositories(container);
        }

        private static void RegisterRepositories(Container container)
        {
            // The open generic mapping resolves IRepository<T> to Repository<T> for any T, so an
            // entity with no dedicated repository interface still gets a repository.
            container.Register(typeof(IRepository<>), typeof(Repository<>), Lifestyle.Scoped);
            var interfaces = GetRepositoryInterfaces();

            foreach (Type repositoryClass in GetRepositoryClasses())
            {
                // When a class implements more than one scanned interface, only the first one in
                // the list is registered for it; any others are left unregistered.
                var repositoryInterface = interfaces.FirstOrDefault(item => item.IsAssignableFrom(repositoryClass));
                if (repositoryInterface == null)
                    throw new ArgumentNullException($"Interface for '{repositoryClass.Name}' wasn't found");

                container.Register(repositoryInterface, repositoryClass, Lifestyle.Scoped);
            }
        }

        /// <summary>
        /// The match against IRepository&lt;&gt; compares type names only, including the generic
        /// arity suffix, so the namespace of the base interface is not checked;
        /// ImplementedInterfaces also includes inherited interfaces.
        /// </summary>
        private static List<Type> GetRepositoryInterfaces() =>
            Assembly.GetExecutingAssembly().GetTypes()
                    .Where(item => item.IsInterface)
                    .Where(item => !string.IsNullOrWhiteSpace(item.Namespace))
                    .Where(item => item.Namespace.StartsWith("Sydabex.Data.Repositories"))
                    .Where(item => item.GetTypeInfo().ImplementedInterfaces.Any(c => c.Name == typeof(IRepository<>).Name))
                    .ToList();

        /// <summary>
        /// Only the direct base type is compared, by name, so a class that inherits
        /// Repository&lt;T&gt; through an intermediate class is not picked up.
        /// </summary>
        private static List<Type> GetRepositoryClasses() =>
             Assembly.GetExecutingAssembly().GetTypes()
                    .Where(item => item.IsClass)
                    .Where(item => !string.IsNullOrWhiteSpace(item.Namespace))
                    .Where(item => item.Namespace.StartsWith("Sydabex.Data.Repositories"))
                    .Where(item => item.GetTypeInfo().BaseType?.Name == typeof(Repository<>).Name)
                    .ToList();
    }
}
