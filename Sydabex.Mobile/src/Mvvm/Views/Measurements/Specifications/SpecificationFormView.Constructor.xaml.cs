/*
 * Loads the page's XAML, then gives the MeasurementSets list an item template built by a loader
 * that is handed this page.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecificationFormView : ContentPage
    {
        #region CONSTRUCTORS

        public SpecificationFormView()
        {
            // Runs first because it assigns MeasurementSets, which the next line uses.
            InitializeComponent();
            // This page is the only parentValues entry.
            MeasurementSets.ItemTemplate = new DataTemplate(new cm { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        #endregion
    }
}
