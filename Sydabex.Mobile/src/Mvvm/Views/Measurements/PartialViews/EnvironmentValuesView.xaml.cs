/*
 * Code-behind for a XAML content view whose constructor only loads its compiled markup.
 */
using Sydabex.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EnvironmentValuesView : ContentView
	{
		public EnvironmentValuesView ()
		{
			// Named XAML elements stay null until this runs.
			InitializeComponent ();

		}
	}
}
