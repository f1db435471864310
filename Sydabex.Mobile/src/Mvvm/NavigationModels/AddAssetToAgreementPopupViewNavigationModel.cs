using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AddAssetToAgreementPopupViewNavigationModel : BaseOrderNavigationData
    {
        /// <summary>
        /// The service order item of the asset (the item is linked to the chosen plan).
        /// </summary>
        public int ServiceOrderItemServiceId { get; set; }

        public int MasterAgreementId { get; set; }

        public int ClientCompanyId { get; set; }

        public int AssetId { get; set; }
    }
}
