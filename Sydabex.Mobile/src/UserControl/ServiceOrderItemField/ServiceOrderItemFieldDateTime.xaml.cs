/*
 * A list cell whose layout is declared in its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceOrderItemFieldDateTime : ViewCell
    {
        public ServiceOrderItemFieldDateTime()
        {
            // Builds the XAML-declared content; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
