/*
 * Holds the details of one measurement tool as shown on a service order item's form: ids, service
 * dates, calibration certificate data, and the tool's identity and location strings. It has no
 * logic, and every field is a plain settable property.
 */
namespace Sydabex.Core.Shared.Models.Measurements
{
    using System;

    public class MeasurementToolFormView
    {
        public int MeasurementToolId { get; set; }

        /// <summary>
        /// ToolId is nullable while MeasurementToolId is not, so a row can carry no tool id, and
        /// readers must handle a null ToolId.
        /// </summary>
        public int? ToolId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public bool IsAuxiliary { get; set; }

        /// <summary>
        /// Both service dates are nullable and stay null unless assigned, so check HasValue before
        /// using them.
        /// </summary>
        public DateTime? LastServiceDate { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public string CalibratedBy { get; set; }

        public string CertificateNumber { get; set; }

        public string ToolName { get; set; }

        public string ToolSite { get; set; }

        public string ToolRoom { get; set; }

        public string ToolStation { get; set; }

        public string ToolLocation { get; set; }

        public string ToolTypeName { get; set; }

        public string ToolDescription { get; set; }

        public string Manufacturer { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string EquipmentId { get; set; }

        public string AssetUser { get; set; }
    }
}
