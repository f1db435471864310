/*
 * Carries one measurement tool, linked to a service order item by id, with its service dates and
 * descriptive fields such as name, location and serial number.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.Measurements;

public sealed class MeasurementTool : PostBase, IVersionable, IUpdatedOnUtc
{
    public int? ToolId { get; set; }
    public int ServiceOrderItemId { get; set; }
    /// <summary>
    /// An auxiliary tool can refer to a main tool through MainMeasurementToolId; nothing here
    /// checks that the id is set only when IsAuxiliary is true.
    /// </summary>
    public bool IsAuxiliary { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
    public int? MainMeasurementToolId { get; set; }
    /// <summary>
    /// Nullable, so a tool with no recorded service dates stays null rather than DateTime.MinValue.
    /// </summary>
    public DateTime? LastServiceDate { get; set; }
    public DateTime? NextServiceDate { get; set; }
    public string? CalibratedBy { get; set; }
    public string? CertificateNumber { get; set; }
    public string? ToolName { get; set; }
    public string? ToolSite { get; set; }
    public string? ToolRoom { get; set; }
    public string? ToolStation { get; set; }
    public string? ToolLocation { get; set; }
    public string? ToolTypeName { get; set; }
    public string? ToolDescription { get; set; }
    public string? Manufacturer { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetTag { get; set; }
    public string? EquipmentId { get; set; }
    public string? AssetUser { get; set; }
    public string? ManufacturerPartNumber { get; set; }
    public byte[] DataVersion { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
}
