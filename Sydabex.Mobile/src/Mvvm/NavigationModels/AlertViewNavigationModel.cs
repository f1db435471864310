/*
 * Bundles the text, button captions, automation id and async callbacks an alert view needs.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AlertViewNavigationModel : BaseNavigationData
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string AcceptTitle { get; set; }
        public string DismissTitle { get; set; }
        public string PopupAutomationId { get; set; }
        public bool IsConfirmationAlert { get; set; }

        /// <summary>
        /// Async callbacks the alert can await; either stays null unless the caller sets it.
        /// </summary>
        public Func<Task> AcceptDelegate { get; set; }
        public Func<Task> CancelDelegate { get; set; }
    }
}
