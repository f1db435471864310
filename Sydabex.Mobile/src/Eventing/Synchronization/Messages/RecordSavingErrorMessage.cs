using System;

namespace Sydabex.Mobile.Eventing.Synchronization.Messages
{
    /// <summary>
    /// Immutable payload carrying the exception raised while saving synchronized records.
    /// </summary>
    internal class RecordSavingErrorMessage
    {
        private RecordSavingErrorMessage(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public static RecordSavingErrorMessage Create(Exception exception)
        {
            return new RecordSavingErrorMessage(exception);
        }
    }
}
