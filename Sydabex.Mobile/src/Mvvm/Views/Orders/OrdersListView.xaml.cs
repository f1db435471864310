/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    public partial class OrdersListView : ContentPage {
        public OrdersListView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
