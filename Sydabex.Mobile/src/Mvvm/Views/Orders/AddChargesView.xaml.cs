/*
 * Xamarin.Forms page with no logic beyond building its XAML-declared content.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    public partial class AddChargesView : ContentPage
    {
        public AddChargesView()
        {
            InitializeComponent();
        }
    }
}
