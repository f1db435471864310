/*
 * Code-behind for a Xamarin.Forms login page that only builds its XAML-declared layout when
 * constructed.
 */
using System.Runtime.Versioning;
using Sydabex.Mobile.Mvvm.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
    {
        public LoginView()
        {
            // Creates the XAML-declared controls, which are compiled at build time; named elements
            // exist only after this call.
            InitializeComponent();
        }
        
        ~LoginView()
        {
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
