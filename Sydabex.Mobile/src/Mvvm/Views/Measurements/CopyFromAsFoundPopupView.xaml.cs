namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Copy From As Found Popup View View
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CopyFromAsFoundPopupView : PopupPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CopyFromAsFoundPopupView()
        {
            // Builds the compiled XAML, which sets AutoWireViewModel; this constructor assigns no
            // binding context itself.
            this.InitializeComponent();
        }
    }
}
