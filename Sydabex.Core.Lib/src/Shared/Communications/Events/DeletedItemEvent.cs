/*
 * Wraps a list of deleted rows in a MediatR notification, which handlers receive once it is
 * published.
 */
using System.Collections.Generic;
using MediatR;

namespace Sydabex.Core.Shared.Communications.Events
{
    /// <summary>
    /// Published after rows were deleted.
    /// </summary>
    public class DeletedItemEvent : INotification
    {
        public DeletedItemEvent(List<DeletedItemEventItem> items)
        {
            // Keeps the caller's list itself, not a copy, and does not reject null.
            Items = items;
        }

        public List<DeletedItemEventItem> Items { get; }
    }
}
