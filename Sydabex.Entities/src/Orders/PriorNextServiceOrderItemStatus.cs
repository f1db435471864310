/*
 * Pairs a prior service order item status with the status after it: two integer status ids, their
 * ServiceOrderItemStatus navigations, and UTC creation and update times.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Entities.Orders
{
    public class PriorNextServiceOrderItemStatus : BaseEntity
    {
        public int PriorStatusId { get; set; }

        public int NextAfterPriorStatusId { get; set; }

        public ServiceOrderItemStatus PriorStatus { get; set; }

        public ServiceOrderItemStatus NextAfterPriorStatus { get; set; }


        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }
    }
}
