/*
 * Pairs service order item ids with one optional service level id.
 */
namespace MeasurementCommon.Service.Descriptors;

public sealed class ApplyServiceLevelDescriptor
{
    public int[] ServiceOrderItemIds { get; set; }
    public int? ServiceLevelId { get; set; }
}
