namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    using System.Runtime.CompilerServices;
    using Exceptions;
    using FFImageLoading.Forms;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.AppCenter.Crashes;
    using Sydabex.Mobile.ModuleCore.Models.ValueObject;
    using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
    using Sydabex.Mobile.ValueObjects;
    using Sydabex.Shared;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using ModuleCore.Mvvm.ViewModel;
    using ModuleCore.Mvvm.ViewModel.Base.Model;
    using Resource.Localization;

    [XamlFilePath("Mvvm\\Views\\Measurements\\ChargesView.xaml")]
    public partial class ChargesView: global::Xamarin.Forms.ContentPage
    {
    }    
}
