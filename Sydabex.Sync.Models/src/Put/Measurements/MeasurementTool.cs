/*
 * Records one tool used on a service order item, keeping its identity, location, manufacturer and
 * calibration details as strings and dates on the record itself. A nullable MainMeasurementToolId
 * lets one tool row refer to another, and IsAuxiliary is a separate bool that reads false when
 * unset.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementTool : PutBase
{
    /// <summary>
    /// Nullable, so a row can exist without a tool id while ServiceOrderItemId is required and
    /// reads 0 when unset.
    /// </summary>
    public int? ToolId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public bool IsAuxiliary { get; set; }
    public Core.Lib.Enums.MeasurementToolType MeasurementToolType { get; set; }
    public int? MainMeasurementToolId { get; set; }
    public string CertificateNumber { get; set; }
    /// <summary>
    /// Both service dates are nullable, so a tool with no recorded service keeps null rather than
    /// DateTime.MinValue.
    /// </summary>
    public DateTime? LastServiceDate { get; set; }
    public DateTime? NextServiceDate { get; set; }
    public string CalibratedBy { get; set; }
    public string ToolName { get; set; }
    public string ToolSite { get; set; }
    public string ToolRoom { get; set; }
    public string ToolStation { get; set; }
    public string ToolLocation { get; set; }
    public string ToolTypeName { get; set; }
    public string ToolDescription { get; set; }
    public string Manufacturer { get; set; }
    public string SerialNumber { get; set; }
    public string AssetTag { get; set; }
    public string EquipmentId { get; set; }
    public string AssetUser { get; set; }
    public string ManufacturerPartNumber { get; set; }

}
