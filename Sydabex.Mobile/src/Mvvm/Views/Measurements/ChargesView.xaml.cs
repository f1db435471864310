/*
 * Builds a Xamarin.Forms page from its XAML and sets how each item in its TaskPrices layout is
 * rendered.
 */
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class ChargesView : ContentPage
    {
        public ChargesView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the XAML-named TaskPrices; each
            // bound item then gets a view from CreateChargeItemView.
            BindableLayout.SetItemTemplate(TaskPrices, new DataTemplate(CreateChargeItemView));
        }
    }
}
