/*
 * Holds one measurement tool row for a service order item's measurement form. It carries the same
 * tool fields, in the same order, as MeasurementToolFormView, plus MeasurementToolType and
 * MainMeasurementToolId. A field added to one class is not present in the other unless it is added
 * there too.
 */
namespace Sydabex.Data.Views.Measurements
{
    using System;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Shared.Models.Measurements;

    public class MeasurementFormView
    {
        public int MeasurementToolId { get; set; }

        public int? ToolId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public bool IsAuxiliary { get; set; }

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

        public MeasurementToolType MeasurementToolType { get; set; }

        /// <summary>
        /// Nullable, so rows without a main tool id read as null; IsAuxiliary is a separate flag
        /// and is not derived from this value.
        /// </summary>
        public int? MainMeasurementToolId { get; set; }
    }
}
