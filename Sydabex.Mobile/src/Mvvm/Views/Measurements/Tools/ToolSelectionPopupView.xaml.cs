/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolSelectionPopupView : PopupPage
    {
        public ToolSelectionPopupView()
        {
            // Builds the page's elements from that XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
