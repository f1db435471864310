/*
 * Code-behind for a popup page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemWorkStatusPopupView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public OrderItemWorkStatusPopupView()
        {
            // Builds the XAML-declared controls, so they exist before anything touches them.
            InitializeComponent();
        }
    }
}
