/*
 * Groups tool ids with a measurement tool id, a tool type and a service order item id.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpsertAdditionalMeasurementToolsDescriptor
{
    public int ServiceOrderItemId { get; set; }
    public int MeasurementToolId { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
    public int[] ToolIds { get; set; }
}
