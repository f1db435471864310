using GalaSoft.MvvmLight.Command;
using Sydabex.Core.Shared.Constants;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
    }
}
