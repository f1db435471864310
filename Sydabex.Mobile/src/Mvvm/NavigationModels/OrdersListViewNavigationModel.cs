/*
 * Payload that tells the orders list whether to run the synchronization process.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class OrdersListViewNavigationModel : BaseNavigationData
    {
        public bool RunSynchronizationProcess { get; set; }
    }
}
