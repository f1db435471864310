/*
 * A Xamarin.Forms list cell whose history button and text editor have their attached behaviors
 * removed whenever the cell leaves the screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Sydabex.Mobile.UserControl.MeasurementFields;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFieldTextArea : ViewCell
    {
        public MeasurementFieldTextArea()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Clearing the collection detaches each behavior from its view; both views are
            // cleared, not just one.
            HistoryButton.Behaviors.Clear();

            MeasurementFieldEditor.Behaviors.Clear();
        }	
	}
}
