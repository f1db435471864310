/*
 * A view cell whose layout comes entirely from its compiled XAML; the constructor only builds that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceOrderItemFieldString : ViewCell
    {
        public ServiceOrderItemFieldString()
        {
            InitializeComponent();
        }
    }
}
