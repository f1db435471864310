/*
 * Popup payload with the available label row and column counts, a report definition number and an
 * order-level report flag.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class LabelSettingsPopupViewNavigationModel : BaseNavigationData
    {
        public int AvailableRowCount { get; set; }

        public int AvailableColumnCount { get; set; }

        public int ReportDefinition { get; set; }

        public bool OrderLevelReport { get; set; }
    }
}
