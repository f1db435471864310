/*
 * Records a tool used on one service order item. It has an optional link to an asset Tool, and
 * holds calibration dates and certificate plus name, location, type, maker and identification
 * strings as its own fields. A row can point to another MeasurementTool through
 * MainMeasurementToolId, and it owns its Measurements. The two update methods change a service
 * date only when they are given a value.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Measurements
{
    public class MeasurementTool : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
    {
        /// <summary>
        /// Nullable, so a row can exist with only its stored text fields and no asset Tool behind
        /// it.
        /// </summary>
        public int? ToolId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public bool IsAuxiliary { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        /// <summary>
        /// Nullable self-reference; nothing here stops a row from pointing at itself or forming a
        /// loop.
        /// </summary>
        public int? MainMeasurementToolId { get; set; }
        public virtual MeasurementTool MainMeasurementTool { get; set; }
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

        /// <summary>
        /// Non-nullable, so an unset timestamp reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        public bool IsLocallyAdded { get; set; }

        public virtual Orders.ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual Assets.Tool Tool { get; set; }
        public virtual ICollection<Measurement> Measurements { get; set; }

        /// <summary>
        /// Ignores null, so passing null leaves NextServiceDate as it was. This method can set or
        /// change the date but never clear it; only a direct property assignment can set it back to
        /// null.
        /// </summary>
        public void UpdateNextServiceDate(DateTime? nextServiceDate)
        {
            if (nextServiceDate.HasValue)
            {
                NextServiceDate = nextServiceDate;
            }
        }

        /// <summary>
        /// Uses the same null rule for LastServiceDate. No check keeps it earlier than
        /// NextServiceDate.
        /// </summary>
        public void UpdateLastServiceDate(DateTime? lastServiceDate)
        {
            if (lastServiceDate.HasValue)
            {
                LastServiceDate = lastServiceDate;
            }
        }
    }
}
