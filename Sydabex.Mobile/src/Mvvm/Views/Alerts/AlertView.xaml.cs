/*
 * Code-behind for a popup page whose layout is declared in XAML and compiled at build time.
 */
namespace Sydabex.Mobile.Mvvm.Views.Alerts {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AlertView : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public AlertView() {
            // Loads the XAML-declared content into this page; skipping it leaves the popup without
            // its controls.
            this.InitializeComponent();
        }
    }
}
