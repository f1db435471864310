/*
 * Registers the app's services in the SimpleInjector container: navigation and context as
 * singletons, and the synchronization UI notifier per scope. It then registers each BaseViewModel
 * subclass found in the Sydabex.Mobile assembly.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Mobile.Eventing.Synchronization;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Events;
using SimpleInjector;
using System.Linq;
using System.Reflection;

namespace Sydabex.Mobile
{
    internal sealed class DependencyRegistrar : IDependencyRegistrar
    {
        public void Register(Container container)
        {
            container.RegisterSingleton<INavigationService, NavigationService>();
            container.RegisterSingleton<ISydabexContext, SydabexContext>();

            // Scoped lifestyle gives one notifier per active scope.
            container.Register<ISynchronizationUiNotifier, SynchronizationUiNotifier>(Lifestyle.Scoped);
            this.RegisterViewModels(container);
        }

        private void RegisterViewModels(Container container)
        {
            // IsSubclassOf matches indirect descendants too, but not BaseViewModel itself.
            var types = Assembly.Load(new AssemblyName("Sydabex.Mobile")).DefinedTypes.Where(item => item.IsSubclassOf(typeof(BaseViewModel))).ToList();

            foreach (var item in types)
            {
                // No lifestyle is given, so each view model uses the container's default
                // lifestyle.
                container.Register(item.AsType());
            }
        }
    }
}
