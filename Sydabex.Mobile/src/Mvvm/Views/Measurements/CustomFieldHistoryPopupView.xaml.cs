/*
 * A popup page whose layout comes from its XAML, compiled at build time; the class adds no
 * behaviour.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomFieldHistoryPopupView : PopupPage
    {
        public CustomFieldHistoryPopupView()
        {
            // Builds the XAML-defined content; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
