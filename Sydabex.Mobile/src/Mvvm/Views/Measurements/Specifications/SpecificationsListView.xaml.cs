/*
 * Xamarin.Forms page whose content comes entirely from its XAML, built in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class SpecificationsListView : ContentPage
    {
		public SpecificationsListView()
        {
			InitializeComponent();
		}
	}
}
