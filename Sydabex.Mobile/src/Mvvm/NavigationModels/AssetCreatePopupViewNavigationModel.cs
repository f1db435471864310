/*
 * Navigation payload giving an asset-creation popup the client company id.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AssetCreatePopupViewNavigationModel : BaseNavigationData
    {
        public int ClientCompanyId { get; set; }
    }
}
