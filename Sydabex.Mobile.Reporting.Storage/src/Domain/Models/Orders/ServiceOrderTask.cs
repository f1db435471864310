using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// A task done on the order as a whole.
    /// </summary>
    public class ServiceOrderTask : BaseEntity
    {
        public int ServiceOrderId { get; set; }

        public string TaskName { get; set; }

        public int TaskOrder { get; set; }

        public string TaskDetails { get; set; }

        public decimal TimeSpent { get; set; }

        public decimal? Price { get; set; }

        public bool IsHourly { get; set; }
    }
}
