/*
 * Carries an auxiliary tool selection: tool ids, session token, rule and tool selection scopes,
 * service order item id and tool type.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpsertAuxiliaryToolSelectionsDescriptor
{
    public int[] ToolIds { get; set; }
    public string SessionToken { get; set; }
    public RuleSelectionScope RuleSelectionScope { get; set; }
    public ToolSelectionScope ToolSelectionScope { get; set; }
    public int ServiceOrderItemId { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
}
