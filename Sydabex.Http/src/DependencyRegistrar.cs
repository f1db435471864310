/*
 * Registers the REST service and its retry strategy in a SimpleInjector container, both scoped, so
 * within one scope the RestService receives the same RetryStrategy that other consumers get.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Http.Rest;
using SimpleInjector;
using AbstractLifestyle = SimpleInjector.Lifestyle;

namespace Sydabex.Http
{
    public sealed class DependencyRegistrar : IDependencyRegistrar
    {
        private static void RegisterServices(Container container)
        {
            container.Register<IRestService, RestService>(AbstractLifestyle.Scoped);
            container.Register<IRetryStrategy, RetryStrategy>(AbstractLifestyle.Scoped);
        }

        public void Register(Container container) => RegisterServices(container);
    }
}
