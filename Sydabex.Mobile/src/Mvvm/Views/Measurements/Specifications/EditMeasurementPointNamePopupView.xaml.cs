/*
 * Code-behind for a popup page from Rg.Plugins.Popup whose XAML layout is compiled at build time.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditMeasurementPointNamePopupView : PopupPage
    {
        public EditMeasurementPointNamePopupView()
        {
            // Builds the layout from the paired XAML, so named elements are usable only after this
            // call.
            InitializeComponent();
        }
    }
}
