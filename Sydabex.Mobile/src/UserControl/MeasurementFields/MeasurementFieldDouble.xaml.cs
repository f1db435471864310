/*
 * A list cell that detaches the behaviors on its XAML-defined entry and history button once the
 * cell disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public partial class MeasurementFieldDouble : ViewCell
    {
        public MeasurementFieldDouble()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Clearing detaches each behavior from its view; nothing here reattaches them if the
            // cell appears again.
            FieldEntry.Behaviors.Clear();
            HistoryButton.Behaviors.Clear();
        }
    }
}
