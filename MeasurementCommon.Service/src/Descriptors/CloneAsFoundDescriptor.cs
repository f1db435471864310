/*
 * Names a source batch and a target batch, with flags that choose which kinds of data to copy.
 */
namespace MeasurementCommon.Service.Descriptors;

public sealed class CloneAsFoundDescriptor
{
    public int AsFoundMeasurementBatchId { get; set; }
    public int AsLeftMeasurementBatchId { get; set; }
    public bool CopyData { get; set; }
    public bool CopySpecifications { get; set; }
    public bool CopyCustomFields { get; set; }
}
