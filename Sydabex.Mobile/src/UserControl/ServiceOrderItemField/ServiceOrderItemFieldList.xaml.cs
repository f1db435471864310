/*
 * Code-behind for a list ViewCell whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    public partial class ServiceOrderItemFieldList : Xamarin.Forms.ViewCell
    {
        public ServiceOrderItemFieldList()
        {
            // Loads the XAML layout; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
