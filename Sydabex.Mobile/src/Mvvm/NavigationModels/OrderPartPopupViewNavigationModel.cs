/*
 * Order payload for the part popup, adding the part data model, a charge-to-part conversion flag
 * and a currency id.
 */
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderPartPopupViewNavigationModel : BaseOrderNavigationData
    {
        public OrderPartDataModel OrderPartDataModel { get; set; }

        public bool ChargeToPartConversion { get; set; }

        public int CurrencyId { get; set; }
    }
}
