/*
 * Carries the inputs for changing a measurement point's tool, including the primary and additional
 * flags and a list of additional tool ids.
 */
using MeasurementCommon.Service.Descriptors.Base;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public class ChangeToolDescriptor : MeasurementToolDescriptorBase
{
    public int MeasurementPointId { get; set; }
    public int? NewToolId { get; set; }
    public int? ToolTypeId { get; set; }
    public bool IsPrimaryTool { get; set; }
    public string SessionToken { get; set; }
    public ToolSelectionScope ToolSelectionScope { get; set; }
    public RuleSelectionScope RuleSelectionScope { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
    public bool AdditionalTool { get; set; }
    public int[] AdditionalToolIds { get; set; }

    /// <summary>
    /// Depends only on NewToolId: a null id gives false whatever the other fields hold.
    /// </summary>
    public bool IsToolSelected() => NewToolId.HasValue;
}
