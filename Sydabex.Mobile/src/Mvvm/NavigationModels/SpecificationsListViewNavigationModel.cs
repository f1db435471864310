/*
 * Order item payload for the specifications list, with a measurement batch id, the measurement
 * view page and a standard group name.
 */
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SpecificationsListViewNavigationModel : BaseOrderItemNavigationData
    {
        public int MeasurementBatchId { get; set; }

        public MeasurementViewPage MeasurementViewPage { get; set; }

        public string StandardGroup { get; set; }
    }
}
