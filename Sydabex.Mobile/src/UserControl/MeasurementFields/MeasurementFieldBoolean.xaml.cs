/*
 * A list cell whose layout comes from compiled XAML; it detaches every behavior from its history
 * button each time the cell disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFieldBoolean : ViewCell
    {
        public MeasurementFieldBoolean()
        {
            InitializeComponent();
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // This class never re-adds cleared behaviors, so a reappearing cell lacks them.
            HistoryButton.Behaviors.Clear();
        }
    }
}
