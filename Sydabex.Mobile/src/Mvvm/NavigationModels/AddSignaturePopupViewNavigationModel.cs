/*
 * Order navigation data plus a flag marking the signature as the vendor's.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AddSignaturePopupViewNavigationModel : BaseOrderNavigationData
    {
        public bool IsVendorSignature { get; set; }
    }
}
