/*
 * Code-behind for a popup page whose compiled XAML markup the constructor loads.
 */
using Rg.Plugins.Popup.Pages;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotesReasonListPopupView : PopupPage
	{
		public NotesReasonListPopupView ()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent ();
		}
	}
}
