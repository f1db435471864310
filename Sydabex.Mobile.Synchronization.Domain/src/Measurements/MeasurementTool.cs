/*
 * Records one tool used on a service order item, with an optional link to a Tool entity. The row
 * keeps the tool's name, type, manufacturer, serial number, service dates, calibration and
 * location details as its own fields. A tool can be marked auxiliary, can point to a main
 * MeasurementTool through a self-reference, and links to a collection of measurements.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementTool : BaseEntity, IDataVersion, ILocallyAdded
    {
        #region Model Properties
        /// <summary>
        /// Nullable, so the row can describe a tool with no Tool record; the text fields below
        /// still carry its details.
        /// </summary>
        public int? ToolId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public bool IsAuxiliary { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }
        public string ToolName { get; set; }
        public string ToolTypeName { get; set; }
        public string ToolDescription { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string ToolSite { get; set; }
        public string ToolRoom { get; set; }
        public string ToolStation { get; set; }
        public string ToolLocation { get; set; }
        public string EquipmentId { get; set; }
        /// <summary>
        /// Only an update timestamp; unlike MeasurementSet, this class has no CreatedOnUtc.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        #endregion

        #region Navigation Properties

        public virtual ICollection<Measurement> Measurements { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        /// <summary>
        /// Optional self-reference to another MeasurementTool, paired with MainMeasurementTool
        /// below; null means no main tool is set.
        /// </summary>
        public int? MainMeasurementToolId { get; set; }
        public virtual MeasurementTool MainMeasurementTool { get; set; }
        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
        public virtual Tool Tool { get; set; }
        #endregion
    }
}
