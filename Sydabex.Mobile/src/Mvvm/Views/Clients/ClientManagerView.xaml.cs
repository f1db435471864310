/*
 * A Xamarin.Forms page for managing clients that loads its XAML layout and ignores hardware back
 * presses while its bound view model is busy.
 */
using Sydabex.Mobile.Mvvm.Models;
using Sydabex.Mobile.Mvvm.Views.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Rg.Plugins.Popup.Services;
using Sydabex.Localization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Clients
{
    public partial class ClientManagerView : ContentPage
    {
        public ClientManagerView()
        {
            try
            {
                InitializeComponent();
            }
            catch { }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page stays open while work is
            // running.
            if (this.BindingContext is BaseViewModel viewModel && viewModel.IsBusy == true)
                return true;

            base.OnBackButtonPressed();
            return (this.BindingContext as BaseViewModel).IsBusy;
        }
    }
}
