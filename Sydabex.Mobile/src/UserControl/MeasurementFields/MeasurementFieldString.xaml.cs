/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from its compiled XAML markup.
 */
namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFieldString : ViewCell
    {
        public MeasurementFieldString()
        {
            // Builds the views declared in the XAML; without this call the cell has no content.
            this.InitializeComponent();
        }
    }
}
