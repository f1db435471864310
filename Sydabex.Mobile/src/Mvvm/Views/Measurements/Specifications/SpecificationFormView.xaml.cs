using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    [XamlFilePath("Mvvm\\Views\\Measurements\\Specifications\\SpecificationFormView.xaml")]
    public partial class SpecificationFormView : ContentPage
    {
        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentPage SpecificationForm;

        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.DataTemplate MeasurementSet;

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SpecificationFormView));
            SpecificationForm = this.FindByName<global::Xamarin.Forms.ContentPage>("SpecificationForm");
            MeasurementSet = this.FindByName<global::Xamarin.Forms.DataTemplate>("MeasurementSet");
        }
    }
}
