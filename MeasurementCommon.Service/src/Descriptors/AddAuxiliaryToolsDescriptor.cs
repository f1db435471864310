/*
 * Carries the data for adding auxiliary tools: rule and tool selection scopes, session token,
 * company id and tool type, along with the fields inherited from the reference-standard base.
 */
using MeasurementCommon.Service.Descriptors.Base;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class AddAuxiliaryToolsDescriptor : ReferenceStandardDescriptorBase
{
    public RuleSelectionScope RuleSelectionScope { get; set; }
    public ToolSelectionScope ToolSelectionScope { get; set; }
    public string SessionToken { get; set; }
    public int CompanyId { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
}
