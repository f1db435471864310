/*
 * Builds the app's menu-and-detail shell. The constructor creates a MainViewModel and makes it the
 * binding context before the XAML loads, then subscribes to the view model's reload event. Picking
 * a menu entry either runs that entry's own action or swaps in a detail page built by ViewsFactory
 * from the entry's target type, and then closes the menu.
 */
using Microsoft.EntityFrameworkCore.Storage.Internal;
using Sydabex.Mobile.Consts;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Account;
using Sydabex.Mobile.Mvvm.ViewModels.Mapping;
using Sydabex.Mobile.Mvvm.ViewModels.Mapping.Account;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Profile;
using Sydabex.Mobile.Mvvm.ViewModels.Reports;
using Sydabex.Mobile.Mvvm.ViewModels.ServiceOrders;
using Sydabex.Mobile.Mvvm.Views.Account;
using Sydabex.Mobile.Mvvm.Views.Measurements;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Sydabex.Mobile.Mvvm.Views.OrderStatusReason;
using Sydabex.Mobile.Mvvm.Views.Profile;
using Sydabex.Mobile.Mvvm.Views.Reports;
using Sydabex.Mobile.Mvvm.Views.ReportSummary;
using Sydabex.Mobile.Mvvm.Views.ServiceOrders;
using Sydabex.Mobile.Mvvm.Views.SingleOrderItem;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Sydabex.Mobile.EventsArgs;
using Sydabex.Mobile.Mvvm.Views.ServiceOrders.ServiceOrderOrderItemReport;
using Sydabex.Mobile.Mvvm.Views.SignatureStages;
using Sydabex.Mobile.Mvvm.Views.UploadReportPictures;
using Sydabex.Mobile.Mvvm.Models.Account;

namespace Sydabex.Mobile.Mvvm.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {

        public MainPage()
        {
            var viewModel = new MainViewModel();
            // The binding context is assigned before InitializeComponent, so the bindings declared
            // in the XAML attach to this view model as the page is built.
            BindingContext = viewModel;
            InitializeComponent();

            IsPresentedAfterNavigation = true;

            viewModel.ReloadWebViewChargeModifiedEvent += ViewModel_ReloadWebViewChargeModifiedEvent;
        }

        private void ViewModel_ReloadWebViewChargeModifiedEvent(object sender, ReloadWebViewChargeModifiedEvarArgs e)
        {
        }

        private void ListViewMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A selection that is not a NavigationElementModel is ignored and leaves the menu
            // open. This includes a null selection after the list is cleared.
            if (!(e.SelectedItem is NavigationElementModel item))
                return;

            // A custom action takes priority over TargetType, and when it runs the current Detail
            // page is left unchanged.
            if (item.OnSelectedAction != null)
                item.OnSelectedAction.Invoke();
            else
                Detail = ViewsFactory.MakeDetailForView(item.TargetType);

            // The menu is hidden after either branch, so the user sees the result of the
            // selection.
            IsPresented = false;
        }
    }
}
