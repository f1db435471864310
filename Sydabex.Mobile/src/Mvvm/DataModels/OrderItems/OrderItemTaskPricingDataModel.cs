namespace Sydabex.Mobile.Mvvm.DataModels.OrderItems
{
    /// <summary>
    /// One hourly task of an order item with its rate, time spent and resulting charge.
    /// </summary>
    public class OrderItemTaskPricingDataModel
    {
        public int ServiceOrderItemTaskId { get; set; }

        public string TaskName { get; set; }

        public decimal? Price { get; set; }

        /// <summary>
        /// The rate per hour; only hourly tasks are listed, so it is the task's price.
        /// </summary>
        public decimal? HourlyPrice => Price;

        public bool IsHourly { get; set; }

        public decimal? TimeSpent { get; set; }

        public decimal? ServiceCharge { get; set; }
    }
}
