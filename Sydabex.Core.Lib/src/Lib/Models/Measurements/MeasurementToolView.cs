using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Catalog details of a tool as used on a measurement: MeasurementToolId is the measurement
    /// tool row, ToolId the tool it refers to (none for a manually entered tool).
    /// </summary>
    public class MeasurementToolView
    {
        public int MeasurementToolId { get; set; }

        public int? ToolId { get; set; }

        public int? AssetId { get; set; }

        public MeasurementToolType MeasurementToolType { get; set; }

        public string Manufacturer { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string EquipmentId { get; set; }

        public string AssetUser { get; set; }

        public string ToolSite { get; set; }

        public string ToolTypeName { get; set; }

        public string ToolName { get; set; }

        public string ToolDescription { get; set; }

        public string CalibratedBy { get; set; }

        public string CertificateNumber { get; set; }

        public DateTime? LastServiceDate { get; set; }

        public DateTime? NextServiceDate { get; set; }
    }
}
