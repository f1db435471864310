/*
 * Xamarin.Forms page whose contents are defined in its XAML markup.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class ReferenceStandardView : ContentPage
    {
        public ReferenceStandardView()
        {
            // Named XAML controls exist only after this call.
            InitializeComponent();
        }
    }
}
