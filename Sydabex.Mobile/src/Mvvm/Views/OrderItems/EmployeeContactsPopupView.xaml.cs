/*
 * Code-behind for a popup page from the Rg.Plugins.Popup library, with its XAML compiled at build
 * time.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeContactsPopupView : PopupPage
    {
        public EmployeeContactsPopupView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
