using Sydabex.Mobile.Mvvm.ViewModels;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable 0105
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.Models;
using Syncfusion.XForms.TabView;

#pragma warning restore 0105
namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlFilePath("Mvvm\\Views\\OrderItems\\OrderItemsListView.xaml")]
    public partial class OrderItemsListView : ContentPage
    {
    }
}
