/*
 * Order payload for the order info view, adding nothing beyond the order id.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderInfoViewNavigationModel : BaseOrderNavigationData
    {
    }
}
