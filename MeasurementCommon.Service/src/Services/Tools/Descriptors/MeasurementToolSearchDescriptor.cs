/*
 * Plain search criteria for measurement tools: serial number, asset tag, equipment id, a service
 * order item id and an optional tool type.
 */
namespace MeasurementCommon.Service.Services.Tools.Descriptors;

/// <summary>
/// Descriptor class for <see cref="MeasurementTool"/>
/// </summary>
public sealed class MeasurementToolSearchDescriptor
{
    public string SerialNumber { get; set; }
    public string AssetTag { get; set; }
    public string EquipmentId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public int? ToolTypeId { get; set; }
}
