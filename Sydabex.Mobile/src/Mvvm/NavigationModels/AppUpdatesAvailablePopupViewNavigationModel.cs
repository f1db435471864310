/*
 * Internal navigation payload exposing the new version's download URL as a public field.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;


namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    class AppUpdatesAvailablePopupViewNavigationModel : BaseNavigationData
    {
        public string UrlForNewVersionDownload;
    }
}
