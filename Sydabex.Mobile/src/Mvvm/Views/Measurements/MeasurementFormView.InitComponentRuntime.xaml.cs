using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
	[XamlFilePath("Mvvm\\Views\\Measurements\\MeasurementFormView.xaml")]
	public partial class MeasurementFormView : ContentView
	{
		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentView MeasurementForm;

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MeasurementFormView));
            MeasurementForm = this.FindByName<global::Xamarin.Forms.ContentView>("MeasurementForm");
        }
	}
}
