/*
 * Extends the tool descriptor with a service order item id and a tool id array that can be trimmed
 * against another list.
 */
namespace MeasurementCommon.Service.Descriptors.Base;

public abstract class ReferenceStandardDescriptorBase : MeasurementToolDescriptorBase
{
    public int[] ToolIds { get; set; }

    public int ServiceOrderItemId { get; set; }

    public bool AnyToolIds() => ToolIds is not null && ToolIds.Any();

    public bool EmptyToolIds() => !AnyToolIds();

    public void ExceptDuplicateToolIds(int[] toolIds)
    {
        // Returns without change when either array is null or empty.
        if (toolIds is null || toolIds.Any() is false || ToolIds is null || ToolIds.Any() is false) return;

        // Except uses set semantics, so repeats within ToolIds are also dropped: {3,3,5} minus {5}
        // gives {3}.
        this.ToolIds = ToolIds.Except(toolIds).ToArray();
    }
}
