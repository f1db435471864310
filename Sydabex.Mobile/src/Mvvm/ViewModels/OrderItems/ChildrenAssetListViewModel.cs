/*
 * Shows, in a popup, the child assets of an agreement asset that AssetSearchPopupViewModel passes
 * in through navigation data. The list is set once during initialization, and the only command
 * closes the popup.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Sydabex.Data.Views.Assets;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class ChildrenAssetListViewModel : BaseViewModel
    {
        #region Private members

        /// <summary>
        /// Backing field for the child list. Its setter raises change notification for the bound
        /// list.
        /// </summary>
        private ObservableCollection<ClientAssetView> _childrenAssetViews;
        private SydabexCommand _closePopupWindowCommand;

        #endregion

        #region Lifecycle

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ChildrenAssetListViewNavigationModel>();
            // The collection from the navigation model is used as is. The sender builds it as a
            // fresh ObservableCollection, so this popup works on that copy.
            ChildrenAssetViews = data.ChildrenAssetViews;
            
            await base.InitializeAsync(navigationData);
        }

        #endregion

        #region Properties

        public ObservableCollection<ClientAssetView> ChildrenAssetViews
        {
            get => _childrenAssetViews;
            set
            {
                _childrenAssetViews = value;
                OnPropertyChanged(nameof(ChildrenAssetViews));
            }
        }

        /// <summary>
        ///  Close Popup Window
        /// </summary>
        public SydabexCommand ClosePopupWindowCommand => _closePopupWindowCommand ?? (_closePopupWindowCommand = new SydabexCommand(
                                                        async () =>
                                                        {
                                                            // Only closes the popup. Nothing is sent back to the
                                                            // asset search popup.
                                                            await NavigationService.PopPopupAsync(animate: true);
                                                        }));

        #endregion
    }
}
