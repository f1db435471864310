/*
 * Immutable MessagingCenter payload carrying the text of a partial synchronization saving error;
 * the private constructor makes Create the only way to build one.
 */
namespace Sydabex.Mobile.Eventing.Synchronization.Messages
{
    internal class PartialSavingErrorMessage
    {
        private PartialSavingErrorMessage(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }

        public static PartialSavingErrorMessage Create(string errorMessag)
        {
            return new PartialSavingErrorMessage(errorMessag);
        }
    }
}
