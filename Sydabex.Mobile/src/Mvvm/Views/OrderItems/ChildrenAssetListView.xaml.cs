
/*
 * Shows a popup page whose layout is declared in XAML compiled at build time; the code-behind only
 * loads that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

using Sydabex.Mobile.Converter;
using Rg.Plugins.Popup.Animations;
using Sydabex.Sync;
using Sydabex.Sync.Models;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildrenAssetListView : PopupPage {

        public ChildrenAssetListView() {
            // Builds the XAML-declared controls, so none of them exist before this call returns.
            InitializeComponent();
        }
    }
}
