/*
 * Describes one batch of measurements for a service order item as a sealed PutBase subclass with
 * only settable properties. It names the standard applied and keeps nullable commencement and
 * first and last entry times, while BatchType and BatchResult fall back to their enums' zero
 * values when unset.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementBatch : PutBase
{
    public int? StandardId { get; set; }
    public string StandardTitle { get; set; }
    public string StandardSubtitle { get; set; }
    public string StandardGroup { get; set; }
    public Core.Lib.Enums.MeasurementBatchType BatchType { get; set; }
    public Core.Lib.Enums.MeasurementBatchResult BatchResult { get; set; }
    public DateTime? CommencedOn { get; set; }
    public int? CommencedById { get; set; }
    public int ServiceOrderItemId { get; set; }
    public DateTime? FirstEntryOn { get; set; }
    public DateTime? LastEntryOn { get; set; }

}
