/*
 * Code-behind for a compiled XAML view whose constructor only builds the markup's elements.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools.ToolRanges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolRangeSelectorView
    {
        public ToolRangeSelectorView()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
