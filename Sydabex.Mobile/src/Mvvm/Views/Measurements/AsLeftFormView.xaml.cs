/*
 * Page with no logic of its own, built wholly from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AsLeftFormView : ContentPage
	{
		public AsLeftFormView()
		{
			// Builds the declared controls; any code that touches them must come after this call.
			InitializeComponent();
		}
	}
}
