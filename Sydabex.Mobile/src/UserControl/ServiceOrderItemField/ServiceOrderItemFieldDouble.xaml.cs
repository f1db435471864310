/*
 * Declares a XAML-compiled list cell and a sealed entry control that derives from SydabexEntry,
 * with itself as the type argument.
 */
namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    using Sydabex.Mobile.UserControl.SydabexControls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceOrderItemFieldDouble : ViewCell
    {
        public ServiceOrderItemFieldDouble()
        {
            // Builds the cell's controls from its compiled XAML; named children are unset until
            // this runs.
            this.InitializeComponent();
        }
    }

    public sealed class ServiceOrderItemEntry : SydabexEntry<ServiceOrderItemEntry>
    {
        public ServiceOrderItemEntry()
        {
            // Handler comes from SydabexEntry; saving happens on Unfocused, not per keystroke.
            this.TextChanged += OnTextChanged;
        }
    }
}
