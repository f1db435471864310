/*
 * Code-behind for a list cell that clears its HistoryButton's behaviors when the cell disappears.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
	public partial class MeasurementFieldLabel : ViewCell
	{
		
		public MeasurementFieldLabel ()
		{
			// Assigns the XAML-named HistoryButton field, which OnDisappearing uses later.
			InitializeComponent ();
		}

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            HistoryButton.Behaviors.Clear();
        }
    }
}
