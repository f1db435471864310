/*
 * Creates the client manager page, whose layout is compiled from its XAML at build time.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientManagerView : ContentPage
    {
        #region CONSTRUCTORS

        public ClientManagerView()
        {
            // Loads the XAML-declared controls; named elements stay null until this call runs.
            this.InitializeComponent();
        }

        #endregion
    }
}
