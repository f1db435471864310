/*
 * Holds settable data for one entry: a title, an icon source, a target type, a back-navigation
 * flag and navigation arguments. It has no behavior of its own.
 */
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.Views.Alerts;
using Sydabex.Mobile.Mvvm.Views.Common;
using Sydabex.Mobile.NavigationServices;
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views
{
    public class MasterPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
        public bool NavigateBack { get; set; }
        /// <summary>
        /// This is the same INavigationData type that NavigationService passes to a view model's
        /// InitializeAsync.
        /// </summary>
        public INavigationData NavigationArguments { get; set; }
    }
}
