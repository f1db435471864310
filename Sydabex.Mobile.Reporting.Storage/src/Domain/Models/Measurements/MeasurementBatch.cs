using Sydabex.Core.Entity;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;

namespace Sydabex.Mobile.Reporting.Domain.Models.Measurements
{
    /// <summary>
    /// A measurement batch of a service order item; BatchType tells as found from as left.
    /// </summary>
    public class MeasurementBatch : BaseEntity
    {
        public BatchType BatchType { get; set; }

        public int ServiceOrderItemId { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
    }
}
