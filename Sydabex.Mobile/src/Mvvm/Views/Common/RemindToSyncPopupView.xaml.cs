/*
 * Code-behind for a popup page whose whole layout comes from its compiled XAML.
 */
namespace Sydabex.Mobile.Mvvm.Views.Common
{
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemindToSyncPopupView : PopupPage
    {
        public RemindToSyncPopupView()
        {
            // Builds the controls defined in XAML; named elements stay null until this call runs.
            InitializeComponent();            
        }
    }
}
