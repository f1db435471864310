/*
 * Popup page whose layout is defined in its XAML, which is compiled at build time.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementPointMenuView : PopupPage
    {
        public MeasurementPointMenuView()
        {
            // Loads the XAML controls; without this call the popup is empty.
            InitializeComponent();
        }
    }
}
