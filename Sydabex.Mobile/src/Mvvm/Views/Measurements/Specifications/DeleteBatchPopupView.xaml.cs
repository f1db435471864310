/*
 * Code-behind for a popup page built on Rg.Plugins.Popup, whose XAML is compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteBatchPopupView : PopupPage
    {
        public DeleteBatchPopupView()
        {
            // Builds the compiled XAML content; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
