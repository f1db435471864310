/*
 * Code-behind for a popup page whose layout is defined in paired XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class SpecificationChannelsPopupView : PopupPage
    {
        public SpecificationChannelsPopupView() {
            // Builds the XAML layout; named elements stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
