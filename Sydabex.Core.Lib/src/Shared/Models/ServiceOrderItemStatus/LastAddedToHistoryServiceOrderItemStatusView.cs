/*
 * Holds a status name with its order item id and UTC creation time, as one history entry.
 */
using System;

namespace Sydabex.Core.Shared.Models.ServiceOrderItemStatus
{
    public class LastAddedToHistoryServiceOrderItemStatusView
    {
        public string SelectedStatusName { get; set; }

        public int ServiceOrderItemId { get; set; }

        public DateTime CreatedOnUtc { get; set; }
    }
}
