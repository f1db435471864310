/*
 * Code-behind for a popup page whose layout is compiled from its XAML at build time.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SyncServiceOrderView : Rg.Plugins.Popup.Pages.PopupPage
    {

        public SyncServiceOrderView()
        {
            // Builds the XAML-declared controls, so named elements are null until this returns.
            InitializeComponent();
        }
    }
}
