/*
 * Code-behind for a XAML-compiled list cell whose layout comes entirely from its markup.
 */
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceOrderItemFieldBoolean : Xamarin.Forms.ViewCell
    {
        public ServiceOrderItemFieldBoolean()
        {
            // Builds the XAML-declared content; without this call the cell has no child views.
            InitializeComponent();
        }
    }
}
