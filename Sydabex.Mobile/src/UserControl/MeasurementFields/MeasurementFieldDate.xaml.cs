/*
 * A Xamarin.Forms list cell for a date measurement field that builds its XAML layout on
 * construction and detaches the behaviors of its two buttons and entry when it leaves the screen.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public partial class MeasurementFieldDate : ViewCell
    {
        public MeasurementFieldDate ()
        {
            InitializeComponent ();
		}
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            HistoryButton.Behaviors.Clear();
            CalendarButton.Behaviors.Clear();
            FieldEntry.Behaviors.Clear();
        }
    }
}
