/*
 * Links one service order item status to another through two integer ids, each paired with its
 * ServiceOrderItemStatus navigation, and records UTC creation and update times.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Entities.Orders
{
    public class CurrentNextServiceOrderItemStatus : BaseEntity
    {
        public int CurrentStatusId { get; set; }

        public int NextAfterCurrentStatusId { get; set; }

        public ServiceOrderItemStatus CurrentStatus { get; set; }

        public ServiceOrderItemStatus NextAfterCurrentStatus { get; set; }


        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

    }

}
