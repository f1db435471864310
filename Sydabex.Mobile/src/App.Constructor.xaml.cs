/*
 * Constructs the Xamarin.Forms application, loading its XAML markup through the generated
 * InitializeComponent call.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
