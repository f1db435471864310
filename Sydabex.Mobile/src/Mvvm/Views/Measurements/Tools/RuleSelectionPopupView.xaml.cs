/*
 * Code-behind for a Rg.Plugins.Popup page whose content is defined in its XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    public partial class RuleSelectionPopupView : PopupPage
    {
        public RuleSelectionPopupView()
        {
            // Loads the XAML-declared layout; without it the popup shows nothing.
            InitializeComponent();
        }
    }
}
