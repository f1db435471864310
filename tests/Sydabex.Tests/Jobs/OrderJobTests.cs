using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SimpleInjector.Lifestyles;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Sydabex.Tests.Jobs
{
    /// <summary>
    /// The order jobs after a sync of the seed, through the program's own navigation, pages and view models
    /// (order SO-1002, id 2, item 3; rows of this class's own in 16000-16999).
    /// </summary>
    public class OrderJobTests
    {
        [Fact]
        public async Task The_order_list_shows_the_synced_orders_narrows_by_number_and_opens_an_order()
        {
            await SyncedSeed.EnsureAsync();
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var list = await OpenAsync<OrdersListViewModel>();
                Assert.Contains(list.Model.InternalServiceOrderList, order => order.ServiceOrderFullNumber == "SO-1001");

                list.SearchOrderNumber = "1002";
                list.SearchOrderNumberCommand.Execute(null);
                await UntilAsync(() => list.Model.InternalServiceOrderList.Count == 1);

                list.SelectOrderCommand.Execute(list.Model.InternalServiceOrderList.Single());
                var detail = await TopAsync<OrderItemsListViewModel>();
                await UntilAsync(() => detail.Model.ServiceOrderItemsList?.Count == 1);
                Assert.Equal(2, detail.ServiceOrderId);
            }
        }

        [Fact]
        public async Task A_client_found_in_the_selector_gets_a_new_work_order_that_opens()
        {
            await SyncedSeed.EnsureAsync();
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var list = await OpenAsync<OrdersListViewModel>();
                list.SearchClientCompanyCommand.Execute(null);
                var selector = await TopAsync<ClientCompanySelectorViewModel>();
                await UntilAsync(() => selector.Model.ClientCompanyList?.Count > 0);
                selector.Model.ClientCompanySearchString = "harbor";
                selector.SearchCustomerCommand.Execute(null);

                selector.ClientCompanySelectedCommand.Execute(selector.Model.ClientCompanyList.Single());
                var detail = await TopAsync<OrderItemsListViewModel>();
                await UntilAsync(() => detail.Model.OrderInfoModel != null);
                Assert.Equal(16001, detail.Model.OrderInfoModel.ClientCompanyId);
                Assert.Empty(detail.Model.ServiceOrderItemsList);
            }
        }

        /// <summary>The host's platform and the app, set up once.</summary>
        private static readonly Lazy<INavigationService> Navigation = new Lazy<INavigationService>(() =>
        {
            var container = ProgramContainer.Container;
            var host = Assembly.Load("Sydabex.Host");
            Device.PlatformServices = (IPlatformServices)Activator.CreateInstance(host.GetType("Sydabex.Host.PlatformServices"),
                Activator.CreateInstance(host.GetType("Sydabex.Host.UiLoop")));
            Device.Info = (DeviceInfo)Activator.CreateInstance(host.GetType("Sydabex.Host.DesktopDeviceInfo"));
            Application.Current = new App();
            return container.GetInstance<INavigationService>();
        });

        /// <summary>Opens the page of a view model as the first one of a new navigation page, with no popup over it.</summary>
        private static async Task<TViewModel> OpenAsync<TViewModel>(INavigationData data = null) where TViewModel : BaseViewModel
        {
            var navigation = Navigation.Value;
            while (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await navigation.PopPopupAsync();
            }
            Application.Current.MainPage = new NavigationPage(new ContentPage());
            await navigation.NavigateToAsync<TViewModel>(data, false, false);
            return await TopAsync<TViewModel>();
        }

        /// <summary>The view model of the popup or page on top, once it is there and done loading.</summary>
        private static async Task<TViewModel> TopAsync<TViewModel>() where TViewModel : BaseViewModel
        {
            TViewModel top = null;
            await UntilAsync(() =>
            {
                var popups = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;
                var page = popups.Count > 0 ? popups.Last() : Application.Current.MainPage.Navigation.NavigationStack.Last();
                top = page.BindingContext as TViewModel;
                return top != null && !top.IsBusy;
            });
            return top;
        }

        private static async Task UntilAsync(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++)
            {
                await Task.Delay(100);
            }
            Assert.True(done());
        }
    }
}
