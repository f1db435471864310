/*
 * Flat data holder for one measurement tool: serial number, asset tag, user, name, description and
 * type name, who calibrated it, optional next and last service dates, certificate number,
 * manufacturer, optional tool id and equipment id.
 */
using System;

namespace Sydabex.Services.Models
{
    public class MeasurementToolModel
    {
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string ToolName { get; set; }
        public string ToolDescription { get; set; }
        public string ToolTypeName { get; set; }
        public string CalibratedBy { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public string CertificateNumber { get; set; }
        public string Manufacturer { get; set; }
        public int? ToolId { get; set; }
        public string EquipmentId { get; set; }
    }
}
