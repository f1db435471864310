/*
 * Date-time popup payload with the same optional date and event name members as the date popup.
 */
using System;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SelectDateTimePopupViewNavigationModel : BaseNavigationData
    {

        public DateTime? Date { get; set; }

        public string EventName { get; set; }
    }
}
