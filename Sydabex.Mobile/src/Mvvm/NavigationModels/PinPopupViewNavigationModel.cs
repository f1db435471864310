/*
 * Popup payload with the username and a flag for whether a PIN is required.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class PinPopupViewNavigationModel : BaseNavigationData
    {
        public string Username { get; set; }

        public bool IsPinRequired { get; set; }
    }
}
