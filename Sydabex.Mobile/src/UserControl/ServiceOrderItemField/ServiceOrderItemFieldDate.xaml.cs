/*
 * Code-behind for a Xamarin.Forms list cell whose layout is declared in its paired XAML.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl.FontAwesome;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    public partial class ServiceOrderItemFieldDate : ViewCell
    {
        public ServiceOrderItemFieldDate()
        {
            // Builds the XAML-declared views; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
