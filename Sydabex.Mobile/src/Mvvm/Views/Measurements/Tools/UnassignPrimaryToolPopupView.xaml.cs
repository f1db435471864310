/*
 * Popup page (Rg.Plugins.Popup) whose layout comes from XAML compiled at build time and loaded on
 * construction.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnassignPrimaryToolPopupView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public UnassignPrimaryToolPopupView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();            
        }
    }
}
