using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecificationFormView : ContentPage
    {
    }
}
