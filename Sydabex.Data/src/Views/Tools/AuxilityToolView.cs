/*
 * Query row for an auxiliary tool, with identifiers, manufacturer data, measured quantity, service
 * and completion dates, certificate number and how many times it is assigned.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public sealed class AuxilityToolView : IQueryView
    {
        /// <summary>
        /// ToolId can be null, while MeasurementToolId always holds a value.
        /// </summary>
        public int? ToolId { get; set; }
        public int MeasurementToolId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string MeasurementQuantity { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public DateTime? ItemCompletionDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public string EquipmentId { get; set; }
        public string CertificateNumber { get; set; }
        public int AssignedCount { get; set; }
    }
}
