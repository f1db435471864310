using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions;
using System.Diagnostics.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Conditions
{
    public partial class ConditionView : ContentPage
    {
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml<ConditionView>(typeof(ConditionView));
            this.ConditionViewPage = this.FindByName<ContentPage>("ConditionViewPage");
        }

        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ContentPage ConditionViewPage;
    }
}
