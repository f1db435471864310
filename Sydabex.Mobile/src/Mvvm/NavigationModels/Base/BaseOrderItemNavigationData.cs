/*
 * Navigation payload carrying a service order item id, an optional batch id and a display priority
 * model. The parameterless constructor leaves the item id at zero.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.NavigationModels.Base
{
    public class BaseOrderItemNavigationData : BaseNavigationData
    {
        public int ServiceOrderItemId { get; set; }

        public int? SelectedBatchId { get; set; }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }


        public BaseOrderItemNavigationData(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }
        public BaseOrderItemNavigationData() { }

    }
}
