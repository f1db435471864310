using System;
using Sydabex.Database.Interfaces;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// One custom field value captured against a measurement set, keyed by batch, item and order.
    /// </summary>
    public sealed class MeasurementFieldReport : IQueryView
    {
        public string? FieldId { get; set; }
        public string? Name { get; set; }
        public string? Value { get; set; }
        public string? MeasurementName { get;set;}

        public int MeasurementSetId { get; set; }   // Join
        public MeasurementBatchType BatchType { get; set; }   // Join
        public int ServiceOrderItemId { get; set; } // Join
        public int ServiceOrderId { get; set; } // Join

        /// <summary>
        /// Batch Type is a hard-coded value, we must never changed them to make sure the SP works.
        /// </summary>
        internal string GetBatchTypeAsString()
        {
            // The codes returned here are matched as literal text elsewhere, so changing them
            // breaks the lookup.
            switch(BatchType)
            {
                case MeasurementBatchType.AsFound:
                    return "AF";
                case MeasurementBatchType.AsLeft:
                    return "AL";
                case MeasurementBatchType.None:
                    return "";
                default:
                    // Any enum member added later throws here until it is given a code, which also
                    // makes both key properties throw.
                    throw new ArgumentOutOfRangeException(BatchType.ToString());
            }
        }

        // This field ID is used to map Custom Input Field
        public string? BatchFieldId => GetBatchTypeAsString() + ":" + FieldId?.Trim();

        // This field ID is used to map Measurement Set Custom Input Field
        public string? PointFieldId => GetBatchTypeAsString() + ":" + FieldId?.Trim() + "@" + MeasurementName?.Trim();
    }
}
