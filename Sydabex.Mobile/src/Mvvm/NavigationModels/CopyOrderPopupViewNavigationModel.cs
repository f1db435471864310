/*
 * Navigation data carrying a service order id supplied at construction.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class CopyOrderPopupViewNavigationModel : BaseNavigationData
    {
        public int ServiceOrderId;

        /// <summary>
        /// No parameterless constructor exists, so every caller supplies the id.
        /// </summary>
        public CopyOrderPopupViewNavigationModel(int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
        }
    }
}
