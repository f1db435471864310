/*
 * Navigation data handing the Uom popup a measurement set view model, though its property is named
 * for points.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EditMeasurementPointsUomPopupViewNavigationModel : BaseNavigationData
    {
        public SpecificationMeasurementSetViewModel SpecificationMeasurementPointsViewModel { get; set; }
    }
}
