/*
 * Sets up the charges page, binds it to its view model, then shows or locks charge controls
 * according to two stored preferences.
 */
using Sydabex.Core.Constants;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using System;
using System.Diagnostics;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class ChargesView : ContentPage
    {
        public ChargesView(ChargesViewModel viewModel)
        {
            InitializeComponent();
            try
            {
                BindingContext = viewModel;
                viewModel.Navigation = Navigation;
                // Runs after the binding context is set; any exception here is only written to
                // debug output, so the page still opens.
                SetFlags();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        private void SetFlags()
        {
            // A missing preference defaults to "True", so general charges show unless stored as
            // false.
            if (bool.Parse(Preferences.Get(AppConstants.DISPLAY_GENERAL_CHARGES_FLAG, true.ToString())) == true)
            {
                Charges.IsVisible = true;
            }

            // Defaults to "False", leaving the three checkboxes editable and task prices visible.
            if (bool.Parse(Preferences.Get(AppConstants.DISPLAY_NTE_CHARGES_FLAG, false.ToString())))
            {
                PartsChargesCheckbox.IsEditable = false;
                ServiceChargesCheckbox.IsEditable = false;
                LaborChargesCheckbox.IsEditable = false;
                TaskPrices.IsVisible = false;
            }
            BindingContext = BindingContext;
        }
    }
}
