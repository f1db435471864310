/*
 * Checklist view takes only the inherited order item navigation data.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ChecklistViewNavigationModel : BaseOrderItemNavigationData
    {
    }
}
