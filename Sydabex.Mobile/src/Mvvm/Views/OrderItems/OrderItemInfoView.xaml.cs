/*
 * Code-behind for a Xamarin.Forms content view whose layout and bindings come from its paired
 * XAML.
 */
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class OrderItemInfoView : ContentView
    {
        public OrderItemInfoView()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
