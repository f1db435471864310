/*
 * Abstract base with the identifying, calibration and manufacturer details that measurement tool
 * descriptors share; ReferenceStandardDescriptorBase extends it with a tool id array and a service
 * order item id.
 */
using System;

namespace Sydabex.Services.Descriptors.Measurements.Base
{
    public abstract class MeasurementToolDescriptorBase
    {
        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        public string EquipmentId { get; set; }

        public string ToolName { get; set; }

        public string ToolDescription { get; set; }

        public string ToolTypeName { get; set; }

        public string CalibratedBy { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public DateTime? LastServiceDate { get; set; }

        public string CertificateNumber { get; set; }

        public string Manufacturer { get; set; }

        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// Nullable, so a descriptor can exist without a single tool id; the derived class adds an
        /// array of ids.
        /// </summary>
        public int? ToolId { get; set; }
    }
}
