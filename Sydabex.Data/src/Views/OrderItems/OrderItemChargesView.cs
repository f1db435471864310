/*
 * Carries an order item's service, parts and repairs totals, each nullable, each paired with a
 * flag marking whether that total is overridden.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.OrderItems
{
    public sealed class OrderItemChargesView : IQueryView
    {
        public decimal? ServiceTotal { get; set; }

        public decimal? PartsTotal { get; set; }

        public decimal? RepairsTotal { get; set; }

        public bool OverrideServiceTotal { get; set; }

        public bool OverridePartsTotal { get; set; }

        public bool OverrideRepairsTotal { get; set; }
    }
}
