/*
 * Popup page built on Rg.Plugins.Popup whose constructor only loads the layout declared in its
 * XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class EditMeasurementPointsUomPopupView : PopupPage
    {
        public EditMeasurementPointsUomPopupView()
        {
            InitializeComponent();
        }
    }
}
