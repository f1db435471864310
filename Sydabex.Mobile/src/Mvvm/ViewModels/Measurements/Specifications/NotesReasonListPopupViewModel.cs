/*
 * Shows a popup with a fixed list of two localized note reasons and reports the picked one to the
 * rest of the app. InitializeAsync fills the list before base initialization runs. Choosing an
 * entry sends it through MessagingCenter under the NoteReasonSelected name and then closes the
 * popup. Cleanup releases the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class NotesReasonListPopupViewModel : BaseViewModel
    {
        private List<string> _notesReasonList;

        private Command<string> _noteReasonSelectedCommand;

        public override void Cleanup()
        {
            base.Cleanup();
            NotesReasonList = null;
        }
        public List<string> NotesReasonList
        {
            get => _notesReasonList;
            set
            {
                // Compares references, so a new list with the same entries still raises a change
                // notification.
                if (value ==_notesReasonList)
                {
                    return;
                }

                _notesReasonList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built once and cached. It sends the message before popping, so subscribers to that name
        /// with sender type BaseViewModel receive the note while the popup is still open.
        /// </summary>
        public Command<string> NoteReasonSelectedCommand =>
            _noteReasonSelectedCommand ?? (_noteReasonSelectedCommand = new Command<string>(async (note) =>
            {
                await ExecuteAsync(async () =>
                {
                    MessagingCenter.Send<BaseViewModel, string>(this, MessagingEnum.NoteReasonSelected.ToString("G"), note);
                    await NavigationService.PopPopupAsync();
                });
            }));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            NotesReasonList = new List<string>()
            {
                Resources.Batch_DeleteReasonMessage_ServiceComment,
                Resources.Batch_DeleteReasonMessage_ServiceCommentNotification
            };

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// A new command is built on each read; it closes the popup without sending any note.
        /// </summary>
        public SydabexCommand CancelCommand => new SydabexCommand(async () =>
        {
            await NavigationService.PopPopupAsync();
        });
    }
}
