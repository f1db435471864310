using Sydabex.Services.Descriptors.Common;
using System.Collections.Generic;

namespace Sydabex.Services.Events.Commons
{
    /// <summary>
    /// An event that is sent when an item has been deleted and the deletion is relevant to clients.
    /// </summary>
    public class DeletedItemEvent
    {
        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes to that list show through
        /// this event.
        /// </summary>
        public DeletedItemEvent(List<DeletedItemDescriptor> deletedItemDescriptors)
        {
            this.DeletedItemDescriptors = deletedItemDescriptors;
        }

        public List<DeletedItemDescriptor> DeletedItemDescriptors { get; private set; }
    }
}
