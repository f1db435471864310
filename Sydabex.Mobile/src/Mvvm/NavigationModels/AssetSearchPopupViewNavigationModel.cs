/*
 * Order navigation data for an asset search popup: client company, search text, current results
 * and the order items already present.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sydabex.Data.Views.Assets;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AssetSearchPopupViewNavigationModel : BaseOrderNavigationData
    {
        public int ClientCompanyId { get; set; }
        public ObservableCollection<ClientAssetView> SearchResultAssetViews { get; set; }        
        /// <summary>
        /// Holds order item models rather than asset views.
        /// </summary>
        public List<OrderItemModel> ExistingAssetViews { get; set; }      
        public string SearchString { get; set; }
    }
}
