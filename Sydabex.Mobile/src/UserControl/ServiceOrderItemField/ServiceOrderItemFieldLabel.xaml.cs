/*
 * Code-behind for a ViewCell whose content comes from compiled XAML, loaded by InitializeComponent
 * in its constructor.
 */
namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceOrderItemFieldLabel : ViewCell
    {
        public ServiceOrderItemFieldLabel()
        {
            this.InitializeComponent();
        }
    }
}
