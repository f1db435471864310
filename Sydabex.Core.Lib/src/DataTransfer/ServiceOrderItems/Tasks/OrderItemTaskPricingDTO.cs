namespace Sydabex.Core.DataTransfer.ServiceOrderItems.Tasks
{
    /// <summary>
    /// Price data of one hourly order item task, as the services hand it to the app.
    /// </summary>
    public class OrderItemTaskPricingDTO
    {
        public int ServiceOrderItemTaskId { get; set; }

        public string TaskName { get; set; }

        public decimal? Price { get; set; }

        public bool IsHourly { get; set; }

        public decimal? TimeSpent { get; set; }

        public decimal? ServiceCharge { get; set; }
    }
}
