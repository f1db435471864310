/*
 * Holds tool ids for a service order item, with null-safe emptiness checks and removal of ids that
 * are already present in another set.
 */
using System.Linq;
using MeasurementCommon.Service.Descriptors.Base;
using Sydabex.Core.Lib.Extensions;

namespace MeasurementCommon.Service.Descriptors;

public class UpdateMeasurementToolsDescriptor : MeasurementToolDescriptorBase
{
    public int[] ToolIds { get; set; }
    public int ServiceOrderItemId { get; set; }

    public bool AnyToolIds() => ToolIds is not null && ToolIds.Any();

    public bool EmptyToolIds() => !AnyToolIds();

    /// <summary>
    /// Example: ToolIds [1,2,2,3] minus [3] gives [1,2], because Except also drops repeats. If
    /// either array is null or empty, ToolIds is left as it is, repeats included.
    /// </summary>
    public void ExceptDuplicateToolIds(int[] toolIds)
    {
        if (toolIds is null || toolIds.Empty() || ToolIds is null || ToolIds.Empty()) return;

        ToolIds = ToolIds.Except(toolIds).ToArray();
    }
}
