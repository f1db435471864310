/*
 * Popup page whose constructor only builds the controls declared in its XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class EditServiceTagPopupView : PopupPage
    {
        public EditServiceTagPopupView()
        {
            InitializeComponent();
        }
    }
}
