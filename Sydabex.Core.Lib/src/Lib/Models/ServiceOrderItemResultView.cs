/*
 * Pairs one service order item with the result and type of its measurement batch.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models
{
    public class ServiceOrderItemResultView
    {
        public int ServiceOrderItemId { get; set; }
        public MeasurementBatchResult BatchResult { get; set; }
        public MeasurementBatchType BatchType { get; set; }
    }
}
