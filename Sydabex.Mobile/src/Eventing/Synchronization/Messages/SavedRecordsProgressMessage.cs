/*
 * Immutable MessagingCenter payload carrying the ordinal number of a synchronization module whose
 * records were saved; only Create builds one.
 */
namespace Sydabex.Mobile.Eventing.Synchronization.Messages
{
    internal class SavedRecordsProgressMessage
    {
        private SavedRecordsProgressMessage(int moduleOrder)
        {
            ModuleOrder = moduleOrder;
        }

        public int ModuleOrder { get; }

        public static SavedRecordsProgressMessage Create(int moduleOrder)
        {
            return new SavedRecordsProgressMessage(moduleOrder);
        }
    }
}
