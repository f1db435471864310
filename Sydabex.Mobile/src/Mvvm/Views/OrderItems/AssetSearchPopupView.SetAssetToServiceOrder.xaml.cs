/*
 * Part of a popup page that exposes an event for subscribers and builds the page's XAML-defined
 * layout when constructed.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Sydabex.Mobile.Extensions;
using Rg.Plugins.Popup.Navigation;
using Rg.Plugins.Popup.Pages;
using Sydabex.Mobile.Util.Extensions;
using Sydabex.Mobile.Helpers;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class AssetSearchPopupView : PopupPage
    {
        public event EventHandler SetAssetToServiceOrder;

        public AssetSearchPopupView()
        {
            // Loads the XAML markup, so named elements of the page are null until this call runs.
            InitializeComponent();
        }
    }
}
