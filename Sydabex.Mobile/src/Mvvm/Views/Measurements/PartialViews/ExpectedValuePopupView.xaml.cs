/*
 * Code-behind for a popup page that derives from the Rg.Plugins.Popup PopupPage and builds its
 * layout from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpectedValuePopupView: PopupPage
    {
        #region Constructors

        public ExpectedValuePopupView()
        {
            // Builds the page's XAML-declared content; this must run first, or those controls
            // remain null.
            InitializeComponent();
        }

        #endregion Constructors
    }

}
