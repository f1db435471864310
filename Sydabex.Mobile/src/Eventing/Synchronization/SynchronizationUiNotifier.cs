/*
 * Publishes synchronization progress and errors to the UI through Xamarin.Forms MessagingCenter,
 * with Application.Current as the sender and a MessagingEnum name as the message key. A subscriber
 * receives a message only if it subscribes with sender type Application, the matching payload type
 * and the same key string.
 */
using Sydabex.Mobile.Eventing.Synchronization.Messages;
using Sydabex.Mobile.Synchronization.Services.Events;
using System;
using Sydabex.Mobile.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Eventing.Synchronization
{
    internal class SynchronizationUiNotifier : ISynchronizationUiNotifier
    {
        public void PushSavingProgressMessage(int syncModuleOrdinalNumber)
        {
            MessagingCenter.Send<Application, SavedRecordsProgressMessage>(
                Application.Current,
                MessagingEnum.SyncRecordsSaved.ToString("G"),
                SavedRecordsProgressMessage.Create(syncModuleOrdinalNumber));
        }

        public void PushErrorMessage(Exception exception)
        {
            MessagingCenter.Send<Application, RecordSavingErrorMessage>(
                Application.Current,
                MessagingEnum.EntityUpdateErrorOccurred.ToString("G"),
                RecordSavingErrorMessage.Create(exception));
        }

        public void PushPartialSavingErrorMessage(string errorMessage)
        {
            MessagingCenter.Send<Application, PartialSavingErrorMessage>(
                Application.Current,
                MessagingEnum.PartialSyncErrorOccured.ToString("G"),
                PartialSavingErrorMessage.Create(errorMessage));
        }
    }
}
