/*
 * Xamarin.Forms content page whose constructor only loads its XAML-defined layout.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class LabelsReportsView : ContentPage
    {
        public LabelsReportsView()
        {
            // Named elements from the XAML are not set until this call has run.
            InitializeComponent();
        }
    }
}
