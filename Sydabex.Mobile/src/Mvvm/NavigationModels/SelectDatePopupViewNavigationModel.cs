/*
 * Date popup payload with an optional date and an event name string.
 */
using System;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SelectDatePopupViewNavigationModel : BaseNavigationData
    {

        public DateTime? Date { get; set; }

        public string EventName { get; set; }
    }
}
