using Sydabex.Mobile.Mvvm.Models.Measurement;
using Sydabex.Mobile.Mvvm.Services;
using Sydabex.Mobile.Mvvm.Validations;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Measurement;
using Sydabex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
        public MeasurementFormView()
        {
            // Loads the compiled XAML layout; named child elements stay null until this call has
            // run.
            InitializeComponent();
        }

        ~MeasurementFormView()
        {
        }
    }
}
