using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Sydabex.Tests
{
    /// <summary>The host's platform as its start sets it up: a UI thread of its own (the host's loop), its desktop device (the system styles are ProgramContainer's).</summary>
    internal static class ProgramUi
    {
        private static readonly Assembly Host = Assembly.Load("Sydabex.Host");

        private static readonly Lazy<IPlatformServices> Platform = new Lazy<IPlatformServices>(() => (IPlatformServices)Activator.CreateInstance(
            Host.GetType("Sydabex.Host.PlatformServices"), Activator.CreateInstance(Host.GetType("Sydabex.Host.UiLoop"))));

        /// <summary>Makes the one platform of the run current again (other tests set platforms of their own).</summary>
        public static void UseHostPlatform()
        {
            Device.PlatformServices = Platform.Value;
            Device.Info = (DeviceInfo)Activator.CreateInstance(Host.GetType("Sydabex.Host.DesktopDeviceInfo"));
        }

        /// <summary>Cleans the view models of the pages and popups left open, so that their subscriptions do not answer other tests' messages.</summary>
        public static void ClosePages(params BaseViewModel[] others)
        {
            foreach (var viewModel in (Application.Current?.MainPage?.Navigation.NavigationStack ?? new Page[0]).Concat(PopupNavigation.Instance.PopupStack)
                .Select(page => page.BindingContext).OfType<BaseViewModel>().Concat(others))
            {
                viewModel.Cleanup();
            }
        }

        /// <summary>A new app, once the pages of the one before are closed.</summary>
        public static App NewApp(Page mainPage = null)
        {
            ClosePages();
            var app = new App();
            if (mainPage != null)
            {
                app.MainPage = mainPage;
            }
            return app;
        }

        /// <summary>Runs a command as a tap does and waits until its view model is done.</summary>
        public static async Task RunAsync(BaseViewModel viewModel, ICommand command, object parameter = null)
        {
            command.Execute(parameter);
            await UntilAsync(() => !viewModel.IsBusy);
        }

        /// <summary>The view model of the popup or page on top, once it is one of the type (not the previous one) and not busy.</summary>
        public static async Task<T> TopAsync<T>(object previous = null) where T : class
        {
            T top = null;
            await UntilAsync(() =>
            {
                var popups = PopupNavigation.Instance.PopupStack;
                top = (popups.Count > 0 ? popups.Last() : Application.Current.MainPage.Navigation.NavigationStack.Last()).BindingContext as T;
                return top != null && top != previous && (top as BaseViewModel)?.IsBusy != true;
            });
            return top;
        }

        /// <summary>Waits until the condition holds, and fails when it doesn't within the time.</summary>
        public static async Task UntilAsync(Func<bool> condition, int seconds = 60)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); !condition() && DateTime.Now < end; )
            {
                await Task.Delay(50);
            }
            Assert.True(condition());
        }
    }
}
