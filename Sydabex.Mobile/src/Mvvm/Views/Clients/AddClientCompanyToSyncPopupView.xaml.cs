/*
 * Popup page whose constructor only builds its content from the paired XAML markup.
 */
using Sydabex.Mobile.Mvvm;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Clients {
    public partial class AddClientCompanyToSyncPopupView : PopupPage {
        public AddClientCompanyToSyncPopupView() {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
