/*
 * Asks the user to pick full or partial synchronization. The full and partial commands each send a
 * SyncTypeChosen message, true for full and false for partial, then close the popup. Cancel only
 * closes it, so listeners get no message and no sync type.
 */
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class PartialSynchronizationPopupViewModel : BaseViewModel
    {
        private SydabexCommand _fullSyncAttemptCommand;
        private SydabexCommand _partialSyncAttempt;
        private SydabexCommand _cancelPopupCommand;

        public SydabexCommand FullSyncAttemptCommand => _fullSyncAttemptCommand ?? (_fullSyncAttemptCommand = new SydabexCommand(async () =>
        await ExecuteAsync(async () =>
        {
            MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.SyncTypeChosen.ToString("G"), true);
            await NavigationService.PopPopupAsync();
        })));

        /// <summary>
        /// Unlike the full-sync command, this one is not wrapped in ExecuteAsync.
        /// </summary>
        public SydabexCommand PartialSyncAttemptCommand => _partialSyncAttempt ?? (_partialSyncAttempt = new SydabexCommand(async () =>
        {
            MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.SyncTypeChosen.ToString("G"), false);
            await NavigationService.PopPopupAsync();
        }));

        public SydabexCommand CancelPopupCommand => _cancelPopupCommand ?? (_cancelPopupCommand = new SydabexCommand(async () =>
            await NavigationService.PopPopupAsync()));
        public PartialSynchronizationPopupViewModel()
        {
        }
    }
}
