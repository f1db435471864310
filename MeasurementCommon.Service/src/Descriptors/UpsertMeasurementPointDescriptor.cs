/*
 * Input for upserting the measurement points of one standard into a batch of a service order item,
 * with separate NewMeasurementPoints and MeasurementPoints lists.
 */
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Descriptors;

public sealed class UpsertMeasurementPointDescriptor
{
    public string StandardTitle { get; set; }

    public string StandardSubtitle { get; set; }

    public string StandardGroup { get; set; }

    public int MeasurementBatchId { get; set; }

    public int StandardId { get; set; }

    public int ServiceOrderItemId { get; set; }

    public List<MeasurementPointView> NewMeasurementPoints { get; set; }

    public List<MeasurementPointView> MeasurementPoints { get; set; }

    /// <summary>
    /// Nullable, and the only member of this type marked that way.
    /// </summary>
    public IEnumerable<MeasurementSetDescriptor>? MeasurementSets {get;set;}
}
