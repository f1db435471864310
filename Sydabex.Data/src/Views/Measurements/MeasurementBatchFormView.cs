/*
 * Pairs an order item's measurement batch id and batch type with an optional standard id and that
 * standard's title, subtitle and group text.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Measurements
{
    public class MeasurementBatchFormView
    {
        public int ServiceOrderItemId { get; set; }

        public int MeasurementBatchId { get; set; }

        public MeasurementBatchType BatchType { get; set; }

        public int? StandardId { get; set; }

        public string StandardTitle { get; set; }

        public string StandardSubtitle { get; set; }

        public string StandardGroup { get; set; }
    }
}
