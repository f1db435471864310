/*
 * Code-behind for a Xamarin.Forms view; the constructor only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
        public MeasurementFormView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }

        ~MeasurementFormView()
        {
        }
    }
}
