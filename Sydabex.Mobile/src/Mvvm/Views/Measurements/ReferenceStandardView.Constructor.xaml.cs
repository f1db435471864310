/*
 * Builds a Xamarin.Forms page whose XAML markup is compiled at build time and loaded when the page
 * is constructed.
 */
using Microsoft.AppCenter.Crashes;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferenceStandardView : ContentPage
    {
        public ReferenceStandardView()
        {
            // Loads the compiled XAML; elements named in markup stay null until this call returns.
            InitializeComponent();
        }

    }
}
