/*
 * Common fields for tool selection upserts, plus checks derived from the tool type, the new tool
 * id and the rule scope.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Extensions;

namespace MeasurementCommon.Service.Descriptors;

public class UpsertToolSelectionDescriptorBase
{
    public int? NewToolId { get; set; }

    public string SessionToken { get; set; }

    public RuleSelectionScope RuleSelectionScope { get; set; }

    public MeasurementToolType ToolType { get; set; }


    public bool IsAuxiliaryTool => ToolType == MeasurementToolType.Auxiliary;

    public bool IsPrimaryTool => ToolType == MeasurementToolType.Primary;

    /// <summary>
    /// True when any of the three conditions holds. Example: a Primary tool with NewToolId 7 and a
    /// scope other than ShouldNotCreateRule gives false, while the same with a null NewToolId gives
    /// true.
    /// </summary>
    public bool IsNotAvailableToUpsert => IsAuxiliaryTool || NewToolId.HasValue is false || RuleSelectionScope == RuleSelectionScope.ShouldNotCreateRule;
}
