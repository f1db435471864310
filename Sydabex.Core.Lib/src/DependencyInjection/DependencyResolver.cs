using System;
using System.Collections.Generic;
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace Sydabex.Core.DependencyInjection
{
    /// <summary>
    /// Static access to the application's one SimpleInjector container. Scoped registrations
    /// resolve only inside a scope opened with BeginLifeTimeScope; the scope is async-local, so it
    /// flows across awaits within the using block.
    /// </summary>
    public static class DependencyResolver
    {
        /// <summary>
        /// The container the registrars fill at start-up; it is locked by the first resolve.
        /// </summary>
        public static Container Container { get; } = new Container
        {
            // The registrars give scoped services the transient IMapper, so mismatches are allowed.
            Options = { DefaultScopedLifestyle = new AsyncScopedLifestyle(), SuppressLifestyleMismatchVerification = true }
        };

        public static T Resolve<T>() where T : class
        {
            return Container.GetInstance<T>();
        }

        public static object Resolve(Type type)
        {
            return Container.GetInstance(type);
        }

        public static IEnumerable<T> ResolveAll<T>() where T : class
        {
            return Container.GetAllInstances<T>();
        }

        /// <summary>
        /// Disposing the returned scope disposes the scoped instances created in it.
        /// </summary>
        public static Scope BeginLifeTimeScope()
        {
            return AsyncScopedLifestyle.BeginScope(Container);
        }
    }
}
