using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingAnimationView : PopupPage
    {
        public LoadingAnimationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disables the hardware back button for Android users.
        /// </summary>
        /// <returns>True to disable closing, false otherwise.</returns>
        protected override bool OnBackButtonPressed()
        {
            // Reporting the press as handled keeps the overlay open, so only code can dismiss it.
            return true;
        }
    }
}
