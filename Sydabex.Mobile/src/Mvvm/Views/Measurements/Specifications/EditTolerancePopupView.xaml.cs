/*
 * Code-behind for a popup page whose layout comes from its paired XAML, loaded during
 * construction.
 */
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class EditTolerancePopupView : PopupPage
    {
        public EditTolerancePopupView()
            : base()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
