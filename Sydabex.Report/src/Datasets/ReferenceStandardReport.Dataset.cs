/*
 * Describes one reference standard or tool linked to a service order item: its service dates and
 * certificate, where it is kept, and the tag, serial and part numbers that identify it.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ReferenceStandardReport
    {
        public bool IsAuxiliary { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }  // Join
        public string? CertificateNumber { get; set; }
        public string? CalibratedBy { get; set; }
        public string? ToolName { get; set; }

        // Information of tool
        public string? ToolSite { get; set; }
        public string? ToolRoom { get; set; }
        public string? ToolStation { get; set; }
        public string? ToolLocation { get; set; }
        public string? AssetTag { get; set; }
        /// <summary>
        /// LotNumber has no storage of its own and returns AssetTag, so it changes whenever
        /// AssetTag does and cannot be set directly.
        /// </summary>
        public string? LotNumber => AssetTag;
        public string? AssetUser { get; set; }
        public string? ToolTypeName { get; set; }
        public string? ToolDescription { get; set; }
        public int? ToolId { get; set; }
        public string? Manufacturer { get; set; }
        public string? SerialNumber { get; set; }
        public string? Area { get; set; }
        public int ServiceOrderItemId { get; set; }
        public string? ManufacturerPartNumber { get; set; }
        public string? EquipmentId { get; set; }
    }
}
