/*
 * Tool selection descriptor for an employee's choice on a parameter of a service order item. It
 * adds additional-tool data to the base selection fields.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpsertEmployeeToolSelectionDescriptor : UpsertToolSelectionDescriptorBase
{
    public int ParameterId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public bool AdditionalTool { get; set; }

    public int[] AdditionalToolIds { get; set; }

    /// <summary>
    /// Assigns every base field. The parameterless constructor below leaves all values at their
    /// defaults, so AdditionalToolIds stays null until it is set.
    /// </summary>
    public UpsertEmployeeToolSelectionDescriptor(int? newToolId, int[] additionalToolIds, bool additionalTool, string sessionToken, RuleSelectionScope ruleSelectionScope, MeasurementToolType toolType, int parameterId, int serviceOrderItemId)
    {
        ParameterId = parameterId;
        ServiceOrderItemId = serviceOrderItemId;
        AdditionalTool = additionalTool;
        NewToolId = newToolId;
        AdditionalToolIds = additionalToolIds;
        SessionToken = sessionToken;
        RuleSelectionScope = ruleSelectionScope;
        ToolType = toolType;
    }

    public UpsertEmployeeToolSelectionDescriptor()
    {

    }
}
