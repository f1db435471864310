/*
 * Sets up a Xamarin.Forms page whose compiled XAML is loaded when the page is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartsLaborView : ContentPage
    {
        public PartsLaborView()
        {
            InitializeComponent();
        }
    }
}
