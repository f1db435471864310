/*
 * Charges view reuses the base order item navigation data unchanged.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ChargesViewNavigationModel:BaseOrderItemNavigationData
    {
       
    }
}
