/*
 * Code-behind for a Rg.Plugins.Popup page whose content is defined in compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectDatePopupView : PopupPage
    {
        /// <summary>
        /// Loads the XAML-defined content.
        /// </summary>
        public SelectDatePopupView() => InitializeComponent();
    }
}
