using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Represents the input data for consuming `SaveMeasurementBatchCommand`
/// </summary>
public sealed class UpdateMeasurementBatchDescriptor
{
    /// <summary>
    /// Identifies the batch being saved.
    /// </summary>
    public int BatchId { get; set; }

    public MeasurementBatchType BatchType { get; set; }

    /// <summary>
    /// Flag passed through with the batch; how empty sets or points are treated rests with the
    /// command consumer.
    /// </summary>
    public bool SaveAndDeleteEmpty { get; set; }

    public IEnumerable<UpdateMeasurementSetDescriptor> MeasurementSets { get; set; }
}
