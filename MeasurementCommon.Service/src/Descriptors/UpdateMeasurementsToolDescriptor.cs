/*
 * Holds a fixed snapshot of one tool change on a measurement point: the new measurement tool id,
 * the optional tool and tool type ids, and the ids of the owning batch, order, order item and set,
 * with the selection scope and the primary flag.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpdateMeasurementsToolDescriptor
{
    /// <summary>
    /// Every value comes in through this constructor. Only AdditionalTool keeps a public setter, so
    /// it is the one value that can change after construction.
    /// </summary>
    public UpdateMeasurementsToolDescriptor(int newMeasurementToolId,
        int? newToolId,
        int? toolTypeId,
        int measurementPointId,
        int measurementBatchId,
        int measurementOrderId,
        int measurementOrderItemId,
        int measurementSetId,
        ToolSelectionScope toolSelectionScope,
        bool isPrimaryTool,
        bool additionalTool)
    {
        NewMeasurementToolId = newMeasurementToolId;
        NewToolId = newToolId;
        ToolTypeId = toolTypeId;
        MeasurementPointId = measurementPointId;
        MeasurementBatchId = measurementBatchId;
        MeasurementOrderId = measurementOrderId;
        MeasurementOrderItemId = measurementOrderItemId;
        MeasurementSetId = measurementSetId;
        ToolSelectionScope = toolSelectionScope;
        IsPrimaryTool = isPrimaryTool;
        AdditionalTool = additionalTool;
    }

    public bool AdditionalTool { get; set; }
    public int NewMeasurementToolId { get; }
    public int? NewToolId { get; }
    public int? ToolTypeId { get; }
    public int MeasurementPointId { get; }
    public int MeasurementBatchId { get; }
    public int MeasurementOrderId { get; }
    public int MeasurementOrderItemId { get; }
    public int MeasurementSetId { get; }
    public ToolSelectionScope ToolSelectionScope { get; }
    public bool IsPrimaryTool { get; }

    /// <summary>
    /// This is internal, so only code in this assembly can call it. It is true when NewToolId has a
    /// value, whatever NewMeasurementToolId holds.
    /// </summary>
    internal bool IsToolSelected() => NewToolId.HasValue;
}
