using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// Represents a report dataset containing field information for service order items,
    /// plus optional task context. This unified structure allows for consistent handling
    /// of service order item fields across reports, as well as supports cases where a field is 
    /// associated with a specific task within the order.
    /// </summary>
    [Serializable]
    public sealed class ServiceOrderItemFieldReport : IQueryView
    {
        /// <summary>
        /// FieldId and Value are stored as text, so the report must parse typed values itself.
        /// </summary>
        public string? FieldId { get; set; }
        public string? Value { get; set; }
        public int ServiceOrderItemId { get; set; }

        /// <summary>
        /// Represents the identifier of a specific task associated with a service order item.
        /// This allows for more granular tracking of field values that may be specific to a task.
        /// </summary>
        public int ServiceOrderItemTaskId { get; set; }
    }
}
