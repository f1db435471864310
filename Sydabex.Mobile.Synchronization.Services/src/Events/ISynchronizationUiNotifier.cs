/*
 * Lets synchronization report saving progress by module ordinal, exceptions, and partial saving
 * failures described by entity text to the UI.
 */
using System;

namespace Sydabex.Mobile.Synchronization.Services.Events
{
    public interface ISynchronizationUiNotifier
    {
        void PushSavingProgressMessage(int syncModuleOrdinalNumber);
        void PushErrorMessage(Exception exception);
        void PushPartialSavingErrorMessage(string errorEntityInfo);
    }
}
