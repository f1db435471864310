/*
 * Navigation data with one flag marking a first-time configuration run.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ClientManagerViewNavigationModel : BaseNavigationData
    {
        public bool FirstTimeConfiguration { get; set; }
    }
}
