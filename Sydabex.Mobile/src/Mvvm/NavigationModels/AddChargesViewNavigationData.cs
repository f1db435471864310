/*
 * Navigation payload for adding charges: order data plus a currency id.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AddChargesViewNavigationData : BaseOrderNavigationData
    {
        public int CurrencyId { get; set; }
    }
}
