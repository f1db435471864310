/*
 * Builds the dropdown field's view and, when it disappears, removes every behavior from its picker
 * and history button.
 */
namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public partial class MeasurementFieldDropdown
    {
        public MeasurementFieldDropdown()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Removing the behaviors detaches each one from its element.
            Picker.Behaviors.Clear();
            HistoryButton.Behaviors.Clear();
        }
    }
}
