/*
 * Order item payload that also records which measurement view page is involved.
 */
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ReferenceStandardNavigationModel : BaseOrderItemNavigationData
    {
        public MeasurementViewPage MeasurementViewPage { get; set; }
    }
}
