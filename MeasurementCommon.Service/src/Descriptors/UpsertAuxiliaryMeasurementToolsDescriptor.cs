/*
 * Adds one check to the base: with zero or one tool ids and the inherited manual-entry fields
 * present, the tool counts as manually entered. Because of ||, ToolIds.Length is read only when
 * EmptyToolIds is false.
 */
using MeasurementCommon.Service.Descriptors.Base;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpsertAuxiliaryMeasurementToolsDescriptor : ReferenceStandardDescriptorBase
{
    public bool IsManuallyEnteredTool() => (EmptyToolIds() || ToolIds.Length == 1) && ContainsManuallyEnteredToolFields();
}
