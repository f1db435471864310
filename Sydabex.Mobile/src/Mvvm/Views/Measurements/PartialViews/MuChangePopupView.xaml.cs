/*
 * Popup page whose content is defined entirely in compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MuChangePopupView : PopupPage
{
    public MuChangePopupView()
    {
        // Without this call, the popup shows no content.
        InitializeComponent();
    }
}
