/*
 * Backs a popup reminding the user to synchronize: it loads its display model on initialization
 * and offers either to start a sync or to dismiss. Both commands clear
 * Settings.IsOrderListOpenedFirst before leaving.
 */
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Common;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class RemindToSyncPopupViewModel : BaseViewModel
    {
        private SydabexCommand _syncNowCommand;
        private SydabexCommand _closePopupCommand;

        public RemindToSyncModel Model { get; set; }

        public RemindToSyncPopupViewModel()
        {
            Model = new RemindToSyncModel();
        }

        /// <summary>
        /// The navigation data is not read and base initialization is not called; only the model
        /// loads.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            await Model.InitAsync();
        }

        public SydabexCommand SyncNowCommand => _syncNowCommand ?? (_syncNowCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                Settings.IsOrderListOpenedFirst = false;

                var navigationModel = new SyncServiceOrderViewNavigationModel { ExecutedFromBackground = false };
                // This popup is popped before the sync popup is pushed, so the two are not
                // stacked; the sync view is told it was not started from the background.
                await NavigationService.PopPopupAsync();

                await NavigationService.PushPopupAsync<SyncServiceOrderViewModel>(navigationModel);
            });
        }));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>
        {
            Settings.IsOrderListOpenedFirst = false;
            await NavigationService.PopPopupAsync();
        }));
    }
}
