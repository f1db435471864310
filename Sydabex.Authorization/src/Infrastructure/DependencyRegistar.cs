/*
 * Registers the authorization and single sign-on services with SimpleInjector under the scoped
 * lifestyle, so each container scope shares one instance of each.
 */
using Sydabex.Authorization.Interfaces;
using Sydabex.Authorization.Services;
using Sydabex.Core.DependencyInjection;
using SimpleInjector;

namespace Sydabex.Authorization.Infrastructure
{
    internal sealed class DependencyRegistar: IDependencyRegistrar
    {
        public void Register(Container container)
        {
            container.Register<ISingleSignOnService, SingleSignOnService>(Lifestyle.Scoped);
            container.Register<IAuthorizationService, AuthorizationService>(Lifestyle.Scoped);
        }
    }
}
