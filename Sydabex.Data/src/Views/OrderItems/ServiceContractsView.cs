/*
 * Carries a contract's parts and repairs discounts, each of them nullable.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.OrderItems
{
    public class ServiceContractsView : IQueryView
    {
        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }
    }
}
