using System;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for fast tool selection.
    /// </summary>
    public sealed class ReferenceStandardView
    {
        /// <summary>
        /// Measurement tool identity.
        /// </summary>
        public int? ToolId { get; set; }
        /// <summary>
        /// Measurement tool identity.
        /// </summary>
        public int MeasurementToolId { get; set; }
        /// <summary>
        /// Name of measurement tool.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Description of measurement tool.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Manufacturer of measurement tool.
        /// </summary>
        public string Manufacturer { get; set; }
        /// <summary>
        /// Manufacturer part number for measurement tool.
        /// </summary>
        public string ManufacturerPartNumber { get; set; }
        /// <summary>
        /// Company asset tag
        /// </summary>
        public string AssetTag { get; set; }
        /// <summary>
        /// Serial number of measurement tool.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Equipment id of measurement tool.
        /// </summary>
        public string EquipmentId { get; set; }
        /// <summary>
        /// Certificate number of measurement tool.
        /// </summary>
        public string CertificateNumber { get; set; }
        /// <summary>
        /// Next service date of measurement tool.
        /// </summary>
        public DateTime? NextServiceDate { get; set; }
        /// <summary>
        /// Quantity that tool measures for selected measurement point.
        /// </summary>
        public string MeasurementQuantity { get; set; }
        /// <summary>
        /// Work completion date of the equipment batch.
        /// </summary>
        public DateTime? ItemCompletionDate { get; set; }
        /// <summary>
        /// Date of service at the time of the calculation's occurrence.
        /// </summary>
        public DateTime? ServiceDate { get; set; }
        /// <summary>
        /// Indicates how many times equipment is assigned.
        /// </summary>
        public int AssignedCount { get; set; }
        /// <summary>
        /// True if measurement tool has at least one available automatic selection rule.
        /// </summary>
        public bool HasAutomaticSelectionRule { get; set; }
    }
}
