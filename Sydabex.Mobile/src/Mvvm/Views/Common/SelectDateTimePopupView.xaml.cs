/*
 * A popup page with no logic of its own; all of its content comes from its XAML markup, which is
 * compiled at build time.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectDateTimePopupView : PopupPage
	{

        public SelectDateTimePopupView ()
		{
			// Builds the elements declared in XAML, so the page would show nothing without this
			// call.
			InitializeComponent ();
		}

    }
}
