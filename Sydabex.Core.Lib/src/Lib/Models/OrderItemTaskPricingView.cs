namespace Sydabex.Core.Lib.Models
{
    /// <summary>
    /// Pricing of one task of an order item: its price, whether it is charged per unit of
    /// TimeSpent, the time spent and the resulting service charge.
    /// </summary>
    public class OrderItemTaskPricingView
    {
        public int ServiceOrderItemTaskId { get; set; }

        public string TaskName { get; set; }

        public decimal? Price { get; set; }

        public bool IsHourly { get; set; }

        public decimal? TimeSpent { get; set; }

        public decimal? ServiceCharge { get; set; }
    }
}
