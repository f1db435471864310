/*
 * Records one measurement batch for a service order item, holding its batch type, result and the
 * owning item's id.
 */
using Sydabex.Core.Lib.Enums;
namespace ServiceOrderCommon.Domain.Models.Measurements
{
    public class MeasurementBatch : BaseServiceOrderCommonEntity<int>
    {
        public MeasurementBatchType BatchType { get; set; }
        public MeasurementBatchResult BatchResult { get; set; }

        public int ServiceOrderItemId { get; set; }
    }
}
