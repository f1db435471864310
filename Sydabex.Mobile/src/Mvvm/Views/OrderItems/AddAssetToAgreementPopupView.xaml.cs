/*
 * Code-behind for a popup page whose layout comes from its paired XAML file.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class AddAssetToAgreementPopupView : PopupPage
    {
        public AddAssetToAgreementPopupView()
        {
            // Builds the XAML-declared controls; they are unavailable until this call runs.
            InitializeComponent();
        }

    }
}
