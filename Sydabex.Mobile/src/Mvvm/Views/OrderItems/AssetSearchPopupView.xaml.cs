/*
 * Code-behind for a popup page from Rg.Plugins.Popup, whose layout is compiled from XAML.
 */
using Sydabex.Mobile.Mvvm.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssetSearchPopupView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AssetSearchPopupView() : base()
        {
            // Builds the controls declared in the XAML, so the popup shows no content without this
            // call.
            InitializeComponent();
        }
    }
}
