/*
 * Passes client info models to a popup as navigation data.
 */
using System.Collections.ObjectModel;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class AddClientCompanyToSyncPopupViewNavigationModel : BaseNavigationData
    {
        /// <summary>
        /// Stores the caller's collection reference, not a copy.
        /// </summary>
        public ObservableCollection<ClientInfoDataModel> ClientInfoDataModels { get; set; }
    }
}
