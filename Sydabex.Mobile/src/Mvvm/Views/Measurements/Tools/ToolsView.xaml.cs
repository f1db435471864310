/*
 * Xamarin.Forms page whose constructor only loads the layout from its paired XAML.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    public partial class ToolsView : ContentPage
    {
        public ToolsView()
        {
            InitializeComponent();
        }
    }
}
