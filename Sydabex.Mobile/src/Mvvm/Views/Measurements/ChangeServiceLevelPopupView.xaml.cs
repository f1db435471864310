/*
 * Code-behind for a popup page whose layout comes from compiled XAML; it only loads that markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeServiceLevelPopupView : PopupPage
    {
        public ChangeServiceLevelPopupView()
        {
            // Builds the XAML-declared controls; without this call the popup would show no
            // content.
            InitializeComponent();
        }
    }
}
