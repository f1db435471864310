/*
 * Order navigation data handing a child asset list view its observable collection of client asset
 * views.
 */
using System.Collections.ObjectModel;
using Sydabex.Data.Views.Assets;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ChildrenAssetListViewNavigationModel : BaseOrderNavigationData
    {
        public ObservableCollection<ClientAssetView> ChildrenAssetViews { get; set; }        
    }
}
