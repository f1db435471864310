using Rg.Plugins.Popup.Pages;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
	[XamlFilePath("Mvvm\\Views\\OrderItems\\AssetSearchPopupView.xaml")]
	public partial class AssetSearchPopupView : PopupPage
	{
	}
}
