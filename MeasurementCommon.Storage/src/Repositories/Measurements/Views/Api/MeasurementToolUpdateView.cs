/*
 * Describes a measuring tool referenced from a point update, with its id, service dates,
 * calibration and asset details, all of which are nullable or free text.
 */
using System;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementToolUpdateView
    {
        /// <summary>
        /// Nullable, so a tool record may carry no id and rely on its text fields.
        /// </summary>
        public int? MeasurementToolId { get; set; }
        /// <summary>
        /// Both service dates are optional and left null when unknown.
        /// </summary>
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }
        public string ToolName { get; set; }
        public string ToolDescription { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string EquipmentId { get; set; }
    }
}
