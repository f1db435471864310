/*
 * Code-behind for a popup page whose layout comes from its compiled XAML, with no logic of its
 * own.
 */
using Sydabex.Mobile.UserControl.FontAwesome;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNextServicePopupView : PopupPage
    {
        public ChangeNextServicePopupView()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
