/*
 * Page whose content is defined entirely in compiled XAML, with no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AsFoundFormView : ContentPage
	{
		public AsFoundFormView()
		{
			// Loads the XAML layout; named elements stay null until this call runs.
			InitializeComponent();
		}
	}
}
