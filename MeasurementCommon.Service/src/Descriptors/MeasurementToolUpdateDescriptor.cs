/*
 * Carries update data for one measurement tool, with helpers that test the inherited tool id and
 * classify the tool by type.
 */
using MeasurementCommon.Service.Descriptors.Base;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class MeasurementToolUpdateDescriptor : ReferenceStandardDescriptorBase
{
    public int MeasurementToolId { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
    public string SessionToken { get; set; }
    public RuleSelectionScope RuleSelectionScope { get; set; }

    public bool IsToolSelected() => ToolId.HasValue;
    public bool IsPrimaryTool() => MeasurementToolType == MeasurementToolType.Primary;
    /// <summary>
    /// Broader than IsPrimaryTool: it is true for Primary and for every other type except
    /// Auxiliary.
    /// </summary>
    public bool IsNotAuxiliaryTool() => MeasurementToolType != MeasurementToolType.Auxiliary;
}
