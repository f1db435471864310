/*
 * Payload that records whether the sync view was opened from a background run.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SyncServiceOrderViewNavigationModel : BaseNavigationData
    {
        public bool ExecutedFromBackground { get; set; }
    }
}
