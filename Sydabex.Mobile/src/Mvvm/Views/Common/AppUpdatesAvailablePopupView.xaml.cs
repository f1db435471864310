/*
 * Code-behind for an Rg.Plugins.Popup page whose content comes entirely from its compiled XAML
 * layout.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppUpdatesAvailablePopupView : PopupPage
    {
        public AppUpdatesAvailablePopupView()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
