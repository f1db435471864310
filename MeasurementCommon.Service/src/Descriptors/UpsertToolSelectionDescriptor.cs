/*
 * Tool selection descriptor tied to a specific measurement tool record. MeasurementEventConsumer
 * builds it when handling a measurement tool update.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public class UpsertToolSelectionDescriptor : UpsertToolSelectionDescriptorBase
{
    public UpsertToolSelectionDescriptor(int? newToolId, string sessionToken, RuleSelectionScope ruleSelectionScope, MeasurementToolType toolType, int measurementToolId)
    {
        NewToolId = newToolId;
        SessionToken = sessionToken;
        RuleSelectionScope = ruleSelectionScope;
        ToolType = toolType;
        MeasurementToolId = measurementToolId;
    }

    /// <summary>
    /// Present only on this subtype and set through the constructor.
    /// </summary>
    public int MeasurementToolId { get; set; }
}
