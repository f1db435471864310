/*
 * Code-behind for a view compiled from its XAML markup, which it loads on construction.
 */
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientCompanySelectorView
    {
        public ClientCompanySelectorView()
        {
            // Builds the elements declared in the XAML; until it runs, the view has no content.
            InitializeComponent();
        }
    }
}
