/*
 * Holds the as-found and as-left checklist statuses of an order item, each nullable.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public sealed class FulfilmentCheckListResultStatusesView : IQueryView
    {
        public ChecklistResultStatus? AsFoundCheck { get; set; }

        public ChecklistResultStatus? AsLeftCheck { get; set; }
    }
}
