/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class MeasurementBatchResponse : BaseResponse
{
    /// <summary>
    /// StandardId may be null independently of the three Standard text fields below, which also
    /// start as null.
    /// </summary>
    public int? StandardId { get; set; }

    public string StandardTitle { get; set; }

    public string StandardSubtitle { get; set; }

    public string StandardGroup { get; set; }

    /// <summary>
    /// BatchType and BatchResult are non-nullable enums, so an unset instance holds each enum's
    /// zero value rather than null.
    /// </summary>
    public MeasurementBatchType BatchType { get; set; }

    public MeasurementBatchResult BatchResult { get; set; }

    public byte[] DataVersion { get; set; }

    public DateTime? CommencedOn { get; set; }

    public int? CommencedById { get; set; }

    public int ServiceOrderItemId { get; set; }

    /// <summary>
    /// FirstEntryOn and LastEntryOn are separate nullable times, and the type does not require the
    /// first to come before the last.
    /// </summary>
    public DateTime? FirstEntryOn { get; set; }

    public DateTime? LastEntryOn { get; set; }
}
