/*
 * Code-behind for the label settings popup; the constructor loads its XAML-defined layout.
 */
using Sydabex.Mobile.Mvvm.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Reports
{
    public partial class LabelSettingsPopupView
    {
        public LabelSettingsPopupView()
        {
            InitializeComponent();
        }

    }
}
