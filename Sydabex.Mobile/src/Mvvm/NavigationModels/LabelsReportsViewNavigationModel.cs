/*
 * Order item payload for the labels and reports view, adding no members.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class LabelsReportsViewNavigationModel : BaseOrderItemNavigationData
    {
    }
}
