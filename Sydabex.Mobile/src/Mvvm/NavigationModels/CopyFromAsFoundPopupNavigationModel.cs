/*
 * Internal class adding nothing to the base order item navigation data.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    class CopyFromAsFoundPopupNavigationModel : BaseOrderItemNavigationData
    {
    }
}
