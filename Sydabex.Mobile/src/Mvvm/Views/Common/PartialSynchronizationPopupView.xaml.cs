/*
 * Code-behind for a popup page from Rg.Plugins.Popup whose layout comes from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartialSynchronizationPopupView : PopupPage
    {
        public PartialSynchronizationPopupView()
        {
            // Builds the XAML-defined layout, so this must run before any named element is used.
            InitializeComponent();
        }
    }
}
