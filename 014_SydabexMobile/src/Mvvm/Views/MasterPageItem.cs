using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Areas;
using Sydabex.Mobile.Mvvm.ViewModels.CalibrationTasks;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Files;
using Sydabex.Mobile.Mvvm.ViewModels.Interactive;
using Sydabex.Mobile.Mvvm.ViewModels.NotificationCenter;
using Sydabex.Mobile.Mvvm.ViewModels.Requests;
using Sydabex.Mobile.Mvvm.ViewModels.Sync;
using Sydabex.Mobile.Mvvm.ViewModels.Workflows;
using Sydabex.Mobile.Mvvm.Views.Alerts;
using Sydabex.Mobile.Mvvm.Views.Areas;
using Sydabex.Mobile.Mvvm.Views.CalibrationTasks;
using Sydabex.Mobile.Mvvm.Views.Common;
using Sydabex.Mobile.Mvvm.Views.Files;
using Sydabex.Mobile.Mvvm.Views.Interactive;
using Sydabex.Mobile.Mvvm.Views.NotificationCenter;
using Sydabex.Mobile.Mvvm.Views.Requests;
using Sydabex.Mobile.Mvvm.Views.Sync;
using Sydabex.Mobile.NavigationServices;
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views
{
    /// <summary>
    /// This is one entry of the master menu. TargetType and NavigationArguments describe where the
    /// entry leads and what data goes with it.
    /// </summary>
    public class MasterPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
        /// <summary>
        /// This flag is stored with the entry, but the code in this class does not act on it.
        /// </summary>
        public bool NavigateBack { get; set; }
        public INavigationData NavigationArguments { get; set; }
    }
}
