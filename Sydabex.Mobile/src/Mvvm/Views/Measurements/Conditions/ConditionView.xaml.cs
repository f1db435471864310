/*
 * Xamarin.Forms page whose content is defined entirely in its XAML markup.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.ConditionViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Conditions
{
    public partial class ConditionView : ContentPage
    {
        public ConditionView()
        {
            // Loads the controls declared in XAML; without this call the page shows nothing.
            this.InitializeComponent();
        }
    }
}
