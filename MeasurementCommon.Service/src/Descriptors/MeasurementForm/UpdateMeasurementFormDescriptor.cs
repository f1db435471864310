/*
 * Form-level update for one service order item, nesting batches, then sets, then points.
 */
namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

public sealed class UpdateMeasurementFormDescriptor
{
    public int ServiceOrderItemId { get; set; }

    public IEnumerable<UpdateMeasurementBatchDescriptor> MeasurementBatches { get; set; }

    /// <summary>
    /// True as soon as any point in any set of any batch has HasIsLimited set. An empty batch
    /// collection gives false.
    /// </summary>
    public bool UpdateIsLimited => MeasurementBatches.Any(batch => batch.MeasurementSets
                                                                     .Any(set => set.MeasurementPoints.Any(point => point.HasIsLimited)));
}
