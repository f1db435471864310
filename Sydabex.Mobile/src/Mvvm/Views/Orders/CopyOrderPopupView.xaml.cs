/*
 * Code-behind for a popup page built on Rg.Plugins.Popup's PopupPage, with its XAML compiled at
 * build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CopyOrderPopupView : PopupPage
    {
        public CopyOrderPopupView()
        {
            // Loads the XAML layout, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
