/*
 * Popup page whose constructor builds the layout declared in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.Mvvm.ViewModels;
using Rg.Plugins.Popup.Pages;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class AssetCreatePopupView : PopupPage
    {
        public AssetCreatePopupView()
        {
            // Loads the XAML markup; the page's controls exist only after this call.
            InitializeComponent();
        }
    }
}
