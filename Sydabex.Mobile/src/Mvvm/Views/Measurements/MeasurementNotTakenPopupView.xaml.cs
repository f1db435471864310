/*
 * Popup page whose content and layout come from its paired XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class MeasurementNotTakenPopupView : PopupPage
    {
        public MeasurementNotTakenPopupView()
        {
            // Builds the XAML-declared controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
