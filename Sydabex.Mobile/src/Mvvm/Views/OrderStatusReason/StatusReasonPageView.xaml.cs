/*
 * Shows a popup for an order item's status reasons. The constructor builds a
 * StatusReasonPageViewModel for this page and both ids, sets its optional Title list (null when
 * omitted), and binds it before the XAML loads.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItemStatusReasons;
using Sydabex.Mobile.Extensions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderStatusReason
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatusReasonPageView : PopupPage
    {
        /// <summary>
        /// The cast relies on the binding context being the view model the constructor set.
        /// </summary>
        StatusReasonPageViewModel ViewModel => (StatusReasonPageViewModel)BindingContext;

        public StatusReasonPageView(int idOrder, int idOrderItem, List<string> title = null)
        {
            var vm = new StatusReasonPageViewModel(this, idOrder, idOrderItem);
            vm.Title = title;
            this.BindingContext = vm;

            InitializeComponent();
        }
    }
}
