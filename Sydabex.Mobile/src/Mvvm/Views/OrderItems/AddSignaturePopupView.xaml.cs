/*
 * Popup page whose layout comes from its paired XAML, compiled at build time.
 */
using Sydabex.Mobile.Converter.Orders;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddSignaturePopupView : PopupPage
    {
        public AddSignaturePopupView()
        {
            // Builds the XAML-declared controls; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
