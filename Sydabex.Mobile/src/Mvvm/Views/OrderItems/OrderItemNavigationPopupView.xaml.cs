/*
 * Code-behind for a popup page whose layout is compiled XAML that the constructor loads.
 */
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemNavigationPopupView : PopupPage
    {
        public OrderItemNavigationPopupView()
        {
            // Creates the XAML-declared controls, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
