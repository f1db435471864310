/*
 * Code-behind for a popup page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinPopupView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PinPopupView()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
