/*
 * Order item payload for the work status popup, adding no members.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrderItemWorkStatusPopupViewNavigationModel : BaseOrderItemNavigationData
    {
    }
}
