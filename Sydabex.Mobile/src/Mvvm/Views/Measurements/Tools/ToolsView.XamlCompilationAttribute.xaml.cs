using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolsView : ContentPage
    {
    }
}
