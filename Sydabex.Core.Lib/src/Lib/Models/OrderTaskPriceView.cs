/*
 * Holds one task's price line for an order; TimeSpent alone is a non-nullable decimal, so it reads
 * as zero when unset.
 */
namespace Sydabex.Core.Lib.Models
{
    public class OrderTaskPriceView
    {
        public string TaskName { get; set; }
        public string TaskDetails { get; set; }
        public decimal? Price { get; set; }
        public bool IsHourly { get; set; }
        public decimal TimeSpent { get; set; }
        public decimal? ContractDiscount { get; set; }
    }
}
