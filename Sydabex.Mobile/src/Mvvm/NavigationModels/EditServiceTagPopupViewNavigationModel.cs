/*
 * Order item navigation data with service notes, tag and an optional asset vendor id for editing.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EditServiceTagPopupViewNavigationModel : BaseOrderItemNavigationData
    {
        public string ServiceNotes { get; set; }
        public string ServiceTag { get; set; }
        public int? AssetVendorId { get; set; }
    }
}
